// Sample MC33816 assembly program.
//
// Each core starts at 'start', loads a counter and counts it down to zero.

start:
    ldirh 00h;                  // counter high byte
    ldirl 10h;                  // counter low byte = 16
    cp ir r0;                   // r0 = counter

loop:
    subi r0 1 r0;               // r0 = r0 - 1
    jarr zero done;             // leave the loop once r0 is zero
    jmpr loop;

done:
    ldjr1 done;
    jmpf jr1;                   // stay here
