/*
 * Holds a snapshot of memory bytes and their validity over one address range, so later reads can
 * be marked changed, unchanged or unknown. DoSaveLast takes the snapshot through the window's byte
 * reads. The ReadU8, ReadU16 and ReadU32 methods then read current values through the same window
 * and compare every byte with the snapshot. Invalidate empties the snapshot, so every later read
 * reports unknown.
 */
using System.Collections.Generic;

namespace DevTool
{
    /// <summary>
    /// Wraps up data stored in a MemoryWindow for displaying changed data
    /// </summary>
    public class MemoryWindowLastData
    {
        private uint _savedStartAddress;
        private MemoryWindow _memoryWindow;

        private uint MaxAddress
        {
            get
            {
                // This is one past the last saved address: a start of 0x100 with 16 saved bytes
                // gives 0x110.
                return _savedStartAddress + (uint)_savedBytes.Count;
            }
        }

        private List<uint> _savedBytes = new List<uint>();

        /// <summary>
        /// This list runs parallel to _savedBytes, so index i in both describes address
        /// _savedStartAddress + i.
        /// </summary>
        private List<bool> _savedValidity = new List<bool>();

        public MemoryWindowLastData(MemoryWindow memoryWindow)
        {
            _memoryWindow = memoryWindow;
        }

        public void DoSaveLast(uint startAddress, uint numBytes)
        {
            _savedStartAddress = startAddress;

            _savedBytes.Clear();
            _savedValidity.Clear();

            // Detects uint wraparound: for example, 0xFFFFFFF0 + 0x20 gives 0x10, which is below
            // the start address.
            if (startAddress + numBytes < startAddress)
            {
                Gasket.Bug("Invalid number of bytes passed to MemoryWindowLastData::DoSaveLast()");
            }

            uint savedAddress = startAddress;
            for (int i = 0; i < numBytes; ++i)
            {
                bool isValid;
                uint val = _memoryWindow.ReadU8(savedAddress, out isValid);
                _savedBytes.Add(val);
                _savedValidity.Add(isValid);
                savedAddress++;
            }
        }

        public void Invalidate()
        {
            _savedBytes.Clear();
            _savedValidity.Clear();
        }

        public uint ReadU8(uint address, out bool isValid, out DataBox.State state)
        {
            uint val = _memoryWindow.ReadU8(address, out isValid);

            state = GetState(address, val, isValid, 1);

            return val;
        }

        public uint ReadU16(uint address, out bool isValid, out DataBox.State state)
        {
            state = DataBox.State.Unknown;

            uint val = _memoryWindow.ReadU16(address, out isValid);

            state = GetState(address, val, isValid, 2);

            return val;
        }

        public uint ReadU32(uint address, out bool isValid, out DataBox.State state)
        {
            state = DataBox.State.Unknown;

            uint val = _memoryWindow.ReadU32(address, out isValid);

            state = GetState(address, val, isValid, 4);
            
            return val;
        }

        private DataBox.State GetState(uint address, uint val, bool isValid, int numBytes)
        {
            DataBox.State state = DataBox.State.Unknown;

            if (isValid)
            {
                state = DataBox.State.Unchanged;

                // The loop counts i down while the address counts up, so the lowest address is
                // compared with the most significant byte of val. For a 2-byte read of 0x1234 at
                // 0x100, 0x12 is compared with the saved byte at 0x100 and 0x34 with the byte at
                // 0x101.
                for (int i = numBytes - 1; i >= 0; i--)
                {
                    // An address below the snapshot start wraps in uint arithmetic and becomes
                    // negative after the cast. For example, 0xFF - 0x100 gives 0xFFFFFFFF, which
                    // becomes -1. An empty snapshot fails the count test.
                    int index = (int)(address - _savedStartAddress);

                    if (index < 0 || index >= _savedBytes.Count)
                    {
                        state = DataBox.State.Unknown;
                        break;
                    }

                    if (!_savedValidity[index])
                    {
                        // Current value is valid but prior valid was not. Mark it unknown.
                        state = DataBox.State.Unknown;
                        break;
                    }

                    uint savedVal = _savedBytes[index];
                    uint shiftedVal = (val >> (8 * i)) & 0xFF;
                    if (shiftedVal != savedVal)
                    {
                        // There is no break here, so a later byte with no usable saved value still
                        // turns the result into Unknown.
                        state = DataBox.State.Changed;
                    }

                    address++;
                }
            }

            return state;
        }
    }
}
