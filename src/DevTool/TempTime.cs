/*
 * Holds a copy of a SettingTime's five components, ks, sec, ms, us and ns, as public fields; Reset
 * sets all five to zero.
 */
using System.Windows.Forms;

namespace DevTool
{
    public class TempTime
    {
        public int ks;
        public int sec;
        public int ms;
        public int us;
        public int ns;

        public TempTime(SettingTime settingTime)
        {
            ks = settingTime.KS;
            sec = settingTime.SEC;
            ms = settingTime.MS;
            us = settingTime.US;
            ns = settingTime.NS;
        }

        public void Reset()
        {
            ks = sec = ms = us = ns = 0;
        }
    }
}
