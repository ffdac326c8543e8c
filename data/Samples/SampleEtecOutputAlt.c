// Sample 'ETEC' style eTPU output function using the 'Alternate' entry table.
//
// ToggleOutput toggles its channel's output pin every ToggleOutput_HalfPeriod
// TCR1 counts, and counts the toggles. The host starts the function with host
// service request 7.
//
// To keep this function compatible with the sample output script, keep its
// name 'ToggleOutput'.

#include <etpu_std.h>

// Half period of the output, in TCR1 counts (written by the host)
int24 ToggleOutput_HalfPeriod = 1000;

// Number of times the output has toggled
int24 ToggleOutput_ToggleCount;

#pragma ETPU_function ToggleOutput, alternate;

_eTPU_class ToggleOutput
{
    // Threads
    _eTPU_thread Init(_eTPU_matches_disabled);
    _eTPU_thread Toggle(_eTPU_matches_enabled);

    // Entry table
    _eTPU_entry_table ToggleOutput;
};

DEFINE_ENTRY_TABLE(ToggleOutput, ToggleOutput, alternate, outputpin, autocfsr)
{
    // HSR 7 starts the function; each match runs Toggle
    ETPU_VECTOR1(7, x, x, x, x, x, x, Init),
    ETPU_VECTOR2(0, 0, 1, 0, 0, x, x, Toggle),
    ETPU_VECTOR2(0, 0, 1, 0, 1, x, x, Toggle),
};

// Host service request 7: schedule the first toggle
_eTPU_thread ToggleOutput::Init(_eTPU_matches_disabled)
{
    ToggleOutput_ToggleCount = 0;
    erta = tcr1 + ToggleOutput_HalfPeriod;
    OnMatchA(PinToggle);
    WriteErtAToMatchAAndEnable();
}

// Match: the pin has toggled; schedule the next toggle
_eTPU_thread ToggleOutput::Toggle(_eTPU_matches_enabled)
{
    ToggleOutput_ToggleCount++;
    erta = erta + ToggleOutput_HalfPeriod;
    ClearMatchALatch();
    WriteErtAToMatchAAndEnable();
}
