// File: {0}.h
//
// Declarations shared by the state machine '{0}' and its C file.

#ifndef {0}_H
#define {0}_H

extern int24 {0}_TransitionCount;

void {0}_Init(void);

#endif // {0}_H
