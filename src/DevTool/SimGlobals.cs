/*
 * Constants shared with the simulated devices. WORD_SIZE is the width in bits of one register word
 * of the MC33816 device; script register definitions lay their fields inside it and register
 * addresses count in such words.
 */
namespace DevTool
{
    public static class SimGlobals
    {
        public const int WORD_SIZE = 16;
    }
}
