/*
 * The code reference XML the build tool stand-ins print for DevTool's go-to-definition and find-
 * references: ETEC_cpp.exe -macroOnlyXml gives MacroDefinitions (includes, defines, undefines and
 * macro uses), and ETEC_cc.exe -symbolXml, Asm816.exe and AsmGtm.exe -symbolxml give
 * SymbolReferences (includes, brace scopes, definitions and uses of names). Names are found by a
 * plain reading of the preprocessed text: for C, functions, declared variables, parameters, enum
 * constants and typedef/struct/union/enum names; for assembly, labels ("name:" first on a line).
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;

namespace BuildTools
{
    /// <summary>
    /// Turns a list of preprocessor events into XML text: Macros writes include markers plus
    /// define, undefine and macro-use elements, and Symbols hands the events to SymbolWriter. Every
    /// attribute value passes through SecurityElement.Escape. SymbolWriter keeps a stack of
    /// name-to-definition scopes whose outermost scope is never removed; each definition is written
    /// and stored in the innermost scope, while a use is written only when some open scope knows
    /// the name, searched innermost first, so unknown names give no element and type names give
    /// TypeRef rather than SymbolRef. The assembly pass records every unindented "name:" label
    /// before it writes any use. The C pass groups tokens into statements, tracking parenthesis
    /// depth and a stack of brace kinds, and classifies a statement when it meets "{", "}" or ";".
    /// </summary>
    static class CodeXml
    {
        static string Attr(string name, object value)
        {
            return " " + name + "=\"" + SecurityElement.Escape(Convert.ToString(value)) + "\"";
        }

        static StringBuilder Start(string root)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sb.AppendLine("<" + root + ">");
            return sb;
        }

        static bool Include(StringBuilder sb, Preprocessor.Event e)
        {
            if (e.Kind == Preprocessor.EventKind.IncludeBegin)
                sb.AppendLine("  <IncludeBegin" + Attr("line", e.Line) + Attr("name", e.Name) + "/>");
            else if (e.Kind == Preprocessor.EventKind.IncludeEnd)
                sb.AppendLine("  <IncludeEnd" + Attr("line", e.Line) + Attr("parent", e.Name) + "/>");
            else
                return false;
            return true;
        }

        public static string Macros(List<Preprocessor.Event> events)
        {
            StringBuilder sb = Start("MacroDefinitions");
            foreach (Preprocessor.Event e in events)
            {
                if (Include(sb, e))
                    continue;
                switch (e.Kind)
                {
                    case Preprocessor.EventKind.Define:
                        sb.AppendLine("  <Define" + Attr("line", e.Line) + Attr("name", e.Name) + Attr("def", e.Text) + "/>");
                        break;
                    case Preprocessor.EventKind.Undefine:
                        sb.AppendLine("  <Undefine" + Attr("line", e.Line) + Attr("name", e.Name) + "/>");
                        break;
                    case Preprocessor.EventKind.MacroRef:
                        sb.AppendLine("  <MacroRef" + Attr("line", e.Line) + Attr("name", e.Name) +
                            Attr("def_line", e.DefLine) + Attr("def_file", e.DefFile) + "/>");
                        break;
                }
            }
            sb.AppendLine("</MacroDefinitions>");
            return sb.ToString();
        }

        //__________________________________________________________________________________________
        // Symbols

        class Def
        {
            public string File;
            public int Line;
            public bool IsType;
        }

        class Token
        {
            public string Text;
            public string File;
            public int Line;
        }

        static readonly HashSet<string> Keywords = new HashSet<string>(new[] {
            "auto", "break", "case", "char", "const", "continue", "default", "do", "double", "else",
            "enum", "extern", "float", "for", "goto", "if", "int", "long", "register", "return",
            "short", "signed", "sizeof", "static", "struct", "switch", "typedef", "union",
            "unsigned", "void", "volatile", "while", "inline", "_Bool", "defined" });

        static readonly HashSet<string> TypeWords = new HashSet<string>(new[] {
            "char", "const", "double", "float", "int", "long", "register", "short", "signed",
            "static", "struct", "union", "enum", "unsigned", "void", "volatile", "extern",
            "typedef", "auto", "inline", "_Bool" });

        public static string Symbols(List<Preprocessor.Event> events, bool isAsm)
        {
            StringBuilder sb = Start("SymbolReferences");
            SymbolWriter w = new SymbolWriter(sb);
            if (isAsm)
                w.Assembly(events);
            else
                w.C(events);
            sb.AppendLine("</SymbolReferences>");
            return sb.ToString();
        }

        class SymbolWriter
        {
            readonly StringBuilder _sb;
            readonly List<Dictionary<string, Def>> _scopes = new List<Dictionary<string, Def>>();

            public SymbolWriter(StringBuilder sb)
            {
                _sb = sb;
                _scopes.Add(new Dictionary<string, Def>());
            }

            void Define(string element, Token t, bool isType, string extra = "")
            {
                _scopes[_scopes.Count - 1][t.Text] = new Def { File = t.File, Line = t.Line, IsType = isType };
                _sb.AppendLine("  <" + element + Attr("name", t.Text) + Attr("def_line", t.Line) + Attr("file", t.File) + extra + "/>");
            }

            void Reference(Token t)
            {
                for (int i = _scopes.Count - 1; i >= 0; i--)
                {
                    Def d;
                    if (_scopes[i].TryGetValue(t.Text, out d))
                    {
                        _sb.AppendLine("  <" + (d.IsType ? "TypeRef" : "SymbolRef") + Attr("name", t.Text) + Attr("file", t.File) +
                            Attr("line", t.Line) + Attr("def_file", d.File) + Attr("def_line", d.Line) + "/>");
                        return;
                    }
                }
            }

            bool IsKnownType(string name)
            {
                foreach (Dictionary<string, Def> scope in _scopes)
                {
                    Def d;
                    if (scope.TryGetValue(name, out d) && d.IsType)
                        return true;
                }
                return false;
            }

            /// <summary>Labels are defined first, so a jump ahead finds its label.</summary>
            public void Assembly(List<Preprocessor.Event> events)
            {
                List<Token> labels = new List<Token>();
                foreach (Preprocessor.Event e in events)
                {
                    if (e.Kind != Preprocessor.EventKind.Code)
                        continue;
                    List<string> toks = Preprocessor.Tokenize(e.Text);
                    if (toks.Count >= 2 && Preprocessor.IsIdent(toks[0]) && toks[1] == ":" && e.Text.TrimStart() == e.Text)
                        labels.Add(new Token { Text = toks[0], File = e.File, Line = e.Line });
                }
                foreach (Token label in labels)
                    Define("SymbolDef", label, false, Attr("is_label", 1));
                foreach (Preprocessor.Event e in events)
                {
                    if (Include(_sb, e) || e.Kind != Preprocessor.EventKind.Code)
                        continue;
                    List<string> toks = Preprocessor.Tokenize(e.Text);
                    for (int i = 0; i < toks.Count; i++)
                    {
                        bool isLabelDef = i == 0 && toks.Count >= 2 && toks[1] == ":";
                        if (!isLabelDef && Preprocessor.IsIdent(toks[i]))
                            Reference(new Token { Text = toks[i], File = e.File, Line = e.Line });
                    }
                }
            }

            /// <summary>
            /// Reads statement by statement: a "{" after "name(...)" opens a function, a ";" ends
            /// a declaration when the statement starts with a type word or known type (or two
            /// names), and every other name is a use.
            /// </summary>
            public void C(List<Preprocessor.Event> events)
            {
                List<Token> statement = new List<Token>();
                // Per open brace: 'S' a block, 'T' a struct/union body, 'E' an enum body, 'I' an
                // initializer; for 'T' and 'E' the statement before the body, which goes on after it.
                Stack<char> braces = new Stack<char>();
                Stack<List<Token>> before = new Stack<List<Token>>();
                int parens = 0;

                foreach (Preprocessor.Event e in events)
                {
                    if (Include(_sb, e) || e.Kind != Preprocessor.EventKind.Code)
                        continue;
                    foreach (string text in Preprocessor.Tokenize(e.Text))
                    {
                        Token t = new Token { Text = text, File = e.File, Line = e.Line };
                        char inside = braces.Count > 0 ? braces.Peek() : 'S';
                        if (text == "(")
                            parens++;
                        else if (text == ")")
                            parens = Math.Max(0, parens - 1);

                        if (text == "{" && (inside == 'I' || (statement.Count > 0 && statement[statement.Count - 1].Text == "=")))
                        {
                            braces.Push('I');
                            statement.Add(t);
                        }
                        else if (text == "}" && inside == 'I')
                        {
                            braces.Pop();
                            statement.Add(t);
                        }
                        else if (text == "{" && parens == 0)
                        {
                            char kind = OpenBrace(statement);
                            braces.Push(kind);
                            if (kind == 'E' || kind == 'T')
                            {
                                List<Token> prefix = new List<Token>(statement);
                                if (IsTag(prefix))
                                    prefix.RemoveAt(prefix.Count - 1);
                                before.Push(prefix);
                            }
                            if (kind != 'E')
                                BeginScope(t);
                            if (kind == 'S')
                                foreach (Token p in _parameters)
                                    Define("SymbolDef", p, false, Attr("is_label", 0));
                            statement = new List<Token>();
                        }
                        else if (text == "}" && parens == 0 && braces.Count > 0)
                        {
                            char kind = braces.Pop();
                            if (kind == 'E')
                                EnumConstants(statement);
                            else
                                Declaration(statement);
                            if (kind != 'E')
                                EndScope(t);
                            statement = (kind == 'E' || kind == 'T') ? before.Pop() : new List<Token>();
                        }
                        else if (text == ";" && parens == 0 && inside != 'E')
                        {
                            Declaration(statement);
                            statement.Clear();
                        }
                        else
                        {
                            statement.Add(t);
                        }
                    }
                }
            }

            List<Token> _parameters = new List<Token>();

            void BeginScope(Token t)
            {
                _sb.AppendLine("  <ScopeBegin" + Attr("line", t.Line) + Attr("file", t.File) + "/>");
                _scopes.Add(new Dictionary<string, Def>());
            }

            void EndScope(Token t)
            {
                if (_scopes.Count > 1)
                    _scopes.RemoveAt(_scopes.Count - 1);
                _sb.AppendLine("  <ScopeEnd" + Attr("line", t.Line) + Attr("file", t.File) + "/>");
            }

            /// <summary>True when the statement ends in "struct|union|enum name".</summary>
            static bool IsTag(List<Token> statement)
            {
                int n = statement.Count;
                return n >= 2 && (statement[n - 2].Text == "struct" || statement[n - 2].Text == "union" || statement[n - 2].Text == "enum");
            }

            /// <summary>
            /// Handles the statement before a "{": a struct/union/enum body ('T', 'E'; a tag name
            /// right before the brace is a type), a function ('S', with _parameters its
            /// parameters), or any other block ('S').
            /// </summary>
            char OpenBrace(List<Token> statement)
            {
                _parameters = new List<Token>();
                int n = statement.Count;
                string last = n > 0 ? statement[n - 1].Text : "";
                if (last == "struct" || last == "union" || last == "enum" || IsTag(statement))
                {
                    int tag = IsTag(statement) ? n - 2 : n - 1;
                    if (IsTag(statement))
                        Define("Type", statement[n - 1], true);
                    ReferAll(statement.GetRange(0, tag));
                    return statement[tag].Text == "enum" ? 'E' : 'T';
                }

                // name ( ... ) at the end: a function definition.
                if (n >= 3 && last == ")")
                {
                    int open = statement.FindIndex(x => x.Text == "(");
                    if (open > 0 && Preprocessor.IsIdent(statement[open - 1].Text) && !Keywords.Contains(statement[open - 1].Text))
                    {
                        ReferAll(statement.GetRange(0, open - 1));
                        Define("SymbolFuncDef", statement[open - 1], false);
                        List<Token> inside = statement.GetRange(open + 1, n - open - 2);
                        for (int i = 0; i < inside.Count; i++)
                        {
                            string next = i + 1 < inside.Count ? inside[i + 1].Text : ")";
                            if (Preprocessor.IsIdent(inside[i].Text) && !Keywords.Contains(inside[i].Text) &&
                                (next == "," || next == ")" || next == "["))
                                _parameters.Add(inside[i]);
                            else if (Preprocessor.IsIdent(inside[i].Text) && !Keywords.Contains(inside[i].Text))
                                Reference(inside[i]);
                        }
                        return 'S';
                    }
                }
                ReferAll(statement);
                return 'S';
            }

            void EnumConstants(List<Token> statement)
            {
                bool expectName = true;
                foreach (Token t in statement)
                {
                    if (t.Text == ",")
                        expectName = true;
                    else if (expectName && Preprocessor.IsIdent(t.Text))
                    {
                        Define("SymbolDef", t, false, Attr("is_label", 0));
                        expectName = false;
                    }
                    else if (Preprocessor.IsIdent(t.Text))
                        Reference(t);
                }
            }

            void ReferAll(List<Token> tokens)
            {
                foreach (Token t in tokens)
                    if (Preprocessor.IsIdent(t.Text) && !Keywords.Contains(t.Text))
                        Reference(t);
            }

            /// <summary>
            /// A statement ended by ";": a typedef names a type; a declaration names each of its
            /// declarators (an extern or a prototype only declares); anything else only refers.
            /// </summary>
            void Declaration(List<Token> statement)
            {
                if (statement.Count == 0)
                    return;
                string first = statement[0].Text;
                bool isTypedef = first == "typedef";
                bool isExtern = first == "extern";
                bool isDecl = TypeWords.Contains(first) || IsKnownType(first) ||
                    (statement.Count >= 2 && Preprocessor.IsIdent(first) && !Keywords.Contains(first) &&
                     (Preprocessor.IsIdent(statement[1].Text) || (statement[1].Text == "*" && statement.Count >= 3 && Preprocessor.IsIdent(statement[2].Text))));
                if (!isDecl)
                {
                    ReferAll(statement);
                    return;
                }

                // The type part runs up to the first name that is followed by something other
                // than a name or "*"; declarators are split at commas outside brackets.
                int start = 0;
                while (start < statement.Count - 1)
                {
                    string t = statement[start].Text;
                    string next = statement[start + 1].Text;
                    if (t == "struct" || t == "union" || t == "enum")
                    {
                        bool tagged = start + 2 < statement.Count && (Preprocessor.IsIdent(statement[start + 2].Text) || statement[start + 2].Text == "*");
                        if (tagged)
                            Reference(statement[start + 1]);
                        start += tagged ? 2 : 1;
                    }
                    else if ((TypeWords.Contains(t) || IsKnownType(t) || Preprocessor.IsIdent(t)) && (Preprocessor.IsIdent(next) || next == "*"))
                    {
                        if (!TypeWords.Contains(t) && !Keywords.Contains(t))
                            Reference(statement[start]);
                        start++;
                    }
                    else if (t == "*")
                        start++;
                    else
                        break;
                }

                int depth = 0;
                bool named = false;
                for (int i = start; i < statement.Count; i++)
                {
                    Token t = statement[i];
                    if (t.Text == "(" || t.Text == "[" || t.Text == "{")
                        depth++;
                    else if (t.Text == ")" || t.Text == "]" || t.Text == "}")
                        depth--;
                    else if (t.Text == "," && depth == 0)
                        named = false;
                    else if (!named && Preprocessor.IsIdent(t.Text) && !Keywords.Contains(t.Text))
                    {
                        named = true;
                        bool isProto = i + 1 < statement.Count && statement[i + 1].Text == "(";
                        if (isTypedef)
                            Define("Type", t, true);
                        else if (isExtern || isProto)
                            Define("SymbolExtDef", t, false);
                        else
                            Define("SymbolDef", t, false, Attr("is_label", 0));
                    }
                    else if (Preprocessor.IsIdent(t.Text) && !Keywords.Contains(t.Text))
                        Reference(t);
                }
            }
        }
    }
}
