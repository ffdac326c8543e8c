/*
 * Records one use site of a symbol together with the location of the definition it resolves to,
 * and offers three searches over a list of such records. FindByDef links a SymbolDefinition to its
 * uses, IsRefInList detects a record at the same site, and FindByNameAndLoc gathers nearby uses by
 * name. All three treat a null list as empty.
 */
using System;
using System.Collections.Generic;

namespace DevTool
{
    // a symbol reference (assignment, declaration, etc.) within a file
    public class SymbolReference
    {
        public SymbolReference(string name, bool istype, string filename, int fileline, string deffile, int defline)
        {
            _name = name;
            _istype = istype;
            _filename = filename;
            _fileline = fileline;
            _deffilename = deffile;
            _deffileline = defline;
        }

        public string   _name;
        public bool     _istype;

        public string   _filename;          // file that contains this site
        public int      _fileline;

        public string   _deffilename;       // file that contains this symbol's definition
        public int      _deffileline;
    
        public static List<SymbolReference> FindByDef(SymbolDefinition sd, List<SymbolReference> srlist)
        {
            List<SymbolReference>   ret = new List<SymbolReference>();
            if (srlist != null)
            {
                foreach (SymbolReference sr in srlist)
                {
                    // A reference matches when its name (case-sensitive) and type flag equal the
                    // definition's, and its stored definition line and file (case-insensitive)
                    // equal the definition's own line and file.
                    if (    AshUtil.StrEqualsCaseSensitive( sd._name, sr._name ) 
                        &&  sd._istype  == sr._istype
                        &&  sd._fileline == sr._deffileline
                        &&  AshUtil.StrEqualsCaseIgnore(    sd._filename, sr._deffilename)
                        )
                    {
                        ret.Add( sr );
                    }
                }
            }
            return ret;
        }

        public static bool IsRefInList(SymbolReference sr, List<SymbolReference> srlist)
        {
            if (srlist != null)
            {
                foreach (SymbolReference sr2 in srlist)
                {
                    // Sites are compared by name, type flag, own line and own file; the definition
                    // location is ignored.
                    if (    AshUtil.StrEqualsCaseSensitive(sr._name, sr2._name ) 
                        &&  sr._istype == sr2._istype 
                        &&  sr._fileline == sr2._fileline
                        &&  AshUtil.StrEqualsCaseIgnore(    sr._filename, sr2._filename)
                        )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // returns a list of all symbolrefs whose name matches the given name
        //  and whose line number is within the given offset above or below the given line
        public static List<SymbolReference> FindByNameAndLoc(string name, int line, int maxlineoffset, List<SymbolReference> srlist) // had better be sorted by increasing line number!
        {
            List<SymbolReference> ret = new List<SymbolReference>();
            if (srlist != null)
            {
                foreach (SymbolReference chk in srlist)
                {
                    if ( AshUtil.StrEqualsCaseSensitive( name, chk._name ) &&
                         Math.Abs( line - chk._fileline ) <= maxlineoffset)
                    {
                        ret.Add(chk);
                    }
                }
            }
            return ret;
        }
    }
}
