/// <summary>
/// Index 0 picks previous, 1 next; rounding goes earlier, later or extrapolates.
/// </summary>
enum GasketNodeNextIndex
{
    GNNI_PREVIOUS = 0,
    GNNI_NEXT = 1,
}
enum GasketNodeRoundTime
{
    GNRT_ROUND_EARLIER,
    GNRT_ROUND_LATER,
    GNRT_ROUND_EXTRAPOLATE,
}
