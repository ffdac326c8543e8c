/*
 * One assembled instruction tied to its source file and line. It holds the encoded opcode, the
 * split operand fields and, when an operand names a label, where that label's value must be
 * placed. Static references remember the first and the most recent instance created with a
 * non-negative line, and a static counter tracks verify values set. SetLabel records field index,
 * bit offset and width so a later step can patch the opcode, using LabelFixupPending and
 * LabelDistance through their public setters.
 */
using System.Collections.Generic;
using DevTool;

namespace AsmGtm
{
    public class OneOpcode
    {
        private int _opcode = 0;
        private FileName _fileName;
        private int _lineNum;
        private string _text;

        private string _labelStr;
        /// <summary>
        /// These label values stay -1 until SetLabel is called.
        /// </summary>
        private int _labelFieldIndex = -1;
        private int _labelOffset = -1;
        private int _labelNumBits = -1;
        private int _labelDistance = 0;

        /// <summary>
        /// Stays -1 until SetVerifyOpcode or SetVerifyError is called.
        /// </summary>
        private int _verifyOpcodeVal = -1;
        private int _verifyErrorVal = -1;
        
        /// <summary>
        /// Shared by all instances and never reset here, so it counts every SetVerifyOpcode call,
        /// including repeat calls on the same opcode.
        /// </summary>
        private static int _verifyOpcodeCnt = 0;
        private bool _labelFixupPending = false;
        public FixupType _fixupType = FixupType.NotNeed;

        private List<string> _fieldList;

        /// <summary>
        /// Static, so these span every instance created in the process, not one file.
        /// </summary>
        private static OneOpcode _lastOpcode;
        private static OneOpcode _firstOpcode;

        public int Opcode { get => _opcode; set => _opcode = value; }

        public FileName FileName => _fileName;

        public int FileLine => _lineNum;

        public string Text => _text;

        /// <summary>
        /// Strips one leading &amp; from a dereferenced label, so "&amp;loop" gives "loop". A lone
        /// "&amp;" is not treated as dereferenced and comes back unchanged.
        /// </summary>
        public string CleanedLabel
        {
            get
            {
                if (IsDeReferenced && Label.Substring(0, 1) == "&")
                {
                    return Label.Substring(1);
                }
                return Label;
            }
        }

        public string Label => _labelStr;

        public bool IsDeReferenced
        {
            get
            {
                return Label != null && Label.Length > 0 && Label.Substring(0, 1) == "&" && Label.Length > 1;
            }
        }
        
        public bool IsLabelValid
        {
            get
            {
                return Label != null && Label.Length > 0 && (!IsDeReferenced || CleanedLabel.Length > 0);
            }
        }

        public int LabelFieldIndex => _labelFieldIndex;

        public int LabelOffset => _labelOffset;

        public int LabelNumBits => _labelNumBits;

        public int LabelDistance { get => _labelDistance; set => _labelDistance = value; }

        public static int VerifyOpcodeCnt => _verifyOpcodeCnt;

        public int VerifyOpcodeVal => _verifyOpcodeVal;

        public int VerifyErrorVal => _verifyErrorVal;

        public bool LabelFixupPending { get => _labelFixupPending; set => _labelFixupPending = value; }

        public List<string> FieldList { get => _fieldList; set => _fieldList = value; }

        private int _ramAddr = -1;
        public int RamAddr => _ramAddr;

        public void SetRamAddr(int addr)
        {
            _ramAddr = addr;
        }

        public static OneOpcode GetLastCreatedOpcode()
        {
            return _lastOpcode;
        }

        public static OneOpcode GetFirstCreatedOpcode()
        {
            return _firstOpcode;
        }

        public OneOpcode(FileName fileName, int lineNum, string text)
        {
            _fileName = new FileName(fileName.Read());

            _lineNum = lineNum;
            _text = text;

            _fieldList = new List<string>();

            // Instances with a negative line number are never recorded as first or last created.
            if (lineNum >= 0)
            {
                _lastOpcode = this;
                
                if (_firstOpcode == null)
                {
                    _firstOpcode = this;
                }
            }
        }

        public void SetOpcodeVal(int val)
        {
            _opcode = val;
        }

        public void SetLabel(string labelStr, int fieldIndex, int labelOffset, int labelNumBiits)
        {
            _labelStr = labelStr;
            _labelFieldIndex = fieldIndex;
            _labelOffset = labelOffset;
            _labelNumBits = labelNumBiits;
        }

        public void SetVerifyOpcode(int verifyOpcodeVal)
        {
            _verifyOpcodeCnt++;
            _verifyOpcodeVal = verifyOpcodeVal;
        }

        public void SetVerifyError(int verifyErrorVal)
        {
            _verifyErrorVal = verifyErrorVal;
        }

        public override string ToString()
        {
            return Text + "  [0x" + _opcode.ToString("X8") + "]  file=" + _fileName.Name + "  line=" + _lineNum.ToString();
        }
    }
}
