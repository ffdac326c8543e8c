/*
 * Records one use site of a macro along with the file and line of the definition it resolves to.
 * FindByDef collects every reference whose name and stored definition location match a
 * MacroDefinition, and IsRefInList reports whether a reference at the same site is already in a
 * list.
 */
using System.Collections.Generic;

namespace DevTool
{
    // reference to a macro
    public class MacroReference
    {
        public MacroReference(string name, string filename, int fileline, string deffile, int defline)
        {
            _name = name;
            _filename = filename;
            _fileline = fileline;
            _deffilename = deffile;
            _deffileline = defline;
        }
        public string   _name;
        public string   _filename;
        public int      _fileline;

        public string   _deffilename;
        public int      _deffileline;

        public static List<MacroReference> FindByDef(MacroDefinition md, List<MacroReference> mrlist)   
        {
            List<MacroReference>    ret = new List<MacroReference>();
            foreach (MacroReference mr in mrlist)
            {
                // Names compare case-sensitively but file names case-insensitively; the
                // definition's line is matched against the reference's stored definition line, not
                // its own line.
                if (    AshUtil.StrEqualsCaseSensitive(md._name, mr._name )
                    &&  md._fileline == mr._deffileline
                    &&  AshUtil.StrEqualsCaseIgnore(    md._filename, mr._deffilename)
                    )
                {
                    ret.Add( mr );
                }
            }
            return ret;
        }

        public static bool IsRefInList(MacroReference mr, List<MacroReference> mrlist)
        {
            foreach (MacroReference mr2 in mrlist)
            {
                // Compares the reference's own site, not its definition location.
                if (    AshUtil.StrEqualsCaseSensitive(mr._name, mr2._name )
                    &&  mr._fileline == mr2._fileline
                    &&  AshUtil.StrEqualsCaseIgnore(    mr._filename, mr2._filename)
                    )
                {
                    return true;
                }
            }
            return false;
        }
    }
}
