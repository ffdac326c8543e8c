// File: {0}.psc
//
// Sample MC33816 assembly file for the state machine '{0}'.
// The state machine's generated code runs from '{0}_start'.

{0}_start:
    rstreg r0;                  // r0 = 0
    ldjr1 {0}_idle;

{0}_idle:
    jmpf jr1;                   // stay here until the state machine moves on
