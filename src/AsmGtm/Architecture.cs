/*
 * Records which of four hardware versions something supports, with one flag per version. The
 * string constructor takes a comma-separated list of GtmArchitecture enum names and turns on the
 * matching flags. Every flag starts off, so an empty or null list means nothing is supported.
 * IsSuppored answers for one version, and CheckArchitectureSupport asks about the globally
 * selected one.
 */
using System;
using DevTool;

namespace AsmGtm
{
    public class Architecture
    {
        private readonly Supported _mCS_24_3_1_Supported = Supported.No_;
        private readonly Supported _mCS_24_3_Supported = Supported.No_;
        private readonly Supported _mCS_24_2_Supported = Supported.No_;
        private readonly Supported _mCS_24_1_Supported = Supported.No_;

        /// <summary>
        /// Leaves every version unsupported.
        /// </summary>
        public Architecture()
        {

        }

        public Architecture(string architectureStr)
        {
            if (!AshUtil.IsValidStr(architectureStr))
            {
                return;
            }

            try
            {
                var architectures = architectureStr.Split(',');
                foreach (var architecture in architectures)
                {
                    // Each entry has its own try, so one unreadable name is reported and skipped
                    // while the other entries still set their flags.
                    try
                    {
                        var gta = (GtmArchitecture)Enum.Parse(typeof(GtmArchitecture), architecture);

                        if (gta == GtmArchitecture.MCS_VERSION_1_0)
                        {
                            _mCS_24_1_Supported = Supported.Yes;
                        }
                        else if (gta == GtmArchitecture.MCS_VERSION_2_0)
                        {
                            _mCS_24_2_Supported = Supported.Yes;
                        }
                        else if (gta == GtmArchitecture.MCS_VERSION_3_0)
                        {
                            _mCS_24_3_Supported = Supported.Yes;
                        }
                         else if (gta == GtmArchitecture.MCS_VERSION_3_1)
                         { 
                             _mCS_24_3_1_Supported = Supported.Yes;
                         }
                        else
                        {
                            // Reached for enum values other than the four versions; these are
                            // reported and otherwise ignored.
                            Gasket.Bug("SetArchitecture: un-supported target type: " + architecture);
                        }
                    }
                    catch
                    {
                        Gasket.Bug("Un-recognized target type: " + architecture);
                    }
                }
            }
            catch
            {
                Gasket.Bug("Ill Formed architecthure string: " + architectureStr);
            }
        }

        public PASSFAIL CheckArchitectureSupport()
        {
            if (!IsSuppored(AsmGtm.GtmArchitechture))
            {
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Returns true only when arch is one of the four versions and its flag is on; any other
        /// value gives false.
        /// </summary>
        public bool IsSuppored(GtmArchitecture arch)
        {
            if (arch == GtmArchitecture.MCS_VERSION_1_0 && _mCS_24_1_Supported == Supported.Yes)
            {
                return true;
            }
            if (arch == GtmArchitecture.MCS_VERSION_2_0 && _mCS_24_2_Supported == Supported.Yes)
            {
                return true;
            }
            if (arch == GtmArchitecture.MCS_VERSION_3_0 && _mCS_24_3_Supported == Supported.Yes)
            {
                return true;
            }
            if (arch == GtmArchitecture.MCS_VERSION_3_1 && _mCS_24_3_1_Supported == Supported.Yes)
            {
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return "v1.0=" + (IsSuppored(GtmArchitecture.MCS_VERSION_1_0) ? "Yes" : "No") + "  v2.0=" + (IsSuppored(GtmArchitecture.MCS_VERSION_2_0) ? "Yes" : "No") + "  v3.0=" + (IsSuppored(GtmArchitecture.MCS_VERSION_3_0) ? "Yes" : "No") + "  v3.1=" + (IsSuppored(GtmArchitecture.MCS_VERSION_3_1) ? "Yes" : "No") + "  ";
        }
    }
}
