/*
 * Opens C, eTPU assembly or DFI source in an editor tab and supplies the word lists its
 * highlighter uses. The type argument picks the list: SourceAsmETpu, SourceAsm816 (DFI), or the C list for
 * every other type. Both methods first check the tab's file name and return null when it is not
 * valid, so callers must handle a null list.
 */
using System.Windows.Forms;
using System.Text;                      // StringBuilder

namespace DevTool
{
    class SourceFile : EditableFile
    {
        public SourceFile(TabPage tabPage, FileName fileName, TabControl defaultTabControl)
            : base(tabPage, fileName, EditableFileType.Source, TabPageMgr.TabType.Source, defaultTabControl)
        {
            SetSyntaxHighlightDirtyAll(true);
        }

        public override string[] GetKeywordList(UniversalFileType type)
        {
            FileName fileName = GetFileName();
            // An invalid file name gives null, not an empty array.
            if (!fileName.IsValidName())
            {
                return null;
            }

            string[] list = null;

            if (type == UniversalFileType.SourceAsmETpu)
            {
                // eTPU assembly directives and section words, plus the class and table markers
                // shared with C.
                list = new string[] 
                {
                    "using", "nop", "standard", "alternate", "for", "while", "goto",
                    "alu", "ram", "seq", "chan",

                    "_eTPU_class", "thread_table", "JumpTable"

                };
            }
            else
                if (type == UniversalFileType.SourceAsm816)
                {
                    // DFI opcodes and macros; entries are plain lower- or upper-case words, not
                    // patterns.
                    list = new string[] 
                {
                    "add", "addi", "and", "bias", "chth", "cp", "cwef", "cwer", "dfcsct", "dfsct", "endiag",
                    "endiaga", "endiags", "iconf", "iret", "jarf", "jarr", "jcrf", "jcrr", "jfbkf", "jfbkr",
                    "jmpf", "jmpr", "jocf", "jocr", "joidf", "joidr", "joslf", "joslr", "jsrf", "jsrr", "jtsf",
                    "jtsr", "ldca", "ldcd", "ldirh", "ldirl", "ldjr1", "ldjr2", "load", "mul", "muli", "not",
                    "or", "rdspi", "reqi", "rfs", "rstreg", "rstsl", "sh32l", "sh32li", "sh32r", "sh32ri",
                    "shl", "shl8", "shli", "shls", "shlsi", "shr", "shr8", "shri", "shrs", "shrsi", "slab",
                    "slfbk", "slsa", "stab", "stadc", "stal", "stcrb", "stcrt", "stdcctl", "stdm", "stdrm",
                    "steoa", "stf", "stfw", "stgn", "stirq", "sto", "stoc", "store", "stos", "stslew",
                    "stsrb", "sub", "subi", "swap", "toc2", "toint", "wait", "wrspi", "xor",

                    "_ISR",
                    "LOAD_IR", "JUMP", "JUMP_ARITHMETIC", "JUMP_CONTROL", "JUMP_STATUS", "JUMP_START",
                    "JUMP_CONDITION", "JUMP_FEEDBACK", "JUMP_CORE_ID", "CALL", "CREATE_WAIT_ENTRY",

                    "__NO_HELP_KEYWORD_BOUNDARY__",

                    "sint16", "uint16", "databank"
                };
                }
                else
                {
                    // Reached for SourceC, SourceH and any other type, so unknown types are
                    // highlighted as C.
                    list = new string[] 
                {
                    "char", "_Bool", "float", "double", "_Complex", "void", "int", "int8",
                    "int16", "int24", "int32", "fract8", "fract16", "fract24", "fract32", "long", 
                    "short",
                    "signed", "unsigned", "extern", "static", "typedef", "auto", "register",
                    "const", "volatile", "restrict", "_ENGINE", "enum", "struct", "union", "inline",
                    "sizeof", "for", "while", "goto", "else", "if", "switch", "return", "break",
                    "continue", "case", "default", "do",

                    "_eTPU_class", "_eTPU_thread", "_eTPU_fragment", "_eTPU_entry_table",
                    "_eTPU_state_switch", "_eTPU_state_switch_enum",
                    "_eTPU_matches_disabled", "_eTPU_matches_enabled", "_eTPU_preload_low",
                    "_eTPU_preload_high"
                };
                }

            return list;
        }

        public override string[] GetNodeList(UniversalFileType type)
        {
            FileName fileName = GetFileName();
            if (!fileName.IsValidName())
            {
                return null;
            }

            string[] list = null;

            if (type == UniversalFileType.SourceAsmETpu)
            {
                // X, decimal numbers and 0x hex literals are shown as nodes.
                list = new string[] 
                {
                    "X", "[0-9]+", "0x[0-9a-fA-F]+"
                };
            }
            else
                if (type == UniversalFileType.SourceAsm816)
                {
                    list = new string[] 
                {
                    "[0-9]+", "[0-9]+", "[0-9a-fA-F]+[hH]",
                    "hs[1-5]?", "ls[1-7]?", "hs2s", "hs4s", "all", "lv[1-8]",
                    "hs[1-5](v|s)", "ls[1-6]v", 
                    "[_]?f([0-9]|1[0-5])", 
                    "b([0-9]|1[0-5])", "undef", "keep",
                    "off", "on", "toggle", 
                    "[_]?ofs", "[_]?rst", "[_]?vb",
                    "c[1-4]", "always", "row[1-5][1-5]?[1-5]?[1-5]?[1-5]?", 
                    "start[1-6][1-6]?[1-6]?[1-6]?[1-6]?[1-6]?",
                    "r[0-5]", "ir", "mh", "ml", "ar", "aux", "jr[0-1]", "cnt[1-5]",
                    "eoc[1-5]", "flag", "cr", "sr", "spi_data", 
                    "dac_sssc", "dac_ossc", "dac_ssoc", "dac_osoc", "dac4h4n",
                    "spi_add", "irq", "rxtx",
                    "sync", "async", "null", "dac", "offset",
                    "full", "word", "low", "high",
                    "swap", "keep",
                    "bsoff", "bson", "bsneutral",
                    "nomask", "mask",
                    "manual", "auto",
                    "sssc", "ossc", "ssoc", "osoc",
                    "normal", "fast", "gain(5\\.8|8\\.7|12\\.6|19\\.4)", "tc[1-4]",
                    "[_]?start", "_sc[1-3](v|s)", "sc[1-3]v",
                    "opd", "ovs", "uns", "ovu", "unu", "sgn", "zero", "mloss", "mover",
                    "all1", "all0", "aritl", "arith", "carry", "conv", "csh",
                    "[_]?cur([1-3]|4l|4h|4n)", "[_]?ocur", "dac([1-3]|4l)", "diag(on|off)",
                    "NA", "none", "continue", "restart", "seq(0|1)"
                };
                }
                else
                {
                    // The default node list highlights only decimal and 0x hex numbers.
                    list = new string[] 
                {
                    "[0-9]+",
                    "0x[0-9a-fA-F]+"

                };
                }

            return list;
        }
    } // end class SourceFile
} // end namespace DevTool
