// File: {0}.c
//
// Sample eTPU C file for the state machine '{0}'.
// The state machine's generated code is included through '{0}.h'; this file
// owns the function's data and its initialization.

#include "{0}.h"

// Number of state transitions taken since initialization
int24 {0}_TransitionCount;

// Called once, before the state machine runs
void {0}_Init(void)
{{
    {0}_TransitionCount = 0;
}}
