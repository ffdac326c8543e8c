/*
 * The C preprocessor part of the build tool stand-in (what ETEC_cpp.exe does for DevTool, and what
 * the compiler and assembler stand-ins run on their input): follows #define/#undef, the
 * #if/#ifdef/#ifndef/#elif/#else/#endif groups with full #if expressions, #include and #error. It
 * gives the input's dependency list (the input and every file it includes) and the lines of the
 * input that lie in inactive groups. Text outside directives is not expanded. When asked, it also
 * records in order what it met (includes, defines, macro uses and the active code lines) for the
 * code reference XML that CodeXml writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BuildTools
{
    class Preprocessor
    {
        class Macro
        {
            public List<string> Params;   // null for an object-like macro
            public string Body = "";
            public string DefFile;        // null for a macro from the command line
            public int DefLine;
        }

        public enum EventKind { IncludeBegin, IncludeEnd, Define, Undefine, MacroRef, Code }

        /// <summary>
        /// One thing met while preprocessing. Name is the included file (IncludeBegin), the file
        /// returned to (IncludeEnd) or the macro; Text is a macro's body or a code line.
        /// </summary>
        public class Event
        {
            public EventKind Kind;
            public string File;
            public int Line;
            public string Name;
            public string Text;
            public string DefFile;
            public int DefLine;
        }

        /// <summary>Set to a list to have the events recorded.</summary>
        public List<Event> Events;

        /// <summary>One #if group: whether its enclosing text is active, whether a branch was taken.</summary>
        class Group
        {
            public bool ParentActive;
            public bool Taken;
            public bool Active;
        }

        const int MaxIncludeDepth = 40;

        public readonly List<string> IncludeDirs = new List<string>();
        /// <summary>
        /// No macro is predefined here, so __FILE__, __LINE__ and __STDC__ are undefined and count
        /// as 0 in #if. A standard C preprocessor predefines these.
        /// </summary>
        readonly Dictionary<string, Macro> _macros = new Dictionary<string, Macro>();

        /// <summary>The input (as named) and every file it includes (full paths), first seen first.</summary>
        public readonly List<string> Files = new List<string>();
        /// <summary>1-based lines of the input that lie in inactive groups.</summary>
        public readonly List<int> DeadLines = new List<int>();
        /// <summary>The first error (#error, bad #if, unbalanced group): message, file and line.</summary>
        public string Error;
        public string ErrorFile;
        public int ErrorLine;

        /// <summary>"NAME", "NAME=VALUE" or "NAME(a,b)=BODY"; a plain NAME is 1.</summary>
        public void Define(string def)
        {
            int eq = def.IndexOf('=');
            int paren = def.IndexOf('(');
            string head = def;
            string body = "1";
            if (paren >= 0 && (eq < 0 || paren < eq))
            {
                int close = def.IndexOf(')', paren);
                int eq2 = close < 0 ? -1 : def.IndexOf('=', close);
                head = eq2 < 0 ? def : def.Substring(0, eq2);
                body = eq2 < 0 ? "" : def.Substring(eq2 + 1);
            }
            else if (eq >= 0)
            {
                head = def.Substring(0, eq);
                body = def.Substring(eq + 1);
            }
            DefineDirective(head + " " + body, null, 0);
        }

        /// <summary>Runs the input; name is what errors and the dependency list call it.</summary>
        public void Run(string name, string text)
        {
            Files.Add(name);
            string dir = name == "STDIN" ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(name);
            ProcessFile(name, dir, text, 0);
        }

        void SetError(string msg, string file, int line)
        {
            if (Error == null)
            {
                Error = msg;
                ErrorFile = file;
                ErrorLine = line;
            }
        }

        void ProcessFile(string name, string dir, string text, int depth)
        {
            bool isTop = depth == 0;
            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            List<Group> groups = new List<Group>();
            bool inComment = false;

            for (int i = 0; i < lines.Length; i++)
            {
                int firstLine = i + 1;
                bool active = groups.Count == 0 || groups[groups.Count - 1].Active;
                bool startsInComment = inComment;
                string code = StripComments(lines[i], ref inComment).Trim();

                if (startsInComment || !code.StartsWith("#"))
                {
                    if (!active && isTop)
                        DeadLines.Add(firstLine);
                    if (active && code.Length > 0)
                    {
                        Record(EventKind.Code, name, firstLine, null, code);
                        RecordMacroRefs(code, name, firstLine);
                    }
                    continue;
                }

                // A directive goes on over lines that end in a backslash.
                while (code.EndsWith("\\") && i + 1 < lines.Length)
                {
                    i++;
                    code = code.Substring(0, code.Length - 1) + " " + StripComments(lines[i], ref inComment).Trim();
                }

                string rest = code.Substring(1).Trim();
                string word = ReadIdent(rest, 0);
                rest = rest.Substring(word.Length).Trim();

                bool isGroupEdge = word == "elif" || word == "else" || word == "endif";
                bool lineActive = active;
                if (isGroupEdge && groups.Count > 0)
                    lineActive = groups[groups.Count - 1].ParentActive;

                switch (word)
                {
                    case "if":
                    case "ifdef":
                    case "ifndef":
                        {
                            Group g = new Group { ParentActive = active };
                            if (active)
                            {
                                RecordMacroRefs(rest, name, firstLine);
                                if (word == "if")
                                    g.Active = Evaluate(rest, name, firstLine);
                                else
                                    g.Active = _macros.ContainsKey(ReadIdent(rest, 0)) == (word == "ifdef");
                            }
                            g.Taken = g.Active;
                            groups.Add(g);
                        }
                        break;
                    // A second #else, or an #elif after #else, is accepted here and simply leaves
                    // the group inactive. A standard C preprocessor reports either one as an
                    // error.
                    case "elif":
                    case "else":
                        if (groups.Count == 0)
                        {
                            SetError("#" + word + " without #if", name, firstLine);
                            break;
                        }
                        {
                            Group g = groups[groups.Count - 1];
                            if (!g.ParentActive || g.Taken)
                                g.Active = false;
                            else
                            {
                                RecordMacroRefs(rest, name, firstLine);
                                g.Active = word == "else" || Evaluate(rest, name, firstLine);
                            }
                            g.Taken |= g.Active;
                        }
                        break;
                    case "endif":
                        if (groups.Count == 0)
                            SetError("#endif without #if", name, firstLine);
                        else
                            groups.RemoveAt(groups.Count - 1);
                        break;
                    case "define":
                        if (active)
                            DefineDirective(rest, name, firstLine);
                        break;
                    case "undef":
                        if (active)
                        {
                            _macros.Remove(ReadIdent(rest, 0));
                            Record(EventKind.Undefine, name, firstLine, ReadIdent(rest, 0), null);
                        }
                        break;
                    case "include":
                        if (active)
                            Include(rest, name, firstLine, dir, depth);
                        break;
                    case "error":
                        if (active)
                            SetError("#error " + rest, name, firstLine);
                        break;
                }

                if (!lineActive && isTop)
                {
                    for (int n = firstLine; n <= i + 1; n++)
                        DeadLines.Add(n);
                }
            }

            if (groups.Count > 0)
                SetError("#if without #endif", name, lines.Length);
        }

        void Include(string rest, string from, int fromLine, string dir, int depth)
        {
            if (rest.Length > 0 && rest[0] != '"' && rest[0] != '<')
                rest = ToText(Expand(Tokenize(rest), new HashSet<string>())).Trim();
            if (rest.Length < 2)
                return;
            char close = rest[0] == '<' ? '>' : '"';
            int end = rest.IndexOf(close, 1);
            if (end < 0)
                return;
            string inc = rest.Substring(1, end - 1);
            if (Path.DirectorySeparatorChar == '/')
                inc = inc.Replace('\\', '/');

            List<string> searched = new List<string>();
            if (close == '"')
                searched.Add(dir);
            searched.AddRange(IncludeDirs);
            searched.Add(Directory.GetCurrentDirectory());
            foreach (string d in searched)
            {
                string path = Path.GetFullPath(Path.Combine(d, inc));
                if (!File.Exists(path))
                    continue;
                if (!Files.Contains(path))
                    Files.Add(path);
                if (depth < MaxIncludeDepth)
                {
                    string text = File.ReadAllText(path);
                    Record(EventKind.IncludeBegin, from, fromLine, path, null);
                    ProcessFile(path, Path.GetDirectoryName(path), text, depth + 1);
                    Record(EventKind.IncludeEnd, path, text.TrimEnd('\r', '\n').Split('\n').Length, from, null);
                }
                return;
            }
            // An include that is found nowhere is passed over: the stand-in has no system headers.
        }

        void DefineDirective(string rest, string file, int line)
        {
            string name = ReadIdent(rest, 0);
            if (name.Length == 0)
                return;
            Macro m = new Macro();
            int pos = name.Length;
            if (pos < rest.Length && rest[pos] == '(')
            {
                int close = rest.IndexOf(')', pos);
                if (close < 0)
                    return;
                m.Params = new List<string>();
                foreach (string p in rest.Substring(pos + 1, close - pos - 1).Split(','))
                    if (p.Trim().Length > 0)
                        m.Params.Add(p.Trim());
                pos = close + 1;
            }
            m.Body = rest.Substring(pos).Trim();
            m.DefFile = file;
            m.DefLine = line;
            _macros[name] = m;
            if (file != null)
                Record(EventKind.Define, file, line, name, m.Body);
        }

        void Record(EventKind kind, string file, int line, string name, string text)
        {
            if (Events != null)
                Events.Add(new Event { Kind = kind, File = file, Line = line, Name = name, Text = text });
        }

        /// <summary>A MacroRef for each use in text of a macro defined in a file.</summary>
        void RecordMacroRefs(string text, string file, int line)
        {
            if (Events == null)
                return;
            foreach (string t in Tokenize(text))
            {
                Macro m;
                if (IsIdent(t) && _macros.TryGetValue(t, out m) && m.DefFile != null)
                    Events.Add(new Event { Kind = EventKind.MacroRef, File = file, Line = line, Name = t, DefFile = m.DefFile, DefLine = m.DefLine });
            }
        }

        /// <summary>
        /// The line without its comments (each becomes a space); inComment carries a block comment
        /// over to the next line. Quoted text is kept as it is.
        /// </summary>
        static string StripComments(string line, ref bool inComment)
        {
            StringBuilder sb = new StringBuilder();
            char quote = '\0';
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                char next = i + 1 < line.Length ? line[i + 1] : '\0';
                if (inComment)
                {
                    if (c == '*' && next == '/')
                    {
                        inComment = false;
                        i++;
                        sb.Append(' ');
                    }
                    continue;
                }
                if (quote != '\0')
                {
                    sb.Append(c);
                    if (c == '\\' && next != '\0')
                        sb.Append(line[++i]);
                    else if (c == quote)
                        quote = '\0';
                    continue;
                }
                if (c == '/' && next == '/')
                    break;
                if (c == '/' && next == '*')
                {
                    inComment = true;
                    i++;
                    continue;
                }
                if (c == '"' || c == '\'')
                    quote = c;
                sb.Append(c);
            }
            return sb.ToString();
        }

        static string ReadIdent(string s, int pos)
        {
            int end = pos;
            while (end < s.Length && (char.IsLetterOrDigit(s[end]) || s[end] == '_'))
                end++;
            if (end > pos && char.IsDigit(s[pos]))
                return "";
            return s.Substring(pos, end - pos);
        }

        //__________________________________________________________________________________________
        // #if expressions

        public static List<string> Tokenize(string s)
        {
            List<string> toks = new List<string>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                int start = i;
                if (char.IsLetter(c) || c == '_')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_'))
                        i++;
                }
                else if (char.IsDigit(c))
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '.'))
                        i++;
                }
                else if (c == '\'' || c == '"')
                {
                    i++;
                    while (i < s.Length && s[i] != c)
                        i += s[i] == '\\' ? 2 : 1;
                    i = Math.Min(i + 1, s.Length);
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                    if (two == "<<" || two == ">>" || two == "<=" || two == ">=" || two == "==" ||
                        two == "!=" || two == "&&" || two == "||" || two == "##")
                        i += 2;
                    else
                        i++;
                }
                toks.Add(s.Substring(start, i - start));
            }
            return toks;
        }

        static string ToText(List<string> toks)
        {
            return string.Join(" ", toks.ToArray());
        }

        public static bool IsIdent(string t)
        {
            return t.Length > 0 && (char.IsLetter(t[0]) || t[0] == '_');
        }

        /// <summary>
        /// Replaces macros by their bodies, function-like ones with their arguments put in; a macro
        /// is not expanded again inside its own expansion. The operand of "defined" is left alone.
        /// </summary>
        List<string> Expand(List<string> toks, HashSet<string> hide)
        {
            List<string> result = new List<string>();
            for (int i = 0; i < toks.Count; i++)
            {
                string t = toks[i];
                Macro m;
                if (t == "defined")
                {
                    result.Add(t);
                    int n = i + 1 < toks.Count && toks[i + 1] == "(" ? 3 : 1;
                    for (int k = 0; k < n && i + 1 < toks.Count; k++)
                        result.Add(toks[++i]);
                    continue;
                }
                if (!IsIdent(t) || hide.Contains(t) || !_macros.TryGetValue(t, out m))
                {
                    result.Add(t);
                    continue;
                }

                HashSet<string> inner = new HashSet<string>(hide);
                inner.Add(t);
                List<string> body = Tokenize(m.Body);
                if (m.Params != null)
                {
                    if (i + 1 >= toks.Count || toks[i + 1] != "(")
                    {
                        result.Add(t);
                        continue;
                    }
                    List<List<string>> args = new List<List<string>>();
                    List<string> arg = new List<string>();
                    int level = 0;
                    i += 2;
                    for (; i < toks.Count; i++)
                    {
                        string a = toks[i];
                        if (level == 0 && (a == "," || a == ")"))
                        {
                            args.Add(Expand(arg, hide));
                            arg = new List<string>();
                            if (a == ")")
                                break;
                            continue;
                        }
                        if (a == "(")
                            level++;
                        else if (a == ")")
                            level--;
                        arg.Add(a);
                    }
                    // Parameters are replaced token for token and nothing more. The # and ##
                    // operators stay in the output as plain tokens, and __VA_ARGS__ is not filled
                    // in for a "..." parameter. A standard C preprocessor stringizes, pastes and
                    // fills in variadic arguments.
                    List<string> substituted = new List<string>();
                    foreach (string b in body)
                    {
                        int p = m.Params.IndexOf(b);
                        if (p >= 0 && p < args.Count)
                            substituted.AddRange(args[p]);
                        else
                            substituted.Add(b);
                    }
                    body = substituted;
                }
                result.AddRange(Expand(body, inner));
            }
            return result;
        }

        /// <summary>The value of a #if or #elif expression; a bad expression is an error and false.</summary>
        bool Evaluate(string expr, string file, int line)
        {
            List<string> toks = Expand(Tokenize(expr), new HashSet<string>());
            List<string> plain = new List<string>();
            for (int i = 0; i < toks.Count; i++)
            {
                if (toks[i] != "defined")
                {
                    plain.Add(toks[i]);
                    continue;
                }
                bool paren = i + 1 < toks.Count && toks[i + 1] == "(";
                string id = i + (paren ? 2 : 1) < toks.Count ? toks[i + (paren ? 2 : 1)] : "";
                plain.Add(_macros.ContainsKey(id) ? "1" : "0");
                i += paren ? 3 : 1;
            }
            ExprParser parser = new ExprParser(plain);
            long val;
            if (plain.Count == 0 || !parser.TryParse(out val))
            {
                SetError("invalid #if expression: " + expr, file, line);
                return false;
            }
            return val != 0;
        }

        /// <summary>
        /// Integer expression of #if: numbers, character constants, identifiers (0), unary ! ~ - +,
        /// the binary operators of C by their precedence, and ?:.
        /// </summary>
        class ExprParser
        {
            readonly List<string> _toks;
            int _pos;
            bool _bad;

            public ExprParser(List<string> toks)
            {
                _toks = toks;
            }

            public bool TryParse(out long val)
            {
                val = Ternary();
                return !_bad && _pos == _toks.Count;
            }

            string Peek
            {
                get { return _pos < _toks.Count ? _toks[_pos] : ""; }
            }

            long Ternary()
            {
                long c = Binary(1);
                if (Peek != "?")
                    return c;
                _pos++;
                long a = Ternary();
                if (Peek != ":")
                    _bad = true;
                _pos++;
                long b = Ternary();
                return c != 0 ? a : b;
            }

            static int Precedence(string op)
            {
                switch (op)
                {
                    case "||": return 1;
                    case "&&": return 2;
                    case "|": return 3;
                    case "^": return 4;
                    case "&": return 5;
                    case "==": case "!=": return 6;
                    case "<": case ">": case "<=": case ">=": return 7;
                    case "<<": case ">>": return 8;
                    case "+": case "-": return 9;
                    case "*": case "/": case "%": return 10;
                }
                return -1;
            }

            long Binary(int minPrec)
            {
                long left = Unary();
                while (true)
                {
                    string op = Peek;
                    int prec = Precedence(op);
                    if (prec < minPrec)
                        return left;
                    _pos++;
                    long right = Binary(prec + 1);
                    switch (op)
                    {
                        case "||": left = (left != 0 || right != 0) ? 1 : 0; break;
                        case "&&": left = (left != 0 && right != 0) ? 1 : 0; break;
                        case "|": left |= right; break;
                        case "^": left ^= right; break;
                        case "&": left &= right; break;
                        case "==": left = left == right ? 1 : 0; break;
                        case "!=": left = left != right ? 1 : 0; break;
                        case "<": left = left < right ? 1 : 0; break;
                        case ">": left = left > right ? 1 : 0; break;
                        case "<=": left = left <= right ? 1 : 0; break;
                        case ">=": left = left >= right ? 1 : 0; break;
                        case "<<": left <<= (int)right; break;
                        case ">>": left >>= (int)right; break;
                        case "+": left += right; break;
                        case "-": left -= right; break;
                        case "*": left *= right; break;
                        // Here division or remainder by zero yields 0 and evaluation goes on, so
                        // "#if 1/0" is simply false. GCC reports division by zero in #if as an
                        // error.
                        case "/": left = right == 0 ? 0 : left / right; break;
                        case "%": left = right == 0 ? 0 : left % right; break;
                    }
                }
            }

            long Unary()
            {
                string t = Peek;
                _pos++;
                switch (t)
                {
                    case "!": return Unary() == 0 ? 1 : 0;
                    case "~": return ~Unary();
                    case "-": return -Unary();
                    case "+": return Unary();
                    case "(":
                        long v = Ternary();
                        if (Peek != ")")
                            _bad = true;
                        _pos++;
                        return v;
                }
                if (IsIdent(t))
                    return 0;
                if (t.Length > 1 && t[0] == '\'')
                    return CharValue(t);
                long n;
                if (t.Length > 0 && char.IsDigit(t[0]) && TryNumber(t, out n))
                    return n;
                _bad = true;
                return 0;
            }

            static long CharValue(string t)
            {
                string s = t.Substring(1, Math.Max(0, t.Length - 2));
                if (s.Length >= 2 && s[0] == '\\')
                {
                    switch (s[1])
                    {
                        case 'n': return '\n';
                        case 't': return '\t';
                        case 'r': return '\r';
                        case '0': return 0;
                        // Only \n, \t, \r and a leading \0 are decoded. Any other escape gives the
                        // character after the backslash: '\x41' gives 120 rather than 65, '\101'
                        // gives 49 rather than 65, and '\012' gives 0 rather than 10, as a
                        // standard C preprocessor would.
                        default: return s[1];
                    }
                }
                return s.Length > 0 ? s[0] : 0;
            }

            static bool TryNumber(string t, out long n)
            {
                // The u and U suffixes are dropped and all arithmetic is signed 64-bit. A standard
                // C preprocessor evaluates in uintmax_t when an operand is unsigned, so "#if -1 <
                // 0u" is false there but true here.
                string s = t.TrimEnd('u', 'U', 'l', 'L');
                n = 0;
                try
                {
                    if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                        n = Convert.ToInt64(s.Substring(2), 16);
                    else if (s.StartsWith("0b", StringComparison.OrdinalIgnoreCase))
                        n = Convert.ToInt64(s.Substring(2), 2);
                    else if (s.Length > 1 && s[0] == '0')
                        n = Convert.ToInt64(s.Substring(1), 8);
                    else
                        n = long.Parse(s);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
