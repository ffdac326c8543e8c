// Sample 'Legacy' style eTPU function.
//
// MeasurePulse measures the period of the signal on its channel's input pin.
// Legacy style maps events to code with if/else logic on the entry conditions;
// 'ETEC style' functions are recommended wherever possible.

#include <etpu_std.h>

// Period measured between the last two rising edges, in TCR1 counts
int24 MeasurePulse_Period;

#pragma ETPU_function MeasurePulse, standard;

void MeasurePulse(int24 LastEdge)
{
    if (hsr == 7)
    {
        // Host service request 7: detect rising edges on the input pin
        OnTransA(RisingEdge);
        MeasurePulse_Period = 0;
        LastEdge = 0;
        ClearTransLatch();
    }
    else if (IsTransALatched())
    {
        // Rising edge: the period is the time since the previous edge
        MeasurePulse_Period = erta - LastEdge;
        LastEdge = erta;
        ClearTransLatch();
    }
    else
    {
        // Unexpected entry
        ClearAllLatches();
    }
}
