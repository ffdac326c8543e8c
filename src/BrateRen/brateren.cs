/*
 * Enums for choices in time display: the time base, whether to add a comma, and whether to add
 * units.
 */
namespace BrateRen
{
    public enum BASE_TIME
    {
        BASE_US = 0,
        BASE_NS = 1,
        BASE_PS = 2,
        /// <summary>
        /// Counts the three real bases, so arrays indexed by base need this many entries.
        /// </summary>
        NUM_BASE_TIMES = 3,

        /// <summary>
        /// Aliases share values, so BASE_DEFAULT and BASE_MIN both equal BASE_US and BASE_MAX
        /// equals BASE_PS.
        /// </summary>
        BASE_DEFAULT = BASE_US,
        BASE_MIN = BASE_US,
        BASE_MAX = BASE_PS
    }

    public enum INC_COMMA
    {
        YES_COMMA,
        NO_COMMA
    }

    public enum INC_UNITS
    {
        YES_UNITS,
        NO_UNITS
    }
}
