/*
 * Records where a symbol or type is defined, with flags for file markers, dummy and external
 * definitions. Find resolves a short name against the list for a given line, and FindRealDef
 * locates the non-external definition that an external declaration can point to through _realdef.
 */
using System;
using System.Collections.Generic;

namespace DevTool
{
    // a symbol definition within a file
    public class SymbolDefinition
    {
        public SymbolDefinition(string name, bool istype, string filename, int fileline, int startline, bool filemarker)
        {
            _name = name;
            _istype = istype;
            _filename = filename;
            _fileline = fileline;
            _startline = startline;
            _filemarker = filemarker;
            _isdummydef = false;
            _isextdef = false;
            _realdef = null;
        }

        public string   _name;      // TraceChanMsg
        public bool     _istype;    // true if this is a type definition
        public string   _filename;  // blah.c
        public int      _fileline;  // line number in file (0-based)
        public int      _startline; // same as above except includes comment lines above
        public bool     _filemarker;// a marker that simply marks to the file that is included by the file containing this one; marks the file and the scope but not a definition
        public bool     _isdummydef;// a symbol that simply extends the filescope to fill the whole file
        public bool     _isextdef;  // an external declaration of the symbol; not actual def (must search for real def on mouseover, etc.)
        public SymbolDefinition _realdef;

        /// <summary>
        /// Matches only the last ':'-separated part of each stored name, so "Outer::Inner" matches
        /// "Inner", and requires the definition's start line to be at or above the given line.
        /// List.Find returns the first such entry, or null.
        /// </summary>
        public static SymbolDefinition Find(string name, int line, List<SymbolDefinition> symlist)  // had better be sorted by increasing line number!
        {
            return symlist.Find(

                delegate(SymbolDefinition chk )
                {
                    string[]    split = chk._name.Split(':');
                    string      shortname = split[split.Length - 1];
                    return AshUtil.StrEqualsCaseSensitive(   name, shortname )
                        && chk._startline <= line;	
                }
            ); 
        }

        /// <summary>
        /// Requires an exact full-name match and the same type or non-type kind, and skips external
        /// declarations, so the result is never itself an _isextdef entry.
        /// </summary>
        public static SymbolDefinition FindRealDef(string name, bool istype, List<SymbolDefinition> symlist) 
        {
            return symlist.Find( 

                delegate( SymbolDefinition chk )
                {
                    return  AshUtil.StrEqualsCaseSensitive( name, chk._name ) 
                        &&  istype == chk._istype 
                        &&  !chk._isextdef;	
                }
            );
        }
    }
}
