/*
 * A node in a tree of source scopes, each covering a 0-based line range in one file and holding
 * the symbols defined in it. Each scope knows its parent, and its child list and symbol list start
 * empty, never null.
 */
using System.Collections.Generic;

namespace DevTool
{
    // group of sourcelines with a parent-child relation, for organizing symbols hierarchically
    public class ScopeReference
    {
        /// <summary>
        /// The constructor does not add this scope to the parent's _childscopes; that link has to
        /// be made separately.
        /// </summary>
        public ScopeReference(ScopeReference parent, string filename, int startline, int endline)
        {
            _parent = parent;
            _filename = filename;
            _startline = startline;
            _endline = endline;
            _isdummyscope = false;
        }
        public ScopeReference       _parent;        // the scope that encloses this scope; null signifies outermost scope
        public string               _filename;      // blah.c
        public int                  _startline;     // line number in file (0-based)
        public int                  _endline;       // line number in file (0-based)
        public bool                 _isdummyscope;  // a scope that surrounds the whole file so that definitions that are not within any actual {} have a scope to belong to

        public List<SymbolDefinition>   _symbols = new List<SymbolDefinition>();
        public List<ScopeReference>     _childscopes = new List<ScopeReference>();
    }
}
