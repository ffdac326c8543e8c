using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace DevTool
{
    public class ScriptSyntax
    {
        // scripting syntax definition database
        public List<ScriptEnumeration> _enumerationList = new List<ScriptEnumeration>();
        List<ScriptCommand> _commandList = new List<ScriptCommand>();
        List<RegisterDescription> _registerList = new List<RegisterDescription>();

        private static readonly string NL = Environment.NewLine;

        // static functions
        public static string GetScriptTargetFromFileName(FileName fname)
        {
            switch (fname.Extension.ToLower(CultureInfo.InvariantCulture))
            {
                case "etpucommand": return "ETPU_SIM";
                case "cpu32command": return "SIM32";
                case "spd816command": return "MC33816";
                case "gtmcommand": return "GTM";
            }
            return "";
        }

        // parse XML to establish script command fields
        public PASSFAIL ParseSyntax(string syntaxStreamName, bool compareToSimModel,
                                    string macroHeaderFileName, string scriptHeaderFileName)
        {
            PASSFAIL retVal = PASSFAIL.PASS;

            // please don't throw exception
            StreamWriter mhw = null;
            if (macroHeaderFileName != null && macroHeaderFileName != "")
            {
                try
                {
                    mhw = new StreamWriter(macroHeaderFileName);
                }
                catch
                {
                    Gasket.Bug("Invalid macro header file name specified");
                    return PASSFAIL.FAIL;
                }
                mhw.WriteLine("// Helper macros for reading/writing register values");
                mhw.WriteLine("");
                FileName hn = new FileName(macroHeaderFileName);
                hn.StripToFile();
                string hedef = "__" + hn.Read().Replace('.', '_').ToUpper(CultureInfo.InvariantCulture) + "__";
                mhw.WriteLine("#ifndef " + hedef);
                mhw.WriteLine("#define " + hedef);
                mhw.WriteLine("");
            }

            string[] targetNames = {"ETPU_SIM", "MC33816", "SIM32", "GTM"};
            List<StreamWriter> shw = new List<StreamWriter>();
            if (scriptHeaderFileName != null && scriptHeaderFileName != "")
            {
                for (int i = 0; i < 4; i++)
                {
                    FileName fn = new FileName(scriptHeaderFileName);
                    fn.AddToName(fn, "_" + targetNames[i]);
                    // please don't throw exception
                    try
                    {
                        shw.Add(new StreamWriter(fn.Read()));
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug("Invalid script header file name specified, " + ex.Message);
                        return PASSFAIL.FAIL;
                    }

                    shw[i].WriteLine("// !!!   THIS IS AN AUTO-GENERATED FILE   !!!");
                    shw[i].WriteLine("// !!!   DO NOT EDIT                      !!!");
                    shw[i].WriteLine("");
                    shw[i].WriteLine("// Script enum and function C declarations");
                    shw[i].WriteLine("");
                    shw[i].WriteLine("// basic types");
                    shw[i].WriteLine("typedef int S32;");
                    shw[i].WriteLine("typedef unsigned int U32;");
                    shw[i].WriteLine("typedef unsigned int F64; // because the targets do not support floating point");
                    shw[i].WriteLine("typedef unsigned int U1_NUMBER;");
                    shw[i].WriteLine("typedef unsigned int U2_NUMBER;");
                    shw[i].WriteLine("typedef unsigned int U3_NUMBER;");
                    shw[i].WriteLine("typedef unsigned int U4_NUMBER;");
                    shw[i].WriteLine("typedef unsigned int U5A_NUMBER;");
                    shw[i].WriteLine("typedef unsigned int U5B_NUMBER;");
                    shw[i].WriteLine("typedef unsigned int U6_NUMBER;");
                    shw[i].WriteLine("typedef unsigned int U7_NUMBER;");
                    shw[i].WriteLine("typedef unsigned int U8_NUMBER;");
                    shw[i].WriteLine("typedef unsigned int U9_NUMBER;");
                    shw[i].WriteLine("typedef unsigned int U16_NUMBER;");
                    shw[i].WriteLine("typedef unsigned int U24_NUMBER;");
                    shw[i].WriteLine("typedef unsigned long int U32_NUMBER;");
                    shw[i].WriteLine("typedef char * STRING;");
                    shw[i].WriteLine("typedef unsigned int F64_NUMBER; // because the targets do not support floating point");
                    shw[i].WriteLine("");
                    shw[i].WriteLine("// dummy target variables to support script <target>.<script command> syntax");
                    shw[i].WriteLine("U32 eTPU_A;");
                    shw[i].WriteLine("U32 eTPU_B;");
                    shw[i].WriteLine("U32 Host;");
                    shw[i].WriteLine("U32 Ch1_Core0;");
                    shw[i].WriteLine("U32 Ch1_Core1;");
                    shw[i].WriteLine("U32 Ch2_Core0;");
                    shw[i].WriteLine("U32 Ch2_Core1;");
                    shw[i].WriteLine("U32 GTM_Cluster0;");
                    shw[i].WriteLine("U32 GTM_Cluster1;");
                    shw[i].WriteLine("U32 GTM_Cluster2;");
                    shw[i].WriteLine("U32 GTM_Cluster3;");
                    shw[i].WriteLine("U32 GTM_Cluster4;");
                    shw[i].WriteLine("U32 GTM_Cluster5;");
                    shw[i].WriteLine("U32 GTM_Cluster6;");
                    shw[i].WriteLine("U32 GTM_Cluster7;");
                    shw[i].WriteLine("U32 GTM_Cluster8;");
                    shw[i].WriteLine("U32 GTM_Cluster9;");
                    shw[i].WriteLine("");
                    shw[i].WriteLine("// enum types");
                }
            }

            // open file as xml
            XmlReader reader = null;

            try
            {
                Assembly a = Assembly.GetExecutingAssembly();
                Stream r = a.GetManifestResourceStream(syntaxStreamName);
                reader = new XmlTextReader(r);
                reader.Read();

                string attVal;
                attVal = reader.GetAttribute("creator");
                attVal = reader.GetAttribute("version");
                reader.Read();

                // validate document type (should be <ScriptCommandDef> the first time)
                try
                {
                    // try to use the element to see if it is not corrupted
                    reader.IsStartElement();
                }
                catch (Exception ex)
                {
                    Gasket.Bug("Syntax corruption, " + ex.Message);
                    return PASSFAIL.FAIL;
                }

                string elName = reader.Name;
                if (elName != "ScriptCommandDef" && elName != "RegisterApiDef")
                {
                    Gasket.Bug("Syntax corruption");
                    return PASSFAIL.FAIL;
                }

                bool firstCommand = true;
                reader.MoveToContent();
                reader.Read();

                while (!reader.EOF)
                {
                    try
                    {
                        if (!reader.IsStartElement())
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug("Syntax corruption, " + ex.Message);
                        retVal = PASSFAIL.FAIL;
                        break;
                    }

                    elName = reader.Name;
                    switch (elName)
                    {
                        case "Enumeration":
                            {
                                string eName;
                                string sTgtList;

                                // pick up the attributes
                                eName = reader.GetAttribute("name");
                                sTgtList = reader.GetAttribute("scriptTargets");

                                // construct a new enumeration
                                ScriptEnumeration en = new ScriptEnumeration(eName, sTgtList);
                                _enumerationList.Add(en);

                                // fill literal list
                                ReadOneEnumerationFromXml(reader, en);
                                WriteOneMacroHeaderEnumeration(mhw, en);
                                if (shw.Count > 0)
                                {
                                    for (int j = 0; j < 4; j++)
                                    {
                                        if (sTgtList.Contains(targetNames[j]))
                                        {
                                            WriteOneScriptHeaderEnumeration(shw[j], en);
                                        }
                                    }
                                }
                                break;
                            }
                        case "Command":
                            {
                                string cName;
                                string sTgtList;
                                string sFlags;
                                string topicStr;
                                int flags;

                                // pick up the attributes
                                cName = reader.GetAttribute("name");
                                sTgtList = reader.GetAttribute("scriptTargets");
                                sFlags = reader.GetAttribute("flags");
                                topicStr = reader.GetAttribute("topic");
                                int.TryParse(sFlags, out flags);

                                // construct a new command
                                ScriptCommand cmd = new ScriptCommand(cName, sTgtList, topicStr, flags);
                                _commandList.Add(cmd);

                                // fill param list
                                ReadOneCommandFromXml(reader, cmd);
                                if (firstCommand)
                                {
                                    firstCommand = false;
                                    if (shw.Count > 0)
                                    {
                                        for (int j = 0; j < 4; j++)
                                        {
                                            shw[j].WriteLine("");
                                            shw[j].WriteLine("// script function declarations");
                                        }
                                    }
                                }
                                if (shw.Count > 0)
                                {
                                    for (int j = 0; j < 4; j++)
                                    {
                                        if (sTgtList.Contains(targetNames[j]))
                                        {
                                            WriteOneScriptHeaderCommand(shw[j], cmd);
                                        }
                                    }
                                }
                                break;
                            }
                        case "Register":
                            {
                                string rName;
                                string sTgtList;
                                string sFlags;
                                string topicStr;
                                int flags;
                                string sAddr;

                                string sSyn;
                                string sExa;
                                List<ScriptCommandParameter> pLis;

                                // pick up the attributes
                                rName = reader.GetAttribute("name");
                                sTgtList = reader.GetAttribute("scriptTargets");
                                sFlags = reader.GetAttribute("flags");
                                topicStr = reader.GetAttribute("topic");
                                sAddr = reader.GetAttribute("address");
                                int.TryParse(sFlags, out flags);

                                // read the register fields
                                ReadOneRegisterFromXml(reader, sTgtList, out sSyn, out sExa, out pLis);

                                // check for overlap in fields, bad register definition is in XML file
                                uint overlap = 0;
                                foreach (ScriptCommandParameter p in pLis)
                                {
                                    if (p._offset + p._size > 16)
                                    {
                                        Gasket.Bug("Register '" + rName + "' description incorrect : a field extends past 16 bits");
                                    }
                                    uint mask = (uint)((1 << p._size) - 1) << p._offset;
                                    if ((mask & overlap) > 0)
                                    {
                                        Gasket.Bug("Register '" + rName + "' description incorrect : fields overlap");
                                    }
                                    overlap = overlap | mask;
                                }

                                string[] addrs = sAddr.Split(',');
                                foreach (string sA in addrs)
                                {
                                    string s = sA.Split('x')[1];
                                    uint addr;
                                    if (uint.TryParse(s, NumberStyles.HexNumber, null, out addr))
                                    {
                                        RegisterDescription reg = new RegisterDescription(("x" + s + "_" + rName), addr, pLis);
                                        _registerList.Add(reg);
                                    }
                                    else
                                    {
                                        Gasket.Bug("Register '" + rName + "' description incorrect : bad address");
                                    }

                                    foreach (ScriptCommandParameter p in pLis)
                                    {
                                        if (p._out)
                                        {
                                            // there should only be one "read" parameter (ie. the field or first field in struct/union)
                                            ScriptCommand rd = new ScriptCommand(("x" + s + "_" + rName + "_RD"), sTgtList, topicStr, flags);
                                            rd._syntax = sSyn;
                                            rd._example = sExa;
                                            // the first parameter is fake ... just carries the huge value
                                            rd.AddParameter("U16_NUMBER", "raw value from register", 0, SimGlobals.WORD_SIZE, this);
                                            rd._parameterList[0]._name = "RegVal_u16";
                                            foreach (ScriptCommandParameter p1 in pLis)
                                            {
                                                if (p1._out)
                                                {
                                                    rd._parameterList.Add(p1);
                                                }
                                            }
                                            _commandList.Add(rd);
                                            WriteOneMacroHeaderRegRead(mhw, rd);
                                            break;
                                        }
                                    }
                                    foreach (ScriptCommandParameter p in pLis)
                                    {
                                        if (p._in)
                                        {
                                            // there could be multiple "write" parameters (ie. multiple fields)
                                            ScriptCommand wr = new ScriptCommand(("x" + s + "_" + rName + "_WR"), sTgtList, topicStr, (flags | ScriptCommand.SIDE_EFFECTS));
                                            wr._syntax = sSyn;
                                            wr._example = sExa;
                                            foreach (ScriptCommandParameter p1 in pLis)
                                            {
                                                if (p1._in)
                                                {
                                                    wr._parameterList.Add(p1);
                                                }
                                            }
                                            _commandList.Add(wr);
                                            WriteOneMacroHeaderRegWrite(mhw, wr);
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                        case null:
                            break;
                        default:
                            Gasket.Bug("Unrecognized Tag");
                            retVal = PASSFAIL.FAIL;
                            break;
                    }

                    // invalidate this element and return to the parent
                    reader.Skip();
                } // for each top level token (either Enumeration, Command or Register)
            }
            catch (Exception ex)
            {
                Gasket.Bug(ex, 3074875385u);
            }
            if (reader != null)
            {
                reader.Close();
            }
            if (mhw != null)
            {
                mhw.WriteLine("");
                FileName hn = new FileName(macroHeaderFileName);
                hn.StripToFile();
                string hedef = "__" + hn.Read().Replace('.', '_').ToUpper(CultureInfo.InvariantCulture) + "__";
                mhw.WriteLine("#endif // " + hedef);
                mhw.Close();
            }
            if (shw.Count > 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    shw[i].Close();
                }
            }

            // check the parsed commands to see if they match those in the simulation model
            if (compareToSimModel)
            {
                int i = 0;
                foreach (ScriptCommand cmd in _commandList)
                {
                    string msg = "Script syntax XML file does not match with simulation model!"
                        + NL + "BELREZA: Rebuild in 'DEBUG' mode and then run (2X through this cycle) ... this will fix the problem!";
                    if (Gasket.IsScriptCommandValid(i, cmd._name, cmd._targetList, cmd._parameterList.Count) == PASSFAIL.FAIL)
                    {
                        Gasket.Bug(msg + NL + "MISSING COMMAND");
                        return PASSFAIL.FAIL;
                    }
                    for (int j = 0; j < cmd._parameterList.Count; j++)
                    {
                        if (Gasket.IsScriptCommandParamValid(i, j, cmd._parameterList[j]._type) == PASSFAIL.FAIL)
                        {
                            Gasket.Bug(msg + NL + "MISSING PARAMETER(S)");
                            return PASSFAIL.FAIL;
                        }
                    }
                    i++;
                }
            }
            return retVal;
        }

        // file parsing function
        void ReadOneEnumerationFromXml(XmlReader reader, ScriptEnumeration se)
        {
            reader.MoveToContent();
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.Read();
            while (!reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    if (reader.Name == "Literal")
                    {
                        string lName;
                        string lSyn;
                        string lVal;

                        lName = reader.GetAttribute("name");
                        lVal = reader.GetAttribute("val");
                        lSyn = reader.GetAttribute("syntax"); // can be null
                        if (lSyn != null)
                        {
                            lSyn = lSyn.Trim();
                        }
                        lVal = lVal.ToLower(CultureInfo.InvariantCulture);

                        int num;
                        if (lVal.Contains("0x"))
                        {
                            lVal = lVal.Replace("0x", "");
                            int.TryParse(lVal, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out num);
                        }
                        else
                        {
                            int.TryParse(lVal, out num);
                        }
                        se.AddLiteral(lName, num, lSyn);
                    }
                    else
                    {
                        Gasket.Bug("Unrecognized Enumeration Property");
                    }
                    // invalidate this element and return to the parent
                    reader.Skip();
                }
                else
                {
                    reader.Read();
                    return;
                }
            }
        }

        // file writing function
        void WriteOneMacroHeaderEnumeration(StreamWriter mhw, ScriptEnumeration se)
        {
            if (mhw == null)
            {
                return;
            }
            if (se._syntax != null && se._syntax != "")
            {
                mhw.WriteLine("// " + se._syntax);
            }
            mhw.WriteLine("enum " + se._name);
            mhw.WriteLine("{");
            foreach (ScriptEnumerationLiteral sl in se._literalList)
            {
                mhw.WriteLine("    " + sl._name + " = " + sl._value.ToString() + ",");
            }
            mhw.WriteLine("};");
        }

        // file writing function
        void WriteOneScriptHeaderEnumeration(StreamWriter shw, ScriptEnumeration se)
        {
            if (shw == null)
            {
                return;
            }
            if (se._syntax != null && se._syntax != "")
            {
                shw.WriteLine("// " + se._syntax);
            }
            shw.WriteLine("typedef enum");
            shw.WriteLine("{");
            foreach (ScriptEnumerationLiteral sl in se._literalList)
            {
                shw.WriteLine("    " + sl._name + " = " + sl._value.ToString() + ",");
            }
            shw.WriteLine("} " + se._name + ";");
        }

        // file parsing function
        void ReadOneCommandFromXml(XmlReader reader, ScriptCommand sc)
        {
            reader.MoveToContent();
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.Read();
            while (!reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    string elName = reader.Name;
                    switch (elName)
                    {
                        case "Syntax":
                            {
                                string s = reader.ReadElementContentAsString();
                                if (s != null)
                                {
                                    s = s.Trim();
                                }
                                sc.AddSyntax(s);
                            }
                            break;
                        case "Example":
                            {
                                string s = reader.ReadElementContentAsString();
                                char[] separator = { '\r', '\n', ' ', '\t' };
                                if (s != null)
                                {
                                    s = s.TrimEnd(separator);
                                }
                                sc.AddExample(s);
                            }
                            break;
                        case "Parameter":
                            {
                                string pType;
                                string pSyn;
                                string pOffset;
                                string pSize;

                                pType = reader.GetAttribute("type");
                                pOffset = reader.GetAttribute("offset");
                                pSize = reader.GetAttribute("size");
                                pSyn = reader.GetAttribute("syntax"); // can be null
                                if (pSyn != null)
                                {
                                    pSyn = pSyn.Trim();
                                }
                                int offset;
                                int.TryParse(pOffset, out offset);
                                int size;
                                int.TryParse(pSize, out size);
                                sc.AddParameter(pType, pSyn, offset, size, this);
                            }
                            break;
                        default:
                            Gasket.Bug("Unrecognized Script Command Property");
                            break;
                    }
                    // invalidate this element and return to the parent
                    reader.Skip();
                }
                else
                {
                    reader.Read();
                    return;
                }
            }
        }

        // file writing function
        void WriteOneScriptHeaderCommand(StreamWriter shw, ScriptCommand sc)
        {
            if (shw == null)
            {
                return;
            }
            if (sc._name == null || sc._name == "")
            {
                return;
            }
            if ((sc._flags & ScriptCommand.DEVICE_SYNTAX) != 0)
            {
                return;
            }

            if ((sc._flags & ScriptCommand.HAS_RETURN_VALUE) != 0)
            {
                shw.Write("U32 ");
            }
            else
            {
                shw.Write("void ");
            }
            shw.Write(sc._name + "(");
            int i = 0;
            if ((sc._flags & ScriptCommand.HAS_RETURN_VALUE) != 0)
            {
                i++;
            }
            while (i < sc._parameterList.Count)
            {
                shw.Write(sc._parameterList[i]._type);
                i++;
                if (i < sc._parameterList.Count)
                {
                    shw.Write(", ");
                }
            }
            shw.WriteLine(");");
        }
        
        void ReadOneRegisterFromXml(XmlReader reader, string targetStr, out string syntaxStr, out string exampleStr, out List<ScriptCommandParameter> pList)
        {
            syntaxStr = null;
            exampleStr = null;
            pList = new List<ScriptCommandParameter>();
            reader.MoveToContent();
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.Read();
            while (!reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    string elName = reader.Name;
                    switch (elName)
                    {
                        case "Syntax":
                            {
                                syntaxStr = reader.ReadElementContentAsString();
                                if (syntaxStr != null)
                                {
                                    syntaxStr = syntaxStr.Trim();
                                }
                            }
                            break;
                        case "Example":
                            {
                                exampleStr = reader.ReadElementContentAsString();
                                char[] separator = { '\r', '\n', ' ', '\t' };
                                if (exampleStr != null)
                                {
                                    exampleStr = exampleStr.TrimEnd(separator);
                                }
                            }
                            break;
                        case "Parameter":
                            {
                                ScriptCommand sc = new ScriptCommand("x", targetStr, "z", 0);

                                string pType;
                                string pName;
                                string pAcc;
                                string pOffset;
                                string pSize;
                                string pSyn;

                                pType = reader.GetAttribute("type");
                                pName = reader.GetAttribute("name");
                                pAcc = reader.GetAttribute("access");
                                pOffset = reader.GetAttribute("offset");
                                pSize = reader.GetAttribute("size");
                                pSyn = reader.GetAttribute("syntax"); // can be null
                                if (pSyn != null)
                                {
                                    pSyn = pSyn.Trim();
                                }

                                int offset;
                                int.TryParse(pOffset, out offset);
                                int size;
                                int.TryParse(pSize, out size);
                                sc.AddParameter(pType, pSyn, offset, size, this);
                                ScriptCommandParameter p = sc._parameterList[0];
                                p._name = pName;
                                if (pAcc != null)
                                {
                                    if (pAcc.Contains("R"))
                                    {
                                        p._out = true;
                                    }
                                    if (pAcc.Contains("W"))
                                    {
                                        p._in = true;
                                    }
                                }
                                pList.Add(p);
                            }
                            break;
                        default:
                            Gasket.Bug("Unrecognized Script Command Property");
                            break;
                    }
                    // invalidate this element and return to the parent
                    reader.Skip();
                }
                else
                {
                    reader.Read();
                    return;
                }
            }
        }
        
        // file writing function
        void WriteOneMacroHeaderRegRead(System.IO.StreamWriter mhw, ScriptCommand sc)
        {
            if (mhw == null)
            {
                return;
            }

            string[] separator = { Environment.NewLine };
            string[] strArr = sc._syntax.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            string syn = (strArr.Length == 0) ? "" : " : " + strArr[0];

            mhw.WriteLine("");
            mhw.WriteLine("// " + sc._name + syn);
            mhw.Write("#define " + sc._name + "(");
            bool first = false;
            foreach (ScriptCommandParameter p in sc._parameterList)
            {
                if (first)
                {
                    mhw.Write(", ");
                }
                mhw.Write(p._name);
                first = true;
            }
            mhw.Write(") \\");
            bool skip1 = true;
            string nameStr = "";
            first = false;
            foreach (ScriptCommandParameter p in sc._parameterList)
            {
                if (skip1)
                {
                    skip1 = false; // no line here for full field
                    nameStr = p._name;
                    continue;
                }
                if (first)
                {
                    mhw.Write(" \\");
                }
                mhw.WriteLine();
                mhw.Write("    ");
                if (!first)
                {
                    mhw.Write("{ ");
                }
                else
                {
                    mhw.Write("  ");
                }
                mhw.Write(p._name + " = ((" + nameStr + " >> " + p._offset.ToString() + ") & 0x" + ((1 << p._size) - 1).ToString("X") + ");");
                first = true;
            }
            mhw.WriteLine(" }");
        }

        // file writing function
        void WriteOneMacroHeaderRegWrite(System.IO.StreamWriter mhw, ScriptCommand sc)
        {
            if (mhw == null)
            {
                return;
            }

            string[] separator = { Environment.NewLine };
            string[] strArr = sc._syntax.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            string syn = (strArr.Length == 0) ? "" : " : " + strArr[0];

            mhw.WriteLine("");
            mhw.WriteLine("// " + sc._name + syn);
            mhw.Write("#define " + sc._name + "(");
            bool first = false;
            foreach (ScriptCommandParameter p in sc._parameterList)
            {
                if (first)
                {
                    mhw.Write(", ");
                }
                mhw.Write(p._name);
                first = true;
            }
            mhw.Write(") \\");
            first = false;
            foreach (ScriptCommandParameter p in sc._parameterList)
            {
                if (first)
                {
                    mhw.Write(" \\");
                }
                mhw.WriteLine();
                mhw.Write("    ");
                if (!first)
                {
                    mhw.Write("(");
                }
                else
                {
                    mhw.Write(" |");
                }
                mhw.Write("(" + p._name + " << " + p._offset.ToString() + ")");
                first = true;
            }
            mhw.WriteLine(")");
        }

        #region services for HexView
        public bool IsCmd(string scriptTargetName, string cmdName)
        {
            ScriptCommand cmd = _commandList.Find(chk => (AshUtil.StrEqualsCaseSensitive(cmdName, chk._name) && chk._targetList.Contains(scriptTargetName) && ((chk._flags & ScriptCommand.DEVICE_SYNTAX) == 0)));
            return (cmd != null);
        }

        public int GetCmdParamCntReadAdjusted(string scriptTargetName, string cmdName)
        {
            ScriptCommand cmd = _commandList.Find(chk => (AshUtil.StrEqualsCaseSensitive(cmdName, chk._name) && chk._targetList.Contains(scriptTargetName) && ((chk._flags & ScriptCommand.DEVICE_SYNTAX) == 0)));
            if (cmd != null)
            {
                int i = cmd._parameterList.Count;
                if ((cmd._flags & ScriptCommand.HAS_RETURN_VALUE) != 0)
                {
                    i--;
                }
                return (i);
            }
            return (-1);
        }

        public string[] GetCmdList()
        {
            int nCmds = 0;
            foreach (ScriptCommand sc in _commandList)
            {
                if ((sc._flags & ScriptCommand.DEVICE_SYNTAX) == 0)
                {
                    nCmds++;
                }
            }

            string[] cmds = new string[nCmds];
            nCmds = 0;
            foreach (ScriptCommand sc in _commandList)
            {
                if ((sc._flags & ScriptCommand.DEVICE_SYNTAX) == 0)
                {
                    cmds[nCmds++] = sc._name;
                }
            }
            return (cmds);
        }

        public PASSFAIL GetCmdParam(string scriptTargetName, string name, int paramIndex, out ScriptCommandParameter scriptParam)
        {
            scriptParam = null;
            ScriptCommand cmd = _commandList.Find(chk => (AshUtil.StrEqualsCaseSensitive(name, chk._name) && chk._targetList.Contains(scriptTargetName)));
            if (cmd != null)
            {
                if ((cmd._flags & ScriptCommand.HAS_RETURN_VALUE) != 0)
                {
                    paramIndex++;
                }
                if ((paramIndex >= 0) && (paramIndex < cmd._parameterList.Count))
                {
                    scriptParam = cmd._parameterList[paramIndex];
                    return (PASSFAIL.PASS);
                }
            }
            return (PASSFAIL.FAIL);
        }

        public PASSFAIL GetCmdParamType(string scriptTargetName, string name, int paramIndex, out GasketSymbolType type)
        {
            type = GasketSymbolType.GST_unknown;
            ScriptCommand cmd = _commandList.Find(chk => (AshUtil.StrEqualsCaseSensitive(name, chk._name) && chk._targetList.Contains(scriptTargetName)));
            if (cmd != null)
            {
                if ((cmd._flags & ScriptCommand.HAS_RETURN_VALUE) != 0)
                {
                    paramIndex++;
                }
                if ((paramIndex >= 0) && (paramIndex < cmd._parameterList.Count))
                {
                    Regex expr = new Regex("U[1-9]\\w*_NUMBER", RegexOptions.CultureInvariant);
                    if (expr.IsMatch(cmd._parameterList[paramIndex]._type))
                    {
                        type = GasketSymbolType.GST_U32;
                    }
                    else if (cmd._parameterList[paramIndex]._type == "F64_NUMBER")
                    {
                        type = GasketSymbolType.GST_F64;
                    }
                    else if (cmd._parameterList[paramIndex]._type == "STRING")
                    {
                        type = GasketSymbolType.GST_Pointer;
                    }
                    else if (cmd._parameterList[paramIndex]._enumLinkList.Count > 0)
                    {
                        type = GasketSymbolType.GST_Enum;
                    }
                    return (PASSFAIL.PASS);
                }
            }
            return (PASSFAIL.FAIL);
        }

        string CleanParameter(string paramStr)
        {
            while (true)
            {
                string[] s1 = paramStr.Split('(');
                string[] s2 = paramStr.Split(')');
                if (s2.Length <= s1.Length)
                {
                    break;
                }
                string s3 = paramStr.TrimEnd(')');
                if (s3 == paramStr)
                {
                    break;
                }
                paramStr = s3.Trim();
            }
            return (paramStr);
        }
        
        public string GetToolTip(string scriptTargetName, string name, string paramStr, int paramIndex, List<string> paramStrList)
        {
            ScriptCommand cmd = _commandList.Find(chk => (AshUtil.StrEqualsCaseSensitive(name, chk._name) && chk._targetList.Contains(scriptTargetName)));
            string retStr = "";
            if (cmd != null)
            {
                int origPI = paramIndex;
                if ((cmd._flags & ScriptCommand.HAS_RETURN_VALUE) != 0)
                {
                    paramStrList.Insert(0, ""); // I don't know why the first parameter is showing up
                    paramIndex++;
                }
                // check for excessive end parentheses ... and remove them
                if (paramIndex == cmd._parameterList.Count - 1)
                {
                    paramStr = CleanParameter(paramStr);
                }
                if (paramStrList != null)
                {
                    for (int j = 0; j < (paramStrList.Count); j++)
                    {
                        paramStrList[j] = CleanParameter(paramStrList[j]);
                    }
                }

                if (origPI < 0 || origPI >= cmd._parameterList.Count) // if bad param index, this becomes tooltip for the function name itself
                {
                    retStr = "SCRIPT COMMAND: " + name;
                    if ((cmd._flags & ScriptCommand.SIDE_EFFECTS) != 0) // word write (register, pin, etc.)
                    {
                        bool valid = true;
                        int val = 0;
                        for (int i = 0; i < paramStrList.Count; i++)
                        {
                            if (i >= cmd._parameterList.Count)
                            {
                                valid = false;
                                break;
                            }
                            ScriptCommandParameter scp = cmd._parameterList[i];
                            bool found = false;
                            int tempVal = 0;
                            if (paramStrList[i].Contains("x") || paramStrList[i].Contains("X"))
                            {
                                if (int.TryParse(paramStrList[i].Split(new char[] { 'x', 'X' })[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out tempVal))
                                {
                                    found = true;
                                }
                            }
                            else
                            {     
                                if (int.TryParse(paramStrList[i], out tempVal))
                                {
                                    found = true;
                                }
                            }
                            if (!found)
                            {
                                ScriptEnumeration se = scp.GetEnumForTarget(scriptTargetName);
                                if ((se != null) && (se.FindLiteralValue(paramStrList[i], ref tempVal) == PASSFAIL.PASS))
                                {
                                    found = true;
                                }
                                else
                                {
                                    valid = false;
                                }
                            }
                            val |= (tempVal << scp._offset);
                        }

                        if (valid)
                        {
                            retStr += " (write value = 0x" + val.ToString("X4") + ")";
                        }
                    }
                    if (cmd._syntax != null && cmd._syntax != "")
                    {
                        retStr = retStr + Environment.NewLine;
                        retStr += cmd._syntax;
                        if (cmd._example != null && cmd._example != "")
                        {
                            retStr = retStr + Environment.NewLine;
                            retStr += cmd._example;
                        }
                        retStr = AshUtil.WordWrap(retStr, 80);
                    }
                }
                else if (paramIndex >= 0 && paramIndex < cmd._parameterList.Count)
                {
                    ScriptCommandParameter scp = cmd._parameterList[paramIndex];
                    retStr = "";
                    if (scp._name != null && scp._name.Length > 0)
                    {
                        retStr = retStr + "SCRIPT COMMAND PARAMETER/FIELD: " + scp._name;
                        if (scp._offset > 0)
                        {
                            retStr = retStr + " (offset " + scp._offset.ToString() + " bits)";
                        }
                        retStr += Environment.NewLine;
                    }
                    int value = 0;
                    ScriptEnumeration se = scp.GetEnumForTarget(scriptTargetName);
                    if (se != null && se.FindLiteralValue(paramStr, ref value) == PASSFAIL.PASS)
                    {
                        retStr = retStr + "SCRIPT COMMAND ARGUMENT: " + paramStr
                            + " (val = 0x" + value.ToString("x") + ", type = enum " + scp._type + ")";
                    }
                    else
                    {
                        retStr = retStr + "SCRIPT COMMAND ARGUMENT: " + paramStr
                            + " (type = '" + scp._type + "')";
                    }
                    if (scp._syntax != null && scp._syntax != "")
                    {
                        retStr = retStr + Environment.NewLine + scp._syntax;
                    }
                    retStr = AshUtil.WordWrap(retStr, 80);
                }
            }
            return (retStr);
        }

        public string GetCommandHelpTopic(string scriptTargetName, string name)
        {
            string helpTopic = "";
            if (AshUtil.IsValidStr(name))
            {
                foreach (ScriptCommand script in _commandList)
                {
                    if (script._name == name)
                    {
                        if (!(script._targetList.Contains(scriptTargetName)))
                        {
                            break;
                        }
                        helpTopic = script._helpTopic;
                        break;
                    }
                }
            }
            return (helpTopic);
        }

        // pre-screen candidate options based on partial matched typed in ... further screening occurs later
        public PASSFAIL GetAutoCompleteList(string scriptTargetName, string cmdName, int paramIndex, out List<string> optionList)
        {
            optionList = new List<string>();
            if (paramIndex < 0)
            {
                foreach (ScriptCommand cmd in _commandList)
                {
                    if (cmd._targetList.Contains(scriptTargetName) && ((cmd._flags & ScriptCommand.DEVICE_SYNTAX) == 0))
                    {
                        optionList.Add(cmd._name);
                    }
                }
                return (PASSFAIL.PASS);
            }
            else
            {
                // command match must be exact to get a list of params
                ScriptCommand cmd = _commandList.Find(chk => (AshUtil.StrEqualsCaseSensitive(cmdName, chk._name) && chk._targetList.Contains(scriptTargetName) && ((chk._flags & ScriptCommand.DEVICE_SYNTAX) == 0)));
                if (cmd != null)
                {
                    if ((cmd._flags & ScriptCommand.HAS_RETURN_VALUE) != 0)
                    {
                        paramIndex++;
                    }
                    if (paramIndex < cmd._parameterList.Count)
                    {
                        ScriptCommandParameter scp = cmd._parameterList[paramIndex];
                        ScriptEnumeration se = scp.GetEnumForTarget(scriptTargetName);
                        if (se != null)
                        {
                            foreach (ScriptEnumerationLiteral lit in se._literalList)
                            {
                                optionList.Add(lit._name);
                            }
                        }
                        else
                        {
                            optionList.Add("<" + scp._type + ">");
                        }
                        return (PASSFAIL.PASS);
                    }
                }
                return (PASSFAIL.FAIL);
            }
        }

        public PASSFAIL GetAutoCompleteParamCount(string scriptTargetName, string cmdName, out int paramCnt)
        {
            paramCnt = -1;
            // command match must be exact to get a parameter count
            ScriptCommand cmd = _commandList.Find(chk => (AshUtil.StrEqualsCaseSensitive(cmdName, chk._name) && chk._targetList.Contains(scriptTargetName) && ((chk._flags & ScriptCommand.DEVICE_SYNTAX) == 0)));
            if (cmd != null)
            {
                paramCnt = cmd._parameterList.Count;
                if ((cmd._flags & ScriptCommand.HAS_RETURN_VALUE) != 0)
                {
                    paramCnt = paramCnt - 1;
                }
                return (PASSFAIL.PASS);
            }
            return (PASSFAIL.FAIL);
        }

        public string GetAutoCompleteDescription(string scriptTargetName, string cmdName, string paramStr, int paramIndex)
        {
            ScriptCommand cmd = _commandList.Find(chk => (AshUtil.StrEqualsCaseSensitive(cmdName, chk._name) && chk._targetList.Contains(scriptTargetName)));
            string retStr = "";
            if (cmd != null)
            {
                if ((cmd._flags & ScriptCommand.HAS_RETURN_VALUE) != 0)
                {
                    paramIndex++;
                }
                if (paramIndex < 0)
                {
                    retStr = "COMMAND: " + cmdName;
                    if (cmd._syntax != null && cmd._syntax != "")
                    {
                        retStr = retStr + Environment.NewLine;
                        retStr += cmd._syntax;
                        if (cmd._example != null && cmd._example != "")
                        {
                            retStr = retStr + Environment.NewLine + "EXAMPLE:" + Environment.NewLine;
                            retStr += cmd._example;
                        }
                    }
                }
                else
                {
                    ScriptCommandParameter scp = cmd._parameterList[paramIndex];
                    ScriptEnumeration se = scp.GetEnumForTarget(scriptTargetName);
                    if (paramIndex == cmd._parameterList.Count - 1)
                    {
                        retStr = "LAST ARGUMENT: ";
                    }
                    else
                    {
                        retStr = "ARGUMENT: ";
                    }
                    if (scp._name != null && scp._name.Length > 0)
                    {
                        retStr = retStr + scp._name + ", ";
                    }
                    retStr = retStr + "type = '" + scp._type + "'";
                    if (scp._syntax != null && scp._syntax != "")
                    {
                        retStr = retStr + Environment.NewLine + scp._syntax;
                    }
                    if (se != null)
                    {
                        ScriptEnumerationLiteral lit = se.FindLiteral(paramStr);
                        if (lit._syntax != null && lit._syntax != "")
                        {
                            retStr = retStr + Environment.NewLine + paramStr + " : " + lit._syntax;
                        }
                    }
                }
            }
            return (retStr);
        }

        // add REGISTERS to symbol table (for now, use U16 and structure-union, with character name)
        public void AddRegisterSymbols(int targetIndex, string scriptTargetName)
        {
            foreach (RegisterDescription reg in _registerList)
            {
                GasketSymbolType gSymType = GasketSymbolType.GST_U16;
                uint gSymTypeId = 0;
                if ((reg._parameterList.Count > 1) || (reg._parameterList[0]._size != SimGlobals.WORD_SIZE))
                {
                    uint idS;
                    Gasket.AddStructUnionType(targetIndex, "", reg._name + "_STRUCT", false, 2, out idS);
                    foreach (ScriptCommandParameter p in reg._parameterList)
                    {
                        uint gSUId = 0;
                        GasketSymbolType gSSType = GasketSymbolType.GST_U16;
                        ScriptEnumeration en = p.GetEnumForTarget(scriptTargetName);
                        if (en != null)
                        {
                            Gasket.AddEnumerationType(targetIndex, "", en._name, 2, out gSUId);
                            foreach (ScriptEnumerationLiteral lit in en._literalList)
                            {
                                Gasket.AddEnumerationLiteral(targetIndex, gSUId, lit._name, lit._value);
                            }
                            gSSType = GasketSymbolType.GST_Enum;
                        }
                        Gasket.AddStructUnionMember(targetIndex, idS, p._name, true, gSSType, gSUId, (uint)(SimGlobals.WORD_SIZE - 1 - p._offset), (uint)p._size);
                    }
                    uint idSU;
                    Gasket.AddStructUnionType(targetIndex, "", reg._name + "_UNION", true, 2, out idSU);
                    Gasket.AddStructUnionMember(targetIndex, idSU, "rv", false, GasketSymbolType.GST_U16, 0U, 0U, 0U);
                    Gasket.AddStructUnionMember(targetIndex, idSU, "fv", false, GasketSymbolType.GST_Struct, idS, 0U, 0U);
                    gSymType = GasketSymbolType.GST_Union;
                    gSymTypeId = idSU;
                }
                Gasket.AddMc33816RegisterGlobalVar(targetIndex, reg._name, reg._address * ((uint)SimGlobals.WORD_SIZE / 8), gSymType, gSymTypeId);
            }
        }

        public List<ScriptTopicGroup> GetScriptTopicsList()
        {
            List<ScriptTopicGroup> groupList = new List<ScriptTopicGroup>();
            foreach (ScriptCommand sc in this._commandList)
            {
                string cmdStr = sc._name;
                if (AshUtil.IsValidStr(cmdStr))
                {
                    if ((sc._flags & ScriptCommand.DEVICE_SYNTAX) == 0)
                    {
                        string topic = sc._helpTopic;
                        bool foundTopic = false;
                        foreach (ScriptTopicGroup stg in groupList)
                        {
                            if ((AshUtil.StrEqualsCaseIgnore(topic, stg.TopicStr))
                                || ((!AshUtil.IsValidStr(topic)) && (!AshUtil.IsValidStr(stg.TopicStr))))
                            {
                                foundTopic = true;
                                stg.AddScriptCommand(cmdStr);
                            }
                        }
                        if (!foundTopic)
                        {
                            groupList.Add(new ScriptTopicGroup(topic, cmdStr));
                        }
                    }
                }
            }
            return (groupList);
        }
        #endregion services for HexView
    }
}
