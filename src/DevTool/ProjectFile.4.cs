/*
 * Rebuilds a workspace from a saved project or environment XML file by walking its top-level
 * elements one at a time and sending each to a handler. The handlers create target structures,
 * apply global settings, place the main window, set the splitter, recreate every saved tab page
 * and restore dialog, workshop and folder state. Most handlers read their attributes from the
 * current start tag and then call Skip, so the loop always resumes at the next sibling. The
 * version read from the root tag sets _isNewerDevToolThanProjectOrEnvFile, which decides whether
 * an unknown window type is reported as a bug or as an unsupported-version notice.
 * ConverOldFastTextMemoryWindows is tried first for every saved tab page. A separate public pass
 * pairs the two cores of each hardware-debugger channel and copies build information from a
 * healthy core to one that lacks it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Xml.Serialization;
using System.Reflection;
using System.Management;
namespace DevTool

{   /***************************************************************/
    /***************************************************************/
    partial class ProjectFile: TabPageInfo, IDisposable
    {   // when we restore a project, we need to access top-level parts of the project
        // then plug the original updated parts back into the new project file
        /***************************************************************/
        /***************************************************************/
        /// <summary> This will restore a project file without closing everything else
        /// show projFile flags PASS if the ProjectFile class has properly setup the members 
        /// If necessary, this function will prompt the msg box given if the project doesn't exist
        /// It will also handle old version re-writes
        /// </summary>
        public PASSFAIL RestoreFromFile(XmlType xmlType)
        {
            // Stays PASS unless the loop or the outer catch records a failure; the early returns
            // below report FAIL before any project state has been touched.
            PASSFAIL retVal = PASSFAIL.PASS;

            // Used only to name the file kind in error messages; any xmlType other than Proj or
            // Env gets the fallback wording.
            string strOrgMsgTitle = ((XmlType.Proj == xmlType) ? "project" :
                ((XmlType.Env == xmlType) ? "environment" : "unknown proj/env type"));
            FileName fnToRead = new FileName();
            
            // A project file's path comes from _projFileName; an environment file's path comes
            // from GetEnvironmentFileName, opened read-only.
            if (XmlType.Proj == xmlType)
            {
                fnToRead.Open(_projFileName.Read());
                // A missing project file stops the restore at once with a warning, so nothing in
                // the current workspace is changed.
                if (false == fnToRead.IsExist)
                {
                    Gasket.Warning("The following Project file does not exist:"
                        + Environment.NewLine + Environment.NewLine
                        + "    " + fnToRead.Read() + Environment.NewLine + Environment.NewLine
                        + "You will need to open an existing project file or create a new project file before proceeding");
                    return PASSFAIL.FAIL;
                }
            } // if we're opening a project file
            else
            {
                fnToRead = GetEnvironmentFileName(true/*read-only*/);
                // A missing environment file also returns FAIL, but the warning is shown only when
                // CmdLine.AutoRun is false, so unattended runs are not blocked by a message box.
                if (false == fnToRead.IsExist)
                {
                    if (false == CmdLine.AutoRun)
                        Gasket.Warning("The following environment file does not exist and will be created:"
                            + Environment.NewLine + Environment.NewLine
                            + "    " + fnToRead.Read());
                    return PASSFAIL.FAIL;
                }
            }

            // Records the tab page whose saved entry carried focus="true"; each later match
            // overwrites it, so the last such entry in the file wins.
            TabPage tabToFocus = null;

            // The FileInfo supplies the full path that is handed to the reader and quoted in the
            // error messages.
            FileInfo fi = new FileInfo(fnToRead.Read());
            // Declared outside the try blocks so the close-and-focus step after the outer catch
            // can still reach it.
            XmlReader reader = null;
            try
            {
                try
                {
                    // DTD processing is set to Ignore, so a DOCTYPE in the file is passed over
                    // instead of raising an exception or being processed.
                    XmlTextReader textReader = new XmlTextReader(fi.FullName);
                    textReader.DtdProcessing = DtdProcessing.Ignore;
                    reader = textReader;
                    // MoveToContent puts the reader on the root element, which is what the
                    // GetAttribute calls below read from.
                    reader.MoveToContent();
                }
                catch
                {
                    {
                        // Any failure while opening the file or reaching its first element is
                        // reported as a formatting error, and the method returns FAIL without
                        // reading further.
                        Gasket.Error("The following  '" + strOrgMsgTitle + "'  file is not formatted correctly:"
                            + Environment.NewLine + Environment.NewLine
                            + "    " + fi.FullName);
                        return PASSFAIL.FAIL;
                    }
                }

                string strCreator = reader.GetAttribute("creator");
                string strVer = reader.GetAttribute("version");
                int devMajor, devMinor, devBuild;
                // The root's version attribute is split into major, minor and build numbers; if it
                // does not parse, both version strings and the newer-tool flag keep their current
                // values.
                if (PASSFAIL.PASS == AshUtil.GetProductVersionFromString(strVer, out devMajor, out devMinor, out devBuild))
                {
                    // The string pairs the file path with a verbose version text;
                    // ProjFileVersionStr and EnvFileVersionStr are quoted later in the
                    // unsupported-window notice.
                    string strVerMsg = "'" + fnToRead.Read() + "', " + AshUtil.MakeVersionStringVerbose(devMajor, devMinor, devBuild);
                    if (XmlType.Proj == xmlType)
                        _projFileVersionStr = strVerMsg;
                    else
                        _envFileVersionStr = strVerMsg;
                    int userMajor, userMinor, userBuild;
                    // When the running tool's version can be read and VerifyVersion does not
                    // return PASS for the file version against it, the flag is cleared; no line
                    // here ever sets it back to true.
                    if ((PASSFAIL.PASS == AshUtil.GetProductVersion(out userMajor, out userMinor, out userBuild)) &&
                            PASSFAIL.PASS != AshUtil.VerifyVersion(devMajor, devMinor, devBuild, userMajor, userMinor, userBuild))
                        _isNewerDevToolThanProjectOrEnvFile = false;
                }

                // Moves past the root start tag, so the loop begins on the root's first child.
                reader.Read();  // read the project tag

                // Each pass handles one top-level element; every branch must leave the reader
                // after that element, or the next pass would read it again or lose its sibling.
                while (false == reader.EOF)     // object-loop, reading in the different objects found in the project file
                {
                    string strElemName;
                    // detect if we should break from the object-loop
                    try
                    {
                        // IsStartElement skips whitespace and comments; it returns false on the
                        // root's end tag, which ends the loop normally.
                        if (false == reader.IsStartElement())
                            break;
                    }
                    catch (Exception exc)
                    {
                        // An exception here means the XML broke partway through; the error is
                        // shown, FAIL is recorded, and the loop stops, but the reader is still
                        // closed below.
                        Gasket.Error("The following  '" + strOrgMsgTitle + "'  file is corrupted "
                            + Environment.NewLine + "and could not be read correctly."
                            + Environment.NewLine + Environment.NewLine
                            + exc.Message
                            + Environment.NewLine + "    " + fnToRead.Read());
                        retVal = PASSFAIL.FAIL;
                        break;
                    }

                    strElemName = reader.Name;
                    // A build file path is either relative to FileName.BuildScriptsDir, when
                    // in_build_script_dir is true, or resolved against the project location by
                    // RemoveProjectRelative.
                    if (AshUtil.StrEqualsCaseIgnore(strElemName, "build_file")) // a build file is stored in the prj file
                    {
                        FileName file;
                        file = new FileName(reader.GetAttribute("name"));
                        if (ReadXmlBool(reader, false, "in_build_script_dir"))
                            file.Open(FileName.BuildScriptsDir.Read() + file.Read());
                        else
                            file = RemoveProjectRelative(file.Read());
                        // now create the lovely project dir
                        if (PASSFAIL.PASS != RunBuildScriptCreateTargetStructure(file))
                        {   // on error, we must totally return
                            // Target structure creation failing ends the whole loop with FAIL, so
                            // nothing stored after the build file is restored.
                            retVal = PASSFAIL.FAIL;
                            break;
                        }
                        // Skip runs only after the target structure exists, and
                        // DoMiddleProjectOverrides runs after that, so its overrides act on the
                        // newly created structure.
                        reader.Skip();
                        // fix up any build filename macros that are below 'general settings' in xml file
                        CmdLine.DoMiddleProjectOverrides();
                    }
                    else if (PASSFAIL.PASS != GetFromTargetList(strElemName, reader) && // try the targets
                        PASSFAIL.PASS != GetFromList(_globalSettings, strElemName, reader, true)) // then try the global settings
                    {
                        #region TARGET
                        // Reached only when GetFromTargetList and then GetFromList on
                        // _globalSettings both fail to return SUCCESS; the && stops at the first
                        // SUCCESS, and no Skip is done here for an element either of them
                        // accepted.
                        if (AshUtil.StrEqualsCaseIgnore(strElemName, "target"))
                        {
                            string strName = reader.GetAttribute("name");
                            // ReadOneTargetFromXml gets the name attribute; the Skip that follows
                            // moves past the whole target element however far that call read.
                            ReadOneTargetFromXml(reader, strName);
                            reader.Skip();
                        }
                        #endregion
                        #region DIMENSIONS from project
                        else if (AshUtil.StrEqualsCaseIgnore(strElemName, "app_dimensions"))
                        {
                            // If attributes are missing, the defaults are a 640 by 480 window at
                            // 1,1.
                            int width = ReadXmlInt(reader, 640, "w");
                            int height = ReadXmlInt(reader, 480, "h");
                            int xPos = ReadXmlInt(reader, 1, "x");
                            int yPos = ReadXmlInt(reader, 1, "y");
                            Rectangle winRect = new Rectangle(xPos, yPos, width, height);
                            // The test rectangle is the saved rectangle shrunk by 12 on every
                            // side, for example x 100 and width 800 become x 112 and width 776. A
                            // window that touches a screen only along that 12-pixel border
                            // therefore counts as off-screen.
                            Rectangle workingRect = new Rectangle(xPos + 12, yPos + 12,
                                width - 12 * 2, height - 12 * 2);
                            // for multiple monitors we have to use the bounds of the window, whereas for
                            // one monitor, we can use WorkingArea.top/left.  We do both, and if the root
                            // of one monitor is 0,0, we'll want to use that one
                            Rectangle monitorBoundRect = new Rectangle(10000, 10000, -10000, -10000);
                            bool bOnOneScreen = false;
                            // For two 1920 by 1080 screens at 0,0 and 1920,0 the result is X 0, Y
                            // 0, Width 3840, Height 1080, while bOnOneScreen is set if any
                            // screen's working area meets the inset rectangle.
                            foreach (Screen screen in Screen.AllScreens)
                            {
                                monitorBoundRect.X = Math.Min(monitorBoundRect.X, screen.Bounds.Left);
                                monitorBoundRect.Y = Math.Min(monitorBoundRect.Y, screen.Bounds.Top);
                                monitorBoundRect.Width = Math.Max(monitorBoundRect.Width, screen.Bounds.Right);
                                monitorBoundRect.Height = Math.Max(monitorBoundRect.Height, screen.Bounds.Bottom);
                                if (screen.WorkingArea.IntersectsWith(workingRect))
                                    bOnOneScreen = true;
                            }
                            if (bOnOneScreen)
                            {   // set the window to the specified location and size
                                // Manual start position keeps Windows Forms from replacing
                                // DesktopBounds with its default placement when the form is shown.
                                _form.StartPosition = FormStartPosition.Manual;
                                _form.DesktopBounds = winRect;
                            }
                            else
                            {   // the window will never be completely seen, so
                                // made it small and shift it to something removeable
                                Rectangle multiScreenArea = new Rectangle(monitorBoundRect.X, monitorBoundRect.Y,
                                       monitorBoundRect.Width - monitorBoundRect.X, monitorBoundRect.Height - monitorBoundRect.Y);
                                // MinMaxInt receives a quarter of the span and the whole span as
                                // bounds; for a 3840-wide span those are 960 and 3840.
                                width = AshUtil.MinMaxInt(multiScreenArea.Width / 4, width, multiScreenArea.Width);
                                height = AshUtil.MinMaxInt(multiScreenArea.Height / 4, height, multiScreenArea.Height);
                                // The largest allowed left position is the span minus the chosen
                                // width, so with a width of 960 the bound for xPos is 2880; the
                                // lower bound passed is 1.
                                int winMaxWidth = multiScreenArea.Width - width;
                                xPos = AshUtil.MinMaxInt(1, xPos, winMaxWidth);
                                int winMaxHeight = multiScreenArea.Height - height;
                                yPos = AshUtil.MinMaxInt(1, yPos, winMaxHeight);
                                // Position and size are set one at a time here, and StartPosition
                                // is not changed on this path.
                                _form.Left = xPos;
                                _form.Top = yPos;
                                _form.Width = width;
                                _form.Height = height;
                            }
                            // Skip moves past the dimensions element, which has no children that
                            // are read here.
                            reader.Skip();
                        }
                        #endregion
                        #region SPLITTER in project
                        else if (AshUtil.StrEqualsCaseIgnore(strElemName, "splitter"))
                        {
                            // No Skip follows, so where the reader ends up after this element is
                            // left to RestoreSplitter.
                            MainForm.Form.RestoreSplitter(reader);
                        }
                        #endregion
                        #region TAB PAGE from project
                        else if (AshUtil.StrEqualsCaseIgnore(strElemName, "TabPage"))
                        {
                            // output window is special -- it's not restored, but we do restore the text to what it was last
                            bool bNotRestored = false;
                            // Every attribute of the tab page is read from its start tag before
                            // any child handling or Skip, because Skip would move past the tag.
                            string strType = reader.GetAttribute("type");
                            // The mask is later copied to the page's WorkshopMask; when the
                            // attribute is missing the default 65535 is used.
                            int nWorkshopMask = ReadXmlInt(reader, 65535, "workshop_mask");
                            string strControl = reader.GetAttribute("ctrl");
                            bool bIsClosed = ReadXmlBool(reader, false, "is_closed");
                            // The ctrl attribute chooses which of the form's tab controls receives
                            // the recreated page.
                            TabControl tabControl = _form.GetTabControl(strControl);
                            TabPage restoreTabPage = null;
                            FileName restoreFileName = new FileName(reader.GetAttribute("file"));
                            // A saved dfi name is changed to the psc extension before any
                            // existence check, so only the psc file is looked for.
                            if (AshUtil.StrEqualsCaseIgnore(restoreFileName.Extension, "dfi"))
                                restoreFileName.MakeNewExtension(restoreFileName, "psc");
                            // mixed mode only applies to source code windows
                            bool bMixedMode = ReadXmlBool(reader, false, "mixed_asm");
                            // top line only applies to source code windows
                            int topLine = ReadXmlInt(reader, 0, "top_line");

                            // make the file name as drive sensitive as possible
                            if( false == restoreFileName.IsEmpty() )
                                restoreFileName.RemoveRelativePath( fnToRead, restoreFileName );
                            // Decided here so a file with a source extension can reach the source
                            // branch even when its saved type string names another type that has
                            // no branch of its own.
                            bool bIsSrcFile = LookupFileInfo.TreatAsSourceFileType(restoreFileName);
                            TabPageMgr.TabType tabType = TabPageMgr.TabType.Invalid;
                            try
                            {   // the following tag type strings are written in TabPageMgr.cs RegisterTabPage()
                                // Enum.Parse throws for a missing or unknown type string; the
                                // catch turns that into Invalid, which falls through to the
                                // unsupported-type branches at the end.
                                tabType = (TabPageMgr.TabType)Enum.Parse(typeof(TabPageMgr.TabType), strType);
                            }
                            catch
                            {
                                tabType = TabPageMgr.TabType.Invalid;
                            }

                            // Runs for every tab page, but only a Register entry whose win_type
                            // maps to a memory cluster returns PASS; then the new page is already
                            // set and every other branch is skipped.
                            if (PASSFAIL.PASS == ConverOldFastTextMemoryWindows(tabType, reader, tabControl, ref restoreTabPage))
                            {
                                // nothing else to do
                            } // if we needed to convert an old-fast-text computed window to one that's NOT like it came from older software
                            else if (TabPageMgr.TabType.StateMachine == tabType)
                            {
                                // A missing state machine file leaves restoreTabPage null with no
                                // message, and the final check below then stays silent about it.
                                if (restoreFileName.IsExist)
                                {
                                    string ext = restoreFileName.Extension;
                                    // The machine type comes only from the file extension,
                                    // compared without case; any other extension is reported as
                                    // unsupported and no page is created.
                                    StateMachine.StateMachineType machType = AshUtil.StrEqualsCaseIgnore(ext, "ETpuSmXml") ? StateMachine.StateMachineType.ETpuSM :
                                        AshUtil.StrEqualsCaseIgnore(ext, "Spd816SmXml") ? StateMachine.StateMachineType.Spd816SM : StateMachine.StateMachineType.Invalid;
                                    if (StateMachine.StateMachineType.Invalid == machType)
                                    {
                                        Gasket.Error("Unsupported State Machine type in project file");
                                    }
                                    else
                                    {
                                        bool bDefault = false;
                                        restoreTabPage = TabPageMgr.CreateStateMachine(tabControl, restoreFileName, bDefault, false, machType)._tabPage;
                                    }
                                }
                            } // if this is a state machine file
                            else if (TabPageMgr.TabType.Circuit == tabType)
                            {
                                // Only the file name part is kept and then resolved by
                                // RemoveCircuitDirRelative, so the directory saved in the file is
                                // never used for circuits.
                                restoreFileName.StripToFile(); // avoids directory portion
                                restoreFileName = RemoveCircuitDirRelative(restoreFileName);
                                // The option attribute defaults to 0 and is passed straight to
                                // CreateCircuit.
                                int option = ReadXmlInt(reader, 0, "option");
                                if (restoreFileName.IsExist)
                                    restoreTabPage = TabPageMgr.CreateCircuit(tabControl, restoreFileName, option)._tabPage;
                                else
                                    Gasket.Error("Unable to create a circuit window: " + TabPageMgr.TabType.Circuit.ToString()
                                        + Environment.NewLine + "because the following is required file is missing: " + Environment.NewLine + Environment.NewLine
                                        + "   " + restoreFileName.Read());
                            } // if this is a circuit window
                            else if (TabPageMgr.TabType.Register == tabType ||
                                    TabPageMgr.TabType.RegisterWindow == tabType) // 2.66+ unified register window
                            {
                                // Register entries that were not turned into memory windows above
                                // come here along with RegisterWindow entries; channel and cluster
                                // default to -1 when absent.
                                int nChannel = ReadXmlInt(reader, -1, "channel");
                                int nCluster = ReadXmlInt(reader, -1, "cluster");
                                string winTarget = reader.GetAttribute("target");
                                string winType = reader.GetAttribute("win_type");
                                string strFile = reader.GetAttribute("file_name");
                                // 2.57, the target tag was added to the project file,
                                // this will allow us to power-on the last known cpu
                                // even when no cpupak file is not running
                                string targetTypeAsXmlStr = reader.GetAttribute("target_tag");
                                // A target_tag that maps to a valid type is used directly;
                                // otherwise the type stays GTT_INVALID and the fallback below
                                // picks one.
                                GasketTargetType targetTypeAsTag = GasketTargetType.GTT_INVALID;
                                if (AshUtil.IsValidStr(targetTypeAsXmlStr))
                                    targetTypeAsTag = LookupTargetInfo.GetTargetTypeFromTagStr(targetTypeAsXmlStr);
                                FAST_TEXT_WIN_TYPE theWinType = FAST_TEXT_WIN_TYPE.FTWT_INVALID;
                                try
                                {
                                    // A missing win_type leaves the type at FTWT_INVALID; a
                                    // present one that does not parse is reset to FTWT_INVALID.
                                    if (AshUtil.IsValidStr(winType) && false == Enum.TryParse<FAST_TEXT_WIN_TYPE>(winType, out theWinType))
                                        theWinType = FAST_TEXT_WIN_TYPE.FTWT_INVALID;
                                }
                                catch { };
                                // Stays -1 unless a target attribute names a target that
                                // GetTargetIndexFromName can find.
                                int nMatchRegWinTarget = -1; // most of the time, will remain at -1 (generic)
                                if (null != winTarget && AshUtil.IsValidStr(winTarget))
                                    nMatchRegWinTarget = GetTargetIndexFromName(winTarget);
                                if (GasketTargetType.GTT_INVALID == targetTypeAsTag)
                                {   // looks for a supported win type, else assume a simulator
                                    // Fallback order: the named target's type, otherwise the first
                                    // target from GetTargetNameList whose type
                                    // RegisterWindowLookup says supports the window type; if none
                                    // does, GTT_INVALID is passed on.
                                    if (nMatchRegWinTarget >= 0)
                                        targetTypeAsTag = GetTargetType(nMatchRegWinTarget);
                                    else
                                        // find the first target that supports the requested type
                                        foreach (string targetName in GetTargetNameList())
                                        {   // find the first target that supports the given window
                                            GasketTargetType type = GetTargetTypeFromName(targetName);
                                            if (RegisterWindowLookup.IsSupported(type, theWinType))
                                            {
                                                targetTypeAsTag = type;
                                                break;
                                            }
                                        }
                                } // if we don't know the target type (pre 2.57 versions)
                                // CreateRegisterWindow may return null; when that happens and a
                                // file_name was saved, bNotRestored suppresses the later "unknown
                                // reasons" bug report for this entry.
                                RegisterWindow memWin = RegisterWindow.CreateRegisterWindow(tabControl, strFile, theWinType, 
                                    nCluster, targetTypeAsTag, nMatchRegWinTarget, nChannel, topLine);
                                if (null != memWin)
                                    restoreTabPage = memWin._tabPage;
                                else
                                    if (AshUtil.IsValidStr(strFile))
                                        bNotRestored = true;
                                // In 2.63.8, DevTool no longer restarts during project restore when the software
                                // determines that a window can't be restored on another target.  Since some 
                                // windows are valid and restorable on some targets and not others, we can't just
                                // return out of the project system.
                            }
                            else if (TabPageMgr.TabType.MemoryWindow == tabType)
                            {
                                // The target name becomes an index; font category defaults to 5
                                // and the two groupings to 4 and 1 when their attributes are
                                // missing.
                                int nMatchMemWinTarget = GetTargetIndexFromName(reader.GetAttribute("target"));
                                int fontCategory = ReadXmlInt(reader, 5, "fc");
                                uint bytesPerDataGrouping = ReadXmlUint(reader, 4, "bpd");
                                uint bytesPerAddrGrouping = ReadXmlUint(reader, 1, "bpa");
                                bool bOldTextIsOn = ReadXmlBool(reader, false, "text_on");
                                // The view is built from the reader while it is still on the start
                                // tag and is applied only after the memory window exists.
                                MemoryView memView = new MemoryView(reader);
                                // supports all units, but only works as before since we don't setup their projects with units
                                MemWinInfo memInfo = TabPageMgr.CreateMemWin(tabControl, nMatchMemWinTarget, fontCategory, 
                                    bytesPerDataGrouping, bytesPerAddrGrouping, bOldTextIsOn);
                                // restores only legacy memory window views
                                memInfo.GetMemoryWindow().SetView(memView);
                                // unit memory window views are restored in RestorePersistentSettings()
                                restoreTabPage = memInfo._tabPage;
                            } // if this is a memory window
                            // any source code type excluding object/dsm() -- same as above, but not 'if target available' check,
                            // confirm that file exists and is in the default lib/inc dirs
                            else if (TabPageMgr.TabType.Source == tabType || bIsSrcFile)
                            {   // in case this is window is associated with a cpu symbol file, select the cpu symbol file
                                // This re-coded 'left overs' that don't appear as windows now, can remove later
                                // 2.64 Believe this is from older projects that used source code instead of psc files
                                if (false == restoreFileName.IsExist)
                                {
                                    restoreFileName.StripToFile();
                                    restoreFileName.RemoveRelativePath(fnToRead, restoreFileName);
                                }
                                // there is no way the shell will open up any source code
                                // that's not in the default lib/inc directories due to the
                                // fact that which dir to compile with src or object deps
                                if (restoreFileName.IsExist)
                                    restoreTabPage = TabPageMgr.CreateSourceFile(tabControl, restoreFileName, bMixedMode, topLine);
                            } // if this is a source code type
                            else if (TabPageMgr.TabType.Html == tabType)
                            {
                                // The saved vertical scroll position defaults to 0 and is given to
                                // the new HTML window.
                                int verticalScroll = ReadXmlInt(reader, 0, "verticalScroll");
                                if (restoreFileName.IsExist)
                                    restoreTabPage = TabPageMgr.CreateHtmlWin(tabControl, restoreFileName, verticalScroll)._tabPage;
                            } // if this is a html file
                            else if (TabPageMgr.TabType.Text == tabType)
                            {
                                if (restoreFileName.IsExist)
                                    restoreTabPage = TabPageMgr.CreateTextFile(tabControl, restoreFileName, topLine, false);
                            } // if this is a text file
                            else if (TabPageMgr.TabType.Script == tabType) {
                                if( restoreFileName.IsExist )
                                    restoreTabPage = TabPageMgr.CreateScriptFile( tabControl, restoreFileName, topLine );
                            } // if script file
                            else if( TabPageMgr.TabType.Vector == tabType ) {
                                if( restoreFileName.IsExist )
                                    restoreTabPage = TabPageMgr.CreateVectorFile( tabControl, restoreFileName, topLine );
                            } // elsef para/vec file
                            else if (TabPageMgr.TabType.SettingsGrid == tabType)
                            {
                                // Settings, output, breakpoint, watch, tool and project windows
                                // are brought up through Activate instead of being built from
                                // saved data.
                                restoreTabPage = TabPageMgr.Activate(tabControl, TabPageMgr.TabType.SettingsGrid);
                            } // if this is a settings grid
                            else if (TabPageMgr.TabType.Output == tabType)
                            {
                                restoreTabPage = TabPageMgr.Activate(tabControl, TabPageMgr.TabType.Output);
                            } // if this is an output window
                            else if (TabPageMgr.TabType.TraceWin == tabType)
                            {
                                restoreTabPage = TabPageMgr.CreateTraceWin(tabControl)._tabPage;
                            } // if this is a trace window
                            else if (TabPageMgr.TabType.Breakpoint == tabType)
                            {
                                restoreTabPage = TabPageMgr.Activate(tabControl, TabPageMgr.TabType.Breakpoint);
                            }
                            else if (TabPageMgr.TabType.Watch == tabType)
                            {
                                restoreTabPage = TabPageMgr.Activate(tabControl, TabPageMgr.TabType.Watch);
                            } // if this is a watch window
                            else if (TabPageMgr.TabType.LogicAnalyzer == tabType)
                            {
                                try
                                {
                                    // A failure to activate the logic analyzer is reported as a
                                    // bug and leaves restoreTabPage null, so restoring the other
                                    // tabs continues.
                                    restoreTabPage = TabPageMgr.Activate(tabControl, TabPageMgr.TabType.LogicAnalyzer);
                                }
                                catch
                                {
                                    Gasket.Bug("Problems activating logic analzyer");
                                }
                            }
                            else if (TabPageMgr.TabType.Script == tabType)
                            {
                                restoreTabPage = TabPageMgr.Activate(tabControl, TabPageMgr.TabType.Script);
                            } // if this is a script window
                            else if (TabPageMgr.TabType.LocalVariable == tabType
                                || TabPageMgr.TabType.ScriptVariable == tabType)
                            {
                                // A new page is added to the tab control before the window is
                                // created on it and registered; the bool tells the factory whether
                                // this is a script-variable window.
                                int nMatchMemWinTarget = ReadXmlInt(reader, 0, "target");
                                restoreTabPage = new TabPage();
                                tabControl.Controls.Add(restoreTabPage);
                                TabPageMgr.RegisterTabPage(LocalVariableWindow.CreateLocalVariableWindow(restoreTabPage, tabControl, nMatchMemWinTarget,
                                    TabPageMgr.TabType.ScriptVariable == tabType));
                            } // if the tab we're restoring is a local variable window
                            else if (TabPageMgr.TabType.ChannelFrame == tabType)
                            {
                                // Target and channel indexes default to -1 when absent and are
                                // passed to ChannelFrameWindow as they are.
                                int targetNdx = ReadXmlInt(reader, -1, "target");
                                int channelNdx = ReadXmlInt(reader, -1, "channel");
                                restoreTabPage = new TabPage();
                                tabControl.Controls.Add(restoreTabPage);
                                TabPageMgr.RegisterTabPage(new ChannelFrameWindow(restoreTabPage, tabControl, targetNdx, channelNdx));
                            } // if the tab we're restoring is an "init channel structure" window
                            else if (TabPageMgr.TabType.CallStack == tabType)
                            {
                                // The call stack window takes the saved target index, defaulting
                                // to 0, and is placed on a newly added page.
                                int targetNdx = ReadXmlInt(reader, 0, "target");
                                restoreTabPage = new TabPage();
                                tabControl.Controls.Add(restoreTabPage);
                                TabPageMgr.RegisterTabPage(new CallStackWindow(restoreTabPage, tabControl, targetNdx));
                            } // if the tab we're restoring is a call stack window
                            else if (TabPageMgr.TabType.Tool == tabType)
                            {
                                restoreTabPage = TabPageMgr.Activate(tabControl, TabPageMgr.TabType.Tool);
                            }
                            else if (TabPageMgr.TabType.Project == tabType)
                            {
                                restoreTabPage = TabPageMgr.Activate(tabControl, TabPageMgr.TabType.Project);
                            }
                            else if (TabPageMgr.TabType.TraceBuf == tabType)
                            {
                                // The trace buffer page is not created here; the existing page
                                // held by MainForm.TraceLogBufferHandle is reused.
                                restoreTabPage = MainForm.TraceLogBufferHandle._tabPage;
                            }
                            else if (_isNewerDevToolThanProjectOrEnvFile)
                            {
                                // An unrecognised type while the newer-tool flag is still set is
                                // reported as a bug, since this build should know every type it
                                // writes.
                                Gasket.Bug("Missing Tab Page Type, ProjectXml.RestoreFromFile(): " + strType);
                            }
                            else
                            {
                                // Placeholder text shown when the running tool's version cannot be
                                // read.
                                string strVersion = "Version ???";
                                int major, minor, build;
                                if (PASSFAIL.PASS == AshUtil.GetProductVersion(out major, out minor, out build))
                                    strVersion = AshUtil.MakeVersionStringVerbose(major, minor, build);
                                // When the file came from a build this tool does not accept as
                                // older or equal, the user gets an information notice quoting both
                                // file versions instead of a bug report.
                                Gasket.Info("The following window type is not supported in this version:"
                                    + " Dev Tool is opening a newer project or environment file version" + Environment.NewLine + Environment.NewLine
                                    + "You are using DevTool " + strVersion + Environment.NewLine + Environment.NewLine
                                    + "Project file: " + ProjFileVersionStr + Environment.NewLine + Environment.NewLine
                                    + "Environment file: " + EnvFileVersionStr + Environment.NewLine + Environment.NewLine
                                    + "The following window type is not supported in this version: " + strType);
                            }

                            // ensure we don't create a view based on a non-existent file
                            if (restoreTabPage == null && restoreFileName.IsValidName() && false == restoreFileName.IsExist)
                            {
                                // nothing to restore when the file no longer exists
                            } // if we didn't know what file type this was -- attempted source file nonetheless?
                            else if (null == restoreTabPage)
                            {
                                // A missing page is reported only while the newer-tool flag is set
                                // and the register branch did not mark the entry as not restored.
                                if (_isNewerDevToolThanProjectOrEnvFile && false == bNotRestored)
                                    Gasket.Bug("Unable to restore a view for unknown reasons");
                            } // if no view was restored
                            else if (null != restoreTabPage)
                            {
                                // The saved workshop mask is applied only when the page has a
                                // registered TabPageInfo.
                                TabPageInfo tpinfo = TabPageMgr.FindTabPageInfo(restoreTabPage);
                                if (null != tpinfo)
                                    tpinfo.WorkshopMask = nWorkshopMask;
                                // only set the selected tab if we know we're here,
                                // or if there were no other windows selected
                                if (ReadXmlBool(reader, false, "sel"))
                                {
                                    // Selecting the tab happens while the reader is still on the
                                    // start tag; for a state machine the toolbox buttons are then
                                    // enabled or disabled to match it.
                                    tabControl.SelectedTab = restoreTabPage;
                                    if (TabPageMgr.TabType.StateMachine ==
                                        TabPageMgr.FindTabPageInfo(restoreTabPage).Type)
                                    {
                                        StateMachineGui sm = ((object)tpinfo as StateMachineGui);
                                        if (sm != null)
                                            ToolBoxWindow.EnableDisableBtns(sm); // 2.60
                                    } // if this is a state machine, set the selection (enables/disables ram backup, table import)

                                } // if this window should have focus
                                // A focus request is only recorded here; the page is focused after
                                // the file has been closed.
                                if (ReadXmlBool(reader, false, "focus"))
                                    tabToFocus = restoreTabPage;
                                // select the text in the edit control a text edit window
                                try
                                {
                                    // Selection start and length default to 0; an exception while
                                    // restoring the selection is reported as a bug and does not
                                    // stop the restore.
                                    int startPos = ReadXmlInt(reader, 0, "start_pos");
                                    int numChars = ReadXmlInt(reader, 0, "len");
                                    string selectedText = reader.GetAttribute("sel_text");
                                    if (null != tpinfo)
                                        tpinfo.SetSelection(startPos, numChars, selectedText);
                                }
                                catch (Exception exc)
                                {
                                    Gasket.Bug(exc, 2099305574);
                                }
                                // When RestoreFloatingState returns true the page is marked
                                // floating; its floating form is shown only after the element has
                                // been skipped.
                                if (tpinfo.RestoreFloatingState(reader))
                                    tpinfo.IsFloating = true;


                                // Only these window types read their own child content, and they
                                // do it before the Skip below while the reader is still inside the
                                // tab page element.
                                if (tpinfo.Type == TabPageMgr.TabType.Watch
                                    || tpinfo.Type == TabPageMgr.TabType.Breakpoint
                                    || tpinfo.Type == TabPageMgr.TabType.MemoryWindow
                                    || tpinfo.Type == TabPageMgr.TabType.LogicAnalyzer
                                    || tpinfo.Type == TabPageMgr.TabType.LocalVariable
                                    || tpinfo.Type == TabPageMgr.TabType.ScriptVariable
                                    || tpinfo.Type == TabPageMgr.TabType.ChannelFrame
                                    || tpinfo.Type == TabPageMgr.TabType.CallStack
                                    || tpinfo.Type == TabPageMgr.TabType.TraceBuf
                                    || tpinfo.Type == TabPageMgr.TabType.TraceWin)
                                {
                                    tpinfo.RestoreProject(reader, xmlType);
                                } // watch win, breakpoint win, memory view windows, lafh object view persistence
                            } // if we should select this window


                            // Skip moves past the whole tab page element, including any children
                            // the page's RestoreProject did not read.
                            reader.Skip(); // skip the 'tab_page' branch of the project file

                            // A closed page is first created and fully set up, so its settings are
                            // in place before CloseTabPages removes it.
                            if (bIsClosed && (restoreTabPage != null))
                                TabPageMgr.CloseTabPages(new List<TabPage>(new TabPage[] { restoreTabPage }));

                            if (restoreTabPage != null)
                            {
                                TabPageInfo tpInfo = TabPageMgr.FindTabPageInfo(restoreTabPage);
                                // A floating page gets a FloatingForm, started minimized when the
                                // saved state says so.
                                if (tpInfo.IsFloating)
                                {
                                    FloatingForm floatingForm = new FloatingForm(tpInfo);
                                    if (tpInfo.IsFloatMinimized) // 2.74
                                        floatingForm.WindowState = FormWindowState.Minimized;
                                    floatingForm.Show();
                                }
                            }
                        }
                        #endregion
                        #region selected project node
                        else if (AshUtil.StrEqualsCaseIgnore(strElemName, "selected_project_node"))
                        {
                            // The saved name is looked up among the project tree's nodes by
                            // RestoreSelectedNode.
                            string strName = reader.GetAttribute("name");
                            // look for the selected node by name
                            RestoreSelectedNode(_projectTreeView.Nodes, strName);
                            reader.Skip();
                        }
                        #endregion
                        #region last dir used by file open/save as dialogs
                        else if (AshUtil.StrEqualsCaseIgnore(strElemName, "last_dir"))
                        {
                            // use the strings from saving the project file as opposed to
                            // using GetType().ToString(), just in case we move this enum around
                            string strLastDirType = reader.GetAttribute("type");
                            string strLastDirName = reader.GetAttribute("dir");
                            // The type attribute is matched by enum name without case against
                            // every UniversalFileType; the directory is resolved against the
                            // project and stored only if it exists.
                            foreach (UniversalFileType t in Enum.GetValues(typeof(UniversalFileType)))
                            {
                                if (AshUtil.StrEqualsCaseIgnore(t.ToString(), strLastDirType))
                                {
                                    FileName fn = new FileName(strLastDirName);
                                    fn = ProjectFile.RemoveProjectRelative(fn.Read());
                                    if (fn.IsDirExist)
                                        BestDirectory.SetRaw(t, fn);
                                }
                            }
                            reader.Skip();
                        }
                        #endregion
                        #region search dialog
                        else if (AshUtil.StrEqualsCaseIgnore(strElemName, "search_dialog"))
                        {
                            // The search dialog reads its own settings, then the Skip leaves the
                            // reader at the next element.
                            TextSearchDlg.RestoreProject(reader);
                            // skip the 'search dialog' branch of the project file
                            reader.Skip();
                        }
                        #endregion
                        #region View->Locations
                        else if (AshUtil.StrEqualsCaseIgnore(strElemName, "line_info_mgr"))
                        {
                            // Location data is handed to LineInfoMgr, and the Skip keeps the loop
                            // on the next sibling whatever that call read.
                            LineInfoMgr.RestoreProject(reader);
                            // skip the 'line info mgr' branch of the project file
                            reader.Skip();
                        }
                        #endregion

                        #region View->HSRC
                        else if (AshUtil.StrEqualsCaseIgnore(strElemName, "source_code_search"))
                        {
                            // Receives xmlType as well, so it can tell whether a project or an
                            // environment file is being read.
                            SourceCodeSearchDlg.RestoreProject(reader, xmlType); // 2.53+ source code search persistence
                            reader.Skip();
                        }
                        #endregion
                        #region Workshops
                        // 2.55+ workshop system, user can define views while building
                        else if (AshUtil.StrEqualsCaseIgnore(strElemName, "workshops"))
                        {
                            // Workshop definitions are restored by WorkshopMgr, then the element
                            // is skipped.
                            WorkshopMgr.Restore(reader);
                            reader.Skip();
                        }
                        #endregion
                        #region MAKE_NODE_ALIAS
                        else if (AshUtil.StrEqualsCaseIgnore(strElemName, "make_node"))
                        {
                            // Make node data goes to MakeMgr, then the element is skipped.
                            MakeMgr.Restore(reader);
                            reader.Skip();
                        }
                        #endregion
                        #region MESSAGES_IDE
                        // The user settings have been restored in EnvironmentSettings.RestoreEnvironment()
                        // So really, all we do here is skip the node, the keyword for restoring is ide_is_setting
                        else if (AshUtil.StrEqualsCaseIgnore(strElemName, "ide_is_setting"))
                        {
                            // No Skip follows, so where the reader ends up after this element is
                            // left to RestoreIdeIsSettings.
                            MessagesDlg.RestoreIdeIsSettings(reader);
                        }
                        #endregion
                        #region INFO ONLY 'related' FILES from project
                        // This tag holds info for the source files in the ref
                        // folder.  This is to support macro resolution for these types of files.
                        // We include build tool information for potential future expansion. The
                        // actual files are restored under CodeOrRefFileTreeNode.CreateCodeOrRefFileTreeNode()
                        else if (AshUtil.StrEqualsCaseIgnore(strElemName, "source_file"))
                        {
                            // The name is resolved against the project; if that file is missing,
                            // the bare file name is tried against the project before giving up.
                            FileName fileName = ProjectFile.RemoveProjectRelative(reader.GetAttribute("name"));
                            if (false == fileName.IsExist)
                            {
                                FileName altFile = ProjectFile.RemoveProjectRelative(fileName.Name);
                                if (altFile.IsExist)
                                    fileName.Open(altFile.Read());
                            }
                            string toolStr = reader.GetAttribute("tool");

                            // Only file types allowed in the ref folder are added under
                            // _folderRef, always with BuildTool.None, and the folder is expanded
                            // to show them.
                            if (LookupFileInfo.IsAllowedInRefFolder(LookupFileInfo.GetFileTypeFromExtension(fileName)))
                            {
                                FolderTreeNode folderRefNode = ProjectFile._folderRef;
                                BuildTool buildTool = BuildTool.None; // not tsivaluated here
                                CodeOrRefFileTreeNode.CreateCodeOrRefFileTreeNode(folderRefNode.Nodes, buildTool, fileName, folderRefNode);
                                ProjectFile._folderRef.Expand();
                            } // if the file is allowed in the ref folder
                            reader.Skip();
                        } // if source_file storing relatd info
                        #endregion
                        #region PERSISTENT SETTINGS
                        // any functions that take an XmlReader as their only argument
                        // can be state in a switch statement, otherwise it's 'match node'
                        // verify function creator and signature call sites
                        else if (PASSFAIL.PASS != RestorePersistentSettings(reader, strElemName))
                        {
                            reader.Skip();
                        }
                        #endregion
                    }
                    // else we're reading something that's either been read or is not supported
                } // obect-loop, reading in the different objects found in the project file
            }
            catch (Exception restoreExc)
            {
                // Any exception escaping the loop reports the file, records FAIL and drops the
                // pending focus so no half-restored page takes focus.
                tabToFocus = null;
                Gasket.Error(string.Format("Problem encountered reading '{0}' file:\n\n    {1}\n\n", strOrgMsgTitle, fnToRead.Read())
                    + " " + restoreExc.Message);
                retVal = PASSFAIL.FAIL;
            }

            // The reader is closed whenever it was opened, and focus is applied only after that.
            if (reader != null)
            {
                reader.Close();
                // attempt to select the tab if one was marked as focus 
                // we don't use a 'sel' check because source windows don't call set sel until late
                if (null != tabToFocus)
                    TabPageMgr.FindTabPageInfo(tabToFocus).Focus();
            }

            // PASS unless opening, parsing, build-file handling or an escaping exception recorded
            // FAIL; window-level problems are reported but do not change it.
            return retVal;
        }// end of function RestoreFromFile()

        /// <summary>
        /// Rebuilds an old Register tab whose win_type names a memory cluster as a default memory
        /// window. With no target attribute every project target is tried in GetTargetNameList
        /// order, otherwise only the named one; the first target that yields a window sets tp and
        /// returns PASS.
        /// </summary>
        private PASSFAIL ConverOldFastTextMemoryWindows(TabPageMgr.TabType tabType,
            XmlReader reader, TabControl tabControl, ref TabPage tp)
        {
            PASSFAIL retVal = PASSFAIL.FAIL;
            if (TabPageMgr.TabType.Register == tabType)
            {   // default values of -1 tell create unified register window
                // to list these registers in a default manner
                string winTypeStr = reader.GetAttribute("win_type");
                // restore register windows for targets with a saved target type
                List<string> targetCpuNamesToGetWindowInfo = GetTargetNameList();
                // A saved target name replaces the whole candidate list, so only that one target
                // is tried.
                string theName = reader.GetAttribute("target");
                if (AshUtil.IsValidStr(theName))
                {
                    targetCpuNamesToGetWindowInfo.Clear();
                    targetCpuNamesToGetWindowInfo.Add(theName);
                }

                // find the first target that works
                foreach (string tname in targetCpuNamesToGetWindowInfo)
                {
                    // Both the type and the index are looked up by name; the index is what
                    // CreateDefaultMemWin receives.
                    GasketTargetType gtt = GetTargetTypeFromName(tname);
                    int fn3_targetCoreIndex = GetTargetIndexFromName(tname);
                    int fn3_clusterIndex = -1;
                    if (GasketTargetType.GTT_SIM_ETPU == gtt)
                    {
                        // For GTT_SIM_ETPU each memory win_type string maps to a fixed cluster
                        // index; for example FTWT_DATA_MEMORY gives 5, and any string not listed
                        // gives -1.
                        fn3_clusterIndex = AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_SSSN_MEMORY") ? 2 :
                            AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_CTRL_MEMORY") ? 3 :
                            AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_DATA_24_MEMORY") ? 4 :
                            AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_DATA_MEMORY") ? 5 :
                            AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_CODE_MEMORY") ? 6 :
                            AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_PINS_MEMORY") ? 7 :
                            -1;
                    }
                    else if (GasketTargetType.GTT_SIM32 == gtt)
                    {
                        // The GTT_SIM32 table differs from the others: FTWT_DATA_MEMORY gives 1
                        // and FTWT_CODE_MEMORY gives 2 here.
                        fn3_clusterIndex = AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_DATA_MEMORY") ? 1 :
                                    AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_DATA_SUPV_MEMORY") ? 5 :
                                    AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_CODE_MEMORY") ? 2 :
                                    AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_CODE_SUPV_MEMORY") ? 6 :
                                    -1;
                    } // if cpu32
                    else if (GasketTargetType.GTT_MC33816 == gtt)
                    {
                        // The GTT_MC33816 table maps FTWT_SPI_MEMORY to 4; unlisted strings, and
                        // any other target type, leave the index at -1.
                        fn3_clusterIndex = AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_SPI_MEMORY") ? 4 :
                            AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_DATA_MEMORY") ? 5 :
                            AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_CODE_MEMORY") ? 6 :
                            AshUtil.StrEqualsCaseIgnore(winTypeStr, "FTWT_PINS_MEMORY") ? 7 :
                            -1;
                    } // if mc33816
                    // A target with no mapped cluster or an invalid type is passed over; a null
                    // result from CreateDefaultMemWin also moves on to the next target.
                    if (fn3_clusterIndex >= 0 && GasketTargetType.GTT_INVALID != gtt)
                    {
                        TabPageInfo tpinfo = TabPageMgr.CreateDefaultMemWin(tabControl, fn3_targetCoreIndex, fn3_clusterIndex);
                        if (null != tpinfo)
                        {
                            tp = tpinfo._tabPage;
                            retVal = PASSFAIL.PASS;
                            break;
                        }
                    }
                } // for each cpu name that we find in the project file to find window info for
            } // if this is a register window
            // FAIL when the tab is not a Register tab or no target produced a window; tp is left
            // as the caller passed it in that case.
            return retVal;
        } // end of function ConverOldFastTextMemoryWindows()

        /// <summary>
        /// When a project file containing two seperate channels is loaded, and one channel have build target
        /// disabled leaving the other channel alas enabled, will make the non-buildable channel containing no
        /// debugging information.  This function will attempt to copy dynamic build settings from one channel to
        /// the other so that each channel will have its own build information.
        /// </summary>
        public void HardwareDebuggerFixup()
        {
            // All four channel and core targets must exist under these exact names; if any is
            // missing an error is shown and no target is changed.
            TargetRootTreeNode trCh1_Core0 = FindTargetStructure("Ch1_Core0");
            TargetRootTreeNode trCh1_Core1 = FindTargetStructure("Ch1_Core1");
            TargetRootTreeNode trCh2_Core0 = FindTargetStructure("Ch2_Core0");
            TargetRootTreeNode trCh2_Core1 = FindTargetStructure("Ch2_Core1");
            if (null == trCh1_Core0 || null == trCh1_Core1 ||
                null == trCh2_Core0 || null == trCh2_Core1)
            {
                Gasket.Error("Invalid hardware debugger target namings");
                return;
            }
            // Channel 1 and channel 2 are handled on their own, each pairing its core 0 with its
            // core 1.
            HardwareDebuggerOneChannelFixup(trCh1_Core0, trCh1_Core1);
            HardwareDebuggerOneChannelFixup(trCh2_Core0, trCh2_Core1);
        } // end of function HardwareDebuggerFixup()

        private void HardwareDebuggerOneChannelFixup(TargetRootTreeNode targetCore0, TargetRootTreeNode targetCore1)
        {
            // Both flags are taken before any copying, so the build-disable step below acts on the
            // state as loaded, not on the state after CopyBuild.
            bool bChannelCh1Corex_NeedsFixup = targetCore0.BuildNeedsFixup();
            bool bChannelCh2Corex_NeedsFixup = targetCore1.BuildNeedsFixup();
            // The core that needs help calls CopyBuild with the healthy core as argument; when
            // both cores need it, or neither does, nothing is copied.
            if (bChannelCh1Corex_NeedsFixup == true && bChannelCh2Corex_NeedsFixup == false)
                targetCore0.CopyBuild(targetCore1);
            else if (bChannelCh2Corex_NeedsFixup == true && bChannelCh1Corex_NeedsFixup == false)
                targetCore1.CopyBuild(targetCore0);
            // Attempting to build a project file that is loaded
            // with non-buildable target trees does damage to the
            // project file (build scripts, and files are deleted).
            // Turn off build ability here
            if (bChannelCh1Corex_NeedsFixup)
                targetCore0.IsBuildEnabled = false;
            // Any core flagged at the start has building turned off, even if it just received a
            // copy of its partner's build settings.
            if (bChannelCh2Corex_NeedsFixup)
                targetCore1.IsBuildEnabled = false;
        } // end of function HardwareDebuggerOneChannelFixup()

    }
    /***************************************************************/
    /***************************************************************/
}
