// Sample 'ETEC' style eTPU input function using the 'Standard' entry table.
//
// MeasurePulse measures the period of the signal on its channel's input pin:
// each rising edge captures TCR1, and the difference to the previous capture is
// the period. The host starts the function with host service request 7.
//
// To keep this function compatible with the sample input script, keep its
// name 'MeasurePulse'.

#include <etpu_std.h>

// Period measured between the last two rising edges, in TCR1 counts
int24 MeasurePulse_Period;

#pragma ETPU_function MeasurePulse, standard;

_eTPU_class MeasurePulse
{
    // Channel frame variables
    int24 LastEdge;

    // Threads
    _eTPU_thread Init(_eTPU_matches_disabled);
    _eTPU_thread Edge(_eTPU_matches_disabled);

    // Entry table
    _eTPU_entry_table MeasurePulse;
};

DEFINE_ENTRY_TABLE(MeasurePulse, MeasurePulse, standard, inputpin, autocfsr)
{
    // HSR 7 starts the function; a rising edge (transition) runs Edge
    ETPU_VECTOR1(7, x, x, x, x, x, x, Init),
    ETPU_VECTOR2(0, 0, x, 1, 0, x, x, Edge),
    ETPU_VECTOR2(0, 0, x, 1, 1, x, x, Edge),
};

// Host service request 7: detect rising edges on the input pin
_eTPU_thread MeasurePulse::Init(_eTPU_matches_disabled)
{
    OnTransA(RisingEdge);
    MeasurePulse_Period = 0;
    LastEdge = 0;
    ClearTransLatch();
}

// Rising edge: the period is the time since the previous edge
_eTPU_thread MeasurePulse::Edge(_eTPU_matches_disabled)
{
    int24 thisEdge = erta;
    MeasurePulse_Period = thisEdge - LastEdge;
    LastEdge = thisEdge;
    ClearTransLatch();
}
