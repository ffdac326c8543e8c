/*
 * Records a macro's name, definition text and source location (file and 0-based line), plus an end
 * location that starts as an empty name and -1. Find returns the first entry in the list whose
 * name matches exactly and case-sensitively, or null when none does.
 */
using System.Collections.Generic;

namespace DevTool
{
    // symbol definition within a file
    public class MacroDefinition
    {
        public MacroDefinition(string name, string def, string filename, int fileline)
        {
            _name = name;
            _definition = def;

            _filename = filename;
            _fileline = fileline;
            _endfilename = "";
            _endfileline = -1;
        }

        public string   _name;          // BYTE
        public string   _definition;
        public string   _filename;      // blah.c
        public int      _fileline;      // line number in file (0-based)
        public string   _endfilename;   
        public int      _endfileline;

        public static MacroDefinition Find(string name, List<MacroDefinition> macrolist) 
        {
            return macrolist.Find( 

                delegate( MacroDefinition chk )
                {
                    return AshUtil.StrEqualsCaseSensitive( name, chk._name );	
                }
            );
        }
    }
}
