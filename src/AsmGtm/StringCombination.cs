/*
 * One named choice for a register-style operand: the name the user writes, the binary code it
 * stands for, a description for help text, and the versions where it may be used. GetVal turns the
 * code into a number, ReplaceFieldValue can swap that code later, and CheckArchitectureSupport
 * tests the stored versions against the global selection.
 */
using System;
using DevTool;

namespace AsmGtm
{
    public class StringCombination
    {
        private readonly string _nameStr;
        public bool _isDuplicate;
        private string _codeStr;
        /// <summary>
        /// Kept whenever the constructor receives an invalid description, so help text never shows
        /// an empty entry.
        /// </summary>
        private readonly string _descriptionStr = "MISSING DESCRIPTION STRING";
        private readonly string _warningStr;
        private Architecture _architecture = new Architecture();

        public string Name => _nameStr;

        public bool Duplicate => _isDuplicate;

        public string Code => _codeStr;

        public string Description => _descriptionStr;

        public string Warning => _warningStr;

        public StringCombination(string nameStr, string codeStr, string descriptionStr, string warningStr, bool isDuplicate, Architecture architecture)
        {
            _nameStr = nameStr;
            _codeStr = codeStr;

            if (AshUtil.IsValidStr(descriptionStr))
            {
                _descriptionStr = descriptionStr;
            }

            if (AshUtil.IsValidStr(warningStr))
            {
                _warningStr = warningStr;
            }

            _isDuplicate = isDuplicate;
            _architecture = architecture;
        }

        public void Print(int num)
        {
            var txtStr = string.Format("  {0,-10} {1,-16}", _nameStr, _codeStr);
            Console.Out.WriteLine("        " + num.ToString("D2") + txtStr);
        }

        /// <summary>
        /// The code must be binary digits; "110" gives 6. Null, empty or non-binary text gives FAIL
        /// with val 0.
        /// </summary>
        public PASSFAIL GetVal(out int val)
        {
            var ret = PASSFAIL.FAIL;
            val = 0;
            if (_codeStr != null && _codeStr.Length >= 1)
            {
                try
                {
                    val = Convert.ToInt32(_codeStr, 2);
                    ret = PASSFAIL.PASS;
                }
                catch
                {
                }
            }
            return ret;
        }

        public void ReplaceFieldValue(string newValue)
        {
            _codeStr = newValue;
        }

        /// <summary>
        /// errorStr is left untouched on PASS and overwritten on FAIL, so callers can pass in an
        /// earlier message.
        /// </summary>
        public PASSFAIL CheckArchitectureSupport(ref string errorStr)
        {
            var ret = _architecture.CheckArchitectureSupport();
            if (ret != PASSFAIL.PASS)
            {
                errorStr = "Register '" + Name + "' is not supported by this architecture in this instruction";
            }
            return ret;
        }

        public override string ToString()
        {
            return Name + ", [" + Code + "]  , " + Description;
        }
    }
}
