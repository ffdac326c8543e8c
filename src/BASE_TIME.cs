/*
 * Time-base units from US to PS; NUM_BASE_TIMES counts them, and DEFAULT, MIN and MAX alias the
 * ends.
 */
using System.Windows.Forms;


    public enum BASE_TIME
    {
        BASE_US,  // microSec
        BASE_NS,
        BASE_PS,  // picoSec (microcontroller = 10nSec)
        NUM_BASE_TIMES,

        BASE_DEFAULT = BASE_US,
        BASE_MIN = BASE_US,
        BASE_MAX = BASE_PS,
    };
