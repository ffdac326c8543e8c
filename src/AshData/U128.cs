/*
 * 128 bits of logic-analyzer sample data in four 32-bit words, most significant first as in U96.
 * Bit n and byte n count from the least significant end.
 */
namespace AshData
{
    public class U128
    {
        private readonly uint[] _words = new uint[4];     // [0] is the least significant word

        public U128()
        {
        }

        public U128(uint most, uint upperMiddle, uint lowerMiddle, uint least)
        {
            _words[3] = most;
            _words[2] = upperMiddle;
            _words[1] = lowerMiddle;
            _words[0] = least;
        }

        /// <summary>
        /// Bit bitNum (0..127) as 0 or 1.
        /// </summary>
        public uint ReadBit(int bitNum)
        {
            return (_words[bitNum / 32] >> (bitNum % 32)) & 1u;
        }

        /// <summary>
        /// Byte wordNum (0..15).
        /// </summary>
        public uint Read8BitWord(int wordNum)
        {
            return (_words[wordNum / 4] >> ((wordNum % 4) * 8)) & 0xFFu;
        }
    }
}
