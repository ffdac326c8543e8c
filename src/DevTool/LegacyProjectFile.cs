/*
 * Reads an older (MtDt) project file (.ETpuSimProject, .Sim32Project, .ETpuSysSimProject) so that
 * MainForm.ChangeProject can convert it: the build script and its build option, the source search
 * paths, and per target its index, executable, scripts, vector, search paths and thread group
 * masks. Settings the old file holds are offered to the global settings by RestoreSettings once
 * the converted project is loaded. The file is XML:
 *
 *   <mtdt_project>
 *     <build_file name="zzz_x.MtDtBuild" option="BUILD_OPTION"/>
 *     <source_search path="..."/>
 *     <target index="0">
 *       <executable_file name="..."/> <primary_script_file name="..."/>
 *       <startup_script_file name="..."/> <vector_file name="..."/>
 *       <source_search path="..."/> <thread_group mask="0x..."/>
 *     </target>
 *     <settings> <setting_tag val="..."/> ... </settings>
 *   </mtdt_project>
 *
 * File names relative to the legacy file's folder are made absolute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DevTool
{
    class LegacyProjectFile
    {
        public class TargetInfo
        {
            public int _targetIndex;
            public FileName _codeFileName = new FileName();
            public FileName _scriptPrimaryFileName = new FileName();
            public FileName _scriptStartupFileName = new FileName();
            public FileName _vectorFileName = new FileName();
            public List<string> _srcSearchPaths = new List<string>();
            public List<int> _threadGroupList = new List<int>();
        }

        public List<string> _globalSrcSearchPaths = new List<string>();

        private FileName _buildFileName = null;
        private string _buildOption = "";
        private List<TargetInfo> _targetList = new List<TargetInfo>();
        private List<KeyValuePair<string, List<TagAndVal>>> _settings = new List<KeyValuePair<string, List<TagAndVal>>>();

        /// <summary>
        /// Reads the whole file. FAIL, after telling the user why, when it can't be read or isn't
        /// a legacy project.
        /// </summary>
        public PASSFAIL Load(FileName fileName)
        {
            try
            {
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.Load(fileName.Read());
                XmlElement root = doc.DocumentElement;
                if (root == null || root.Name != "mtdt_project")
                {
                    Gasket.Error("The following file is not a legacy (MtDt) project file:" + Environment.NewLine +
                        Environment.NewLine + "    " + fileName.Read());
                    return PASSFAIL.FAIL;
                }

                string dir = Path.GetDirectoryName(Path.GetFullPath(fileName.Read()));
                foreach (XmlNode node in root.ChildNodes)
                {
                    XmlElement el = node as XmlElement;
                    if (el == null)
                        continue;
                    switch (el.Name)
                    {
                        case "build_file":
                            _buildFileName = MakeFileName(dir, el.GetAttribute("name"));
                            _buildOption = el.GetAttribute("option");
                            break;
                        case "source_search":
                            _globalSrcSearchPaths.Add(el.GetAttribute("path"));
                            break;
                        case "target":
                            _targetList.Add(ReadTarget(dir, el));
                            break;
                        case "settings":
                            foreach (XmlNode sn in el.ChildNodes)
                            {
                                XmlElement setting = sn as XmlElement;
                                if (setting == null)
                                    continue;
                                List<TagAndVal> list = new List<TagAndVal>();
                                foreach (XmlAttribute a in setting.Attributes)
                                    list.Add(new TagAndVal(a.Name, a.Value));
                                _settings.Add(new KeyValuePair<string, List<TagAndVal>>(setting.Name, list));
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Gasket.Error("Unable to read the legacy (MtDt) project file:" + Environment.NewLine +
                    Environment.NewLine + "    " + fileName.Read() + Environment.NewLine + Environment.NewLine + e.Message);
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }

        private static TargetInfo ReadTarget(string dir, XmlElement targetEl)
        {
            TargetInfo tar = new TargetInfo();
            int.TryParse(targetEl.GetAttribute("index"), out tar._targetIndex);
            foreach (XmlNode node in targetEl.ChildNodes)
            {
                XmlElement el = node as XmlElement;
                if (el == null)
                    continue;
                switch (el.Name)
                {
                    case "executable_file": tar._codeFileName = MakeFileName(dir, el.GetAttribute("name")); break;
                    case "primary_script_file": tar._scriptPrimaryFileName = MakeFileName(dir, el.GetAttribute("name")); break;
                    case "startup_script_file": tar._scriptStartupFileName = MakeFileName(dir, el.GetAttribute("name")); break;
                    case "vector_file": tar._vectorFileName = MakeFileName(dir, el.GetAttribute("name")); break;
                    case "source_search": tar._srcSearchPaths.Add(el.GetAttribute("path")); break;
                    case "thread_group":
                        string mask = el.GetAttribute("mask").Trim();
                        tar._threadGroupList.Add(mask.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                            ? (int)Convert.ToUInt32(mask.Substring(2), 16) : (int)Convert.ToUInt32(mask));
                        break;
                }
            }
            return tar;
        }

        private static FileName MakeFileName(string dir, string name)
        {
            if (string.IsNullOrEmpty(name))
                return new FileName();
            return new FileName(Path.IsPathRooted(name) ? name : Path.Combine(dir, name));
        }

        /// <summary>
        /// The build script, its build option and the targets; FAIL when the file named no build
        /// script.
        /// </summary>
        public PASSFAIL GetResults(out FileName convertCFileName, out string convertBuildCmd, out List<TargetInfo> convertTargetList)
        {
            convertCFileName = _buildFileName;
            convertBuildCmd = _buildOption;
            convertTargetList = _targetList;
            if (_buildFileName == null)
            {
                Gasket.Error("The legacy project file names no build script.");
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }

        public void RestoreSettings()
        {
            foreach (KeyValuePair<string, List<TagAndVal>> setting in _settings)
            {
                ProjectFile.RestoreLegacySetting(setting.Key, setting.Value);
            }
        }
    }

    internal partial class ProjectFile
    {
        /// <summary>
        /// Offers one setting read from a legacy project file to every global setting; each takes
        /// it only when the tag is its own.
        /// </summary>
        public static void RestoreLegacySetting(string tagName, List<TagAndVal> list)
        {
            foreach (GlobalSetting gs in _globalSettings)
            {
                gs.Restore(tagName, list);
            }
        }
    }
}
