/*
 * Maps each ANALOG_UNIT to a short name, long name and WAVEFORM_TYPE through one static table
 * whose row index equals the enum's integer value, so each forward lookup is a single array index.
 * The static constructor fills the table and then checks every enum value against its row,
 * reporting mismatches through Gasket.Bug. AnalogUnits does the reverse mapping by scanning the
 * same table.
 */
using System;
using DevTool;

namespace DevTool
{
    internal class LookupUnit
    {
        #region Unit Data

        private class UnitData
        {
            public ANALOG_UNIT Unit { get; }
            public WAVEFORM_TYPE WaveformType { get; }
            public string ShortName { get; }
            public string LongName { get; }

            public UnitData(
                ANALOG_UNIT unit,
                WAVEFORM_TYPE waveformType,
                string      shortName,
                string      longName
                )
            {
                Unit         = unit;
                WaveformType = waveformType;
                ShortName    = shortName;
                LongName     = longName;
            }
        }

        #endregion

        /// <summary>
        /// Line separator used to build the multi-line mismatch message in the static constructor.
        /// </summary>
        private static readonly string NL;

        static LookupUnit()
        {
            NL = Environment.NewLine;

            // IF THE LIST NEEDS CHANGING, just be sure to add it in same order as the enum.
            _unitDataList = new UnitData[]
            {
                new UnitData( ANALOG_UNIT.AU_INVALID,    WAVEFORM_TYPE.Invalid,        "?",  "Invalid" ),
                new UnitData( ANALOG_UNIT.AU_VOLTS,      WAVEFORM_TYPE.AnalogVoltage,  "V",  "volts"   ),
                new UnitData( ANALOG_UNIT.AU_AMPS,       WAVEFORM_TYPE.AnalogCurrent,  "A",  "amps"    ),
                new UnitData( ANALOG_UNIT.AU_DEGREES,    WAVEFORM_TYPE.AnalogDegrees,  "d",  "degrees" ),
                new UnitData( ANALOG_UNIT.AU_UNIT_LESS,  WAVEFORM_TYPE.Invalid,        "",   ""        )
            };

            // Walks every declared enum value and requires the row at its integer index to hold
            // that same unit; an enum value past the table's end throws here rather than at a
            // later lookup.
            foreach( ANALOG_UNIT unit in Enum.GetValues( typeof( ANALOG_UNIT ) ) )
            {
                int i = (int) unit;
                UnitData data = _unitDataList[ i ];
                if( data.Unit != unit )
                {
                    Gasket.Bug( "Out of order or missing unit at row " + i + NL
                        + "   Expected:  " + unit.ToString() + NL
                        + "   Fount:      " + data.Unit .ToString() + NL
                        );
                }
            }
        }

        private static readonly UnitData[] _unitDataList;

        /// <summary>
        /// Forward lookups index the table by the unit's integer value, which the static
        /// constructor's check keeps aligned; AU_UNIT_LESS yields an empty string.
        /// </summary>
        public static string UnitNameShort( ANALOG_UNIT unit )
        {
            UnitData d = _unitDataList[ (int) unit ];
            string s = d.ShortName;
            return s;
        }

        public static string UnitNameLong( ANALOG_UNIT unit )
        {
            UnitData d = _unitDataList[ (int) unit ];
            string s = d.LongName;
            return s;
        }

        public static WAVEFORM_TYPE UnitWaveformType( ANALOG_UNIT unit )
        {
            UnitData d = _unitDataList[ (int) unit ];
            WAVEFORM_TYPE wt = d.WaveformType;
            return wt;
        }

        /// <summary>
        /// Returns the unit of the first row whose waveform type matches, or AU_UNIT_LESS if none
        /// does; Invalid appears on both the AU_INVALID and AU_UNIT_LESS rows, so it maps back to
        /// AU_INVALID because that row comes first.
        /// </summary>
        public static ANALOG_UNIT AnalogUnits( WAVEFORM_TYPE type )
        {
            ANALOG_UNIT rData = ANALOG_UNIT.AU_UNIT_LESS;
            foreach( UnitData d in _unitDataList )
            {
                if( d.WaveformType == type )
                {
                    rData = d.Unit;
                    break;
                }
            }
            return rData;
        }
    }
}
