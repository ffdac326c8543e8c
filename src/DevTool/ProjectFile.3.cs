/*
 * Writes the project file or the environment file as XML in one pass, with the choice made by
 * xmlType. The output has a "user" root element carrying creator and version attributes. Both
 * kinds then get the global settings, written in two passes around the build_file element, and the
 * source search section. The environment file alone adds window geometry, splitters, tab pages,
 * the selected tree node, last-used directories, dialogs, workshops and folder files. Every target
 * reported by Gasket then gets a target element, and any exception is reported through
 * Gasket.Error rather than rethrown.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using System.Drawing;

namespace DevTool
{
    //=================================================================================================

    internal partial class ProjectFile : TabPageInfo, IDisposable
    {
        //=========================================================================================

        private void SaveOneFile(XmlType xmlType)
        {
            // projName is the output path. It is also the base against which tab, link, batch and
            // script paths are made relative further down. For Proj it is a new FileName opened on
            // the project path; for Env it is the environment FileName object itself.
            FileName projName = new FileName();
            if (xmlType == XmlType.Proj)
                projName.Open(MainForm.ProjectFileName.Read());
            else
                projName = MainForm.EnvironmentFileName;
            // Any exception thrown while writing lands in the outer catch at the end. That catch
            // reports the message and returns without rethrowing, so callers never see the
            // failure.
            try
            {
                // Built from a path, XmlTextWriter creates the file, or overwrites an existing
                // one, and encodes it as UTF-8.
                XmlTextWriter xtw = new XmlTextWriter(projName.Read(), Encoding.UTF8);
                xtw.Formatting = Formatting.Indented;
                // Passing false writes the XML declaration with standalone="no".
                xtw.WriteStartDocument(false);
                xtw.WriteStartElement("user");
                xtw.WriteAttributeString("creator", "Example Tools, Inc.");
                // The version attribute is the product version, reassembled by AshUtil from its
                // three out parts.
                System.Int32 major, minor, inc;
                AshUtil.GetProductVersion(out major, out minor, out inc);
                string verStr = AshUtil.MakeVersionStringAssembly(major, minor, inc);
                xtw.WriteAttributeString("version", verStr);
                // Global settings are written only when a build node exists. Pass 0 goes here and
                // pass 1 comes after build_file, so in the output the build_file element sits
                // between the two passes.
                if (_mtdtBuildNode != null)
                {
                    foreach (GlobalSetting gs in _globalSettings)
                    {
                        gs.Save(xtw, xmlType, 0);
                    }
                }

                //
                // Save the build_script_file since it is linked in TargetExtProp
                //
                if (xmlType == XmlType.Proj && _mtdtBuildNode != null)
                {
                    // A script inside the application build-scripts directory is stored by bare
                    // file name. Any other script is stored relative to the project. The
                    // in_build_script_dir flag tells the reader which of the two forms the name is
                    // in.
                    FileName projFile = new FileName(_mtdtBuildNode.GetFileName());
                    if (projFile.IsValidName())
                    {
                        bool inAppBuildScripts = MainForm.IsInAppBuildScriptsDir(projFile);
                        if (inAppBuildScripts)
                        {
                            projFile.StripToFile();
                        }
                        else
                        {
                            projFile.Open(MakeProjectRelative(projFile));
                        }
                        xtw.WriteStartElement("build_file");
                        xtw.WriteAttributeString("name", projFile.Read());
                        SaveXmlBool(xtw, "in_build_script_dir", inAppBuildScripts);
                        xtw.WriteEndElement();
                    }
                }

                if (_mtdtBuildNode != null)
                {
                    foreach (GlobalSetting gs in _globalSettings)
                    {
                        gs.Save(xtw, xmlType, 1);
                    }
                }
                // This section is written for both the project and the environment file, so the
                // search dialog receives xmlType and decides for itself what belongs in each.
                xtw.WriteStartElement("source_code_search");
                SourceCodeSearchDlg.SaveProject(xtw, xmlType);
                xtw.WriteEndElement();

                if (xmlType == XmlType.Env)
                {
                    //
                    // App dimensions
                    //
                    try
                    {
                        // When the window is minimized, RestoreBounds is kept, because it holds
                        // the normal, unminimized rectangle. In every other state the current
                        // DesktopBounds is saved.
                        Rectangle r = _form.RestoreBounds;
                        if (_form.WindowState != FormWindowState.Minimized)
                            r = _form.DesktopBounds;
                        xtw.WriteStartElement("app_dimensions");
                        SaveXmlInt(xtw, "x", r.Left);
                        SaveXmlInt(xtw, "y", r.Top);
                        SaveXmlInt(xtw, "w", r.Width);
                        SaveXmlInt(xtw, "h", r.Height);
                        xtw.WriteEndElement();
                    }
                    catch (Exception ex)
                    {
                        // A failure while reading the geometry is reported, but it does not end
                        // the save. The rest of the environment file is still written.
                        Gasket.Bug(ex, 284466776);
                    }

                    // The splitter layout is saved starting from the main panel, with an empty
                    // prefix and a starting level of 0.
                    MainForm.Form.SaveSplitters(xtw, "", 0, MainForm.Form.mainPanel);

                    //
                    // Line-info window dimensions
                    //
                    xtw.WriteStartElement("line_info_mgr");
                    LineInfoMgr.SaveProject(xtw);
                    xtw.WriteEndElement();

                    //
                    // Registers/Guide window
                    //

                    TabPageMgr.SortTabs();
                    // Save all TabPage items in alphabetical order
                    foreach (TabPageInfo t in TabPageMgr._tabPageInfoList)
                    {
                        // Each TabPageInfo wraps a TabPage. The page supplies the parent control,
                        // the selected state and the focus state written below.
                        TabPage tPage = t._tabPage;
                        // Open tabs are always saved. A closed tab is saved only when it asks to
                        // be, and it is then marked with is_closed so it can be restored as
                        // closed.
                        if (t.IsClosed == false || t.IsSaveToProjectWhenClosed())
                        {
                            // A docked tab names its current TabControl. If the page has no
                            // parent, the remembered LastTabControl is used. A parent that is not
                            // a TabControl gives null through the as cast.
                            TabControl tParentCtrl = (tPage.Parent != null ?
                                tPage.Parent as TabControl : t.LastTabControl);
                            // A floating tab always records LastTabControl, the control it was
                            // last docked in, whatever it is currently hosted by.
                            if (t.IsFloating)
                                tParentCtrl = t.LastTabControl;

                            // A tab with no control to name is reported and skipped. No TabPage
                            // element has been started for it yet, so nothing is left open.
                            if (tParentCtrl == null)
                            {
                                Gasket.Bug("Open tab with no parent or 'Last Parent' found" + t.Type.ToString());
                                continue;
                            }
                            TabPageMgr.TabType tabTypeEnum = t.Type;
                            xtw.WriteStartElement("TabPage");
                            xtw.WriteAttributeString("type", tabTypeEnum.ToString());
                            if (t.IsClosed)
                            {
                                SaveXmlBool(xtw, "is_closed", true);
                            }
                            // A workshop_mask of 0xFFFF is not written. So whenever the attribute
                            // is absent, the mask is 0xFFFF.
                            if (t.WorkshopMask != 0xFFFF)
                            {
                                SaveXmlInt(xtw, "workshop_mask", t.WorkshopMask);
                            }
                            if (tParentCtrl != null)
                            {
                                xtw.WriteAttributeString("ctrl", tParentCtrl.Name.ToString());
                            }

                            // Register windows skip the file-path branch below and get their own
                            // target, type and channel attributes further down.
                            bool isRegister = t is RegisterWindow;

                            // All except RegisterWin
                            FileName tFileName = t.GetFileName();
                            if (tFileName.IsValidName() && !isRegister)
                            {
                                // Make the filename relative
                                FileName testFile = new FileName(tFileName.Read());

                                // Circuit windows store their path relative to the circuit
                                // directory, together with their option value. All other files are
                                // stored relative to projName, the file being written.
                                CircuitWin cw = t as CircuitWin;
                                if (cw != null)
                                {
                                    int option = cw.Option;
                                    testFile = MakeCircuitDirRelative(testFile);
                                    xtw.WriteAttributeString("option", option.ToString());
                                }
                                else
                                {
                                    testFile.MakeRelativePath(projName, testFile);
                                }
                                xtw.WriteAttributeString("file", testFile.Read());
                                // top_line is written only when the tab reports a non-negative top
                                // visible line.
                                int topVisibleLine = t.GetTopVisibleLine(true);
                                if (topVisibleLine >= 0)
                                    SaveXmlInt(xtw, "top_line", topVisibleLine);

                                // Special case for source-code mixed view
                                EditableFile eFile = t as EditableFile;
                                // The mixed_asm flag applies only to editable files of Source
                                // type, and it is written only when that view is on.
                                if (eFile != null &&
                                    eFile.EditFileType == EditableFile.EditableFileType.Source)
                                {
                                    if (eFile.MixedAssemblyView)
                                    {
                                        SaveXmlBool(xtw, "mixed_asm", true);
                                    }
                                }
                            }

                            // HTML windows save their vertical scroll offset, and they save it
                            // every time, whatever its value.
                            HtmlWindow hWin = t as HtmlWindow;
                            if (hWin != null)
                            {
                                int vertScroll = hWin.GetVerticalScroll();
                                SaveXmlInt(xtw, "verticalScroll", vertScroll);
                            }

                            RegisterWindow rw = t as RegisterWindow;
                            if (rw != null)
                            {
                                // The target tag is looked up from the window's current target
                                // type. It is written only when the window is pinned to a target
                                // rather than following the active one. A failed lookup is
                                // reported as a bug.
                                string rwTargetTag = LookupTargetInfo.GetTargetTagStr(rw.GetCurrentTargetType());
                                if (AshUtil.IsValidStr(rwTargetTag))
                                {
                                    // We don't save the target if it's "active" (null)
                                    if (!rw.TrackActiveTarget)
                                    {
                                        xtw.WriteAttributeString("target_tag", rwTargetTag);
                                    }
                                }
                                else
                                {
                                    Gasket.Bug("Unable to lookup a RegisterWindow's target?");
                                }
                                int ind = rw.TargetIndex;
                                FAST_TEXT_WIN_TYPE ftwType = FAST_TEXT_WIN_TYPE.FTWT_INVALID;
                                FileName fn = new FileName();
                                // A predefined register window stores the enum name of its type.
                                // Any other register window stores the name of its stripped file
                                // name.
                                if (rw.IsPreDefined)
                                {
                                    RegisterWindowLookup.LookupPredefinedType(rw.FileNameStripped, out ftwType);
                                    xtw.WriteAttributeString("win_type", ftwType.ToString());
                                }
                                else
                                {
                                    fn = rw.FileNameStripped;
                                    xtw.WriteAttributeString("file_name", fn.Name);
                                }
                                // Channel and cluster go through SaveXmlNonDefaultInt, with -1
                                // passed as the channel default and 0 as the cluster default.
                                // Cluster is only considered for GTM modules.
                                SaveXmlNonDefaultInt(xtw, "channel", -1, rw.ChannelIndex);
                                if (rw.IsGtmModule)
                                {
                                    SaveXmlNonDefaultInt(xtw, "cluster", 0, rw.ClusterIndex);
                                }
                                // We don't save the target of an "Active Target"
                                string targetName = null;
                                GasketTargetType gtt = GasketTargetType.GTT_INVALID;
                                // GetTarget returns 0 on success, the same test the target loop
                                // below uses. The target name is written only when the lookup
                                // succeeds and the window is not following the active target.
                                var ok = Gasket.GetTarget(ind, ref targetName, ref gtt);
                                if (ok == 0 && rw.TrackActiveTarget == false)
                                    xtw.WriteAttributeString("target", targetName);
                                // Register windows skipped the file branch above, so their top
                                // line is saved here instead, with the same non-negative rule.
                                int topVisibleLine = t.GetTopVisibleLine(true);
                                if (topVisibleLine >= 0)
                                    SaveXmlInt(xtw, "top_line", topVisibleLine);
                            }


                            if (tParentCtrl != null)
                            {
                                // sel marks the tab that is on show in its control. focus marks
                                // the tab whose page holds the keyboard focus.
                                if (tParentCtrl.SelectedTab == tPage)
                                {
                                    SaveXmlBool(xtw, "sel", true);
                                }
                                if (tPage.ContainsFocus)
                                {
                                    SaveXmlBool(xtw, "focus", true);
                                }

                                //
                                // Fetch and save the current selection
                                //
                                int start, len;
                                string text;
                                // A return of 0 means the tab has a selection. Its start, length
                                // and text are then stored together.
                                if (t.GetSelection(out start, out len, out text) == 0)
                                {
                                    SaveXmlInt(xtw, "start_pos", start);
                                    SaveXmlInt(xtw, "len", len);
                                    xtw.WriteAttributeString("sel_text", text);
                                }
                            }
                            //
                            // Save floating state if needed
                            //
                            t.SaveFloatingState(xtw);

                            t.SaveProject(xtw, xmlType);
                            // This closes the TabPage element. It pairs with the WriteStartElement
                            // that every tab reaching this point has had.
                            xtw.WriteEndElement();
                        }
                    }

                    // Save the selected project node
                    TreeNode selNode = _projectTreeView.SelectedNode;
                    // The node is saved by its display text, and only when a node is selected and
                    // its text is a valid string.
                    if (selNode != null && AshUtil.IsValidStr(selNode.Text))
                    {
                        xtw.WriteStartElement("selected_project_node");
                        xtw.WriteAttributeString("name", selNode.Text);
                        xtw.WriteEndElement();
                    }

                    //
                    // Save last used directories
                    //
                    xtw.WriteComment("Saved last-used directories");
                    // Every UniversalFileType value is tried. Types with no valid remembered path
                    // are skipped.
                    foreach (UniversalFileType uft in Enum.GetValues(typeof(UniversalFileType)))
                    {
                        FileName fname = BestDirectory.GetRaw(uft);
                        if (fname.IsValidName())
                        {
                            // The path is made project-relative and cut down to its directory. Its
                            // trailing slash is removed before the length check and added back
                            // after it. A directory that shrinks to nothing is therefore skipped,
                            // and every saved dir ends in a single trailing slash.
                            fname.Open(MakeProjectRelative(fname));
                            fname.StripToDir();
                            fname.RemoveTrailingSlash();
                            if (fname.Read().Length > 0)
                            {
                                fname.AddTrailingSlash();
                                xtw.WriteStartElement("last_dir");
                                xtw.WriteAttributeString("type", uft.ToString());
                                xtw.WriteAttributeString("dir", fname.Read());
                                xtw.WriteEndElement();
                            }
                        }
                    }

                    //
                    // Dialog info
                    //

                    xtw.WriteStartElement("search_dialog");
                    // The text search dialog writes its own content inside the search_dialog
                    // element that wraps this call.
                    TextSearchDlg.SaveProject(xtw);
                    xtw.WriteEndElement();

                    //
                    // Workshops
                    //
                    xtw.WriteStartElement("workshops");
                    // The workshop manager writes the workshop list inside the workshops element.
                    WorkshopMgr.Save(xtw);
                    xtw.WriteEndElement();

                    //
                    // More dialog info (must follow workshops)
                    //
                    MessagesDlg.SaveIdeIsSettings(xtw);

                    // Other persistent stuff
                    SavePersistentSettings(xtw);

                    // Save when build tarballs were created
                    MakeMgr.SaveMakeTimes(xtw);

                    // The files under the top-level folder node are written last in the
                    // environment-only part.
                    SaveFolderFiles(xtw, _folderRef.Nodes);

                } // the end of if(xmlType == XmlType.Env)

                //=== Save the target-specific stuff ===

                for (int ind = 0; ind < 100; ind++)
                {
                    // GTT_GTM doesn't accept either cluster/channel as an index
                    string s = "";
                    GasketTargetType gtt = GasketTargetType.GTT_INVALID;
                    // Targets are read by index, starting at 0. The first non-zero result ends the
                    // loop, and no more than 100 targets are ever read.
                    var res = Gasket.GetTarget(ind, ref s, ref gtt);
                    // If ERROR, there are no more targets
                    if (res != 0)
                        break;
                    // Skip separate Cluster, Chan GTM defines
                    if (gtt == GasketTargetType.GTT_GTM && GtmClusterChanDisabledInDefine(s))
                        continue;

                    // A target without a matching tree structure is skipped silently. Nothing is
                    // started for it, so no element is left open.
                    TargetRootTreeNode tRoot = FindTargetStructure(s);
                    if (tRoot == null) continue;

                    xtw.WriteComment("=======================================================");
                    xtw.WriteComment("======    START TARGET-SPECIFIC SETTINGS        =======");
                    xtw.WriteStartElement("target");
                    xtw.WriteAttributeString("name", s);

                    // Save the settings/compiler stuff
                    foreach (GlobalSetting gs in tRoot._targetSettings)
                    {
                        // The target settings follow the same two-pass order as the global
                        // settings, with pass 0 for every setting before pass 1.
                        gs.Save(xtw, xmlType, 0);
                    }
                    foreach (GlobalSetting gs in tRoot._targetSettings)
                    {
                        gs.Save(xtw, xmlType, 1);
                    }

                    // Build and file information is written to the project file only. The
                    // environment file gets just the per-target settings.
                    if (xmlType == XmlType.Proj)
                    {
                        //
                        // Save the build folder stuff
                        //

                        // internal_bld xml
                        xtw.WriteStartElement("internal_build");
                        // internal_build always carries val. enabled is written only when building
                        // is off, so a missing enabled attribute means building is on.
                        SaveXmlBool(xtw, "val", tRoot.IsInternalBuild);
                        if (!tRoot.IsBuildEnabled)
                            SaveXmlBool(xtw, "enabled", false);
                        xtw.WriteEndElement();
                        
                        // obj_dir xml
                        if (!tRoot._objectPathName.IsDefault())
                        {
                            // The object directory and the smauto directory are written only when
                            // they differ from their defaults. Each path object writes its own
                            // content inside its element.
                            xtw.WriteStartElement("obj_dir");
                            tRoot._objectPathName.Save(xtw);
                            xtw.WriteEndElement();
                        }

                        // smAuto dir xml
                        if (!tRoot._smAutoCodePathName.IsDefault())
                        {
                            xtw.WriteStartElement("smauto_dir");
                            tRoot._smAutoCodePathName.Save(xtw);
                            xtw.WriteEndElement();
                        }

                        // tFilePair is reused for every file below. Each Open replaces the
                        // previous path, and each path is made relative to projName before it is
                        // written.
                        FileName tFilePair = new FileName();
                        // An internal build stores its link file and its pre-build and post-build
                        // batch files. An external build stores the executable instead.
                        if (tRoot.IsInternalBuild)
                        {
                            // link_src xml
                            tFilePair.Open(tRoot._linkTreeNode.GetFileName());
                            if (tFilePair.IsValidName())
                            {
                                tFilePair.MakeRelativePath(projName, tFilePair);
                                xtw.WriteStartElement("link_file");
                                xtw.WriteAttributeString("name", tFilePair.Read());
                                // The link file element carries the link node's settings as its
                                // content, after the name attribute.
                                SaveSettings(xtw, tRoot._linkTreeNode._settings);
                                xtw.WriteEndElement();
                            }

                            // pre build bat xml
                            tFilePair.Open(tRoot.GetBatchFileName(RunBatchType.PreBuild).Read());
                            if (tFilePair.IsValidName())
                            {
                                tFilePair.MakeRelativePath(projName, tFilePair);
                                xtw.WriteStartElement("pre_build_bat_file");
                                xtw.WriteAttributeString("name", tFilePair.Read());
                                xtw.WriteEndElement();
                            }

                            // post build bat xml
                            tFilePair.Open(tRoot.GetBatchFileName(RunBatchType.PostBuild).Read());
                            if (tFilePair.IsValidName())
                            {
                                tFilePair.MakeRelativePath(projName, tFilePair);
                                xtw.WriteStartElement("post_build_bat_file");
                                xtw.WriteAttributeString("name", tFilePair.Read());
                                xtw.WriteEndElement();
                            }
                        }
                        else
                        {
                            // exe xml
                            tFilePair.Open(tRoot._exeTreeNode.GetFileName());
                            if (tFilePair.IsValidName())
                            {
                                tFilePair.MakeRelativePath(projName, tFilePair);
                                xtw.WriteStartElement("executable_file");
                                xtw.WriteAttributeString("name", tFilePair.Read());
                                xtw.WriteEndElement();
                            }
                        }
                        // primary script xml
                        tFilePair.Open(tRoot._primaryScriptTreeNode.GetFileName());
                        // The primary script is always looked up. The startup script and vector
                        // nodes are checked for null first and are left out when absent.
                        if (tFilePair.IsValidName())
                        {
                            tFilePair.MakeRelativePath(projName, tFilePair);
                            xtw.WriteStartElement("primary_script_file");
                            xtw.WriteAttributeString("name", tFilePair.Read());
                            xtw.WriteEndElement();
                        }
                        // startup script xml
                        if (tRoot._startupScriptTreeNode != null)
                        {
                            tFilePair.Open(tRoot._startupScriptTreeNode.GetFileName());
                            if (tFilePair.IsValidName())
                            {
                                tFilePair.MakeRelativePath(projName, tFilePair);
                                xtw.WriteStartElement("startup_script_file");
                                xtw.WriteAttributeString("name", tFilePair.Read());
                                xtw.WriteEndElement();
                            }
                        }
                        // vector save xml
                        if (tRoot._vectorTreeNode != null)
                        {
                            tFilePair.Open(tRoot._vectorTreeNode.GetFileName());
                            if (tFilePair.IsValidName())
                            {
                                tFilePair.MakeRelativePath(projName, tFilePair);
                                xtw.WriteStartElement("vector_file");
                                xtw.WriteAttributeString("name", tFilePair.Read());
                                xtw.WriteEndElement();
                            }
                        }

                        // Save the source path
                        if (tRoot.IsInternalBuild)
                        {
                            // An internal build writes the files under its build folder. An
                            // external build writes the code batch file and its node's settings
                            // instead.
                            SaveFolderFiles(xtw, tRoot._folderBuild.Nodes);
                        }
                        else
                        {
                            // code bat xml 
                            tFilePair.Open(tRoot._consoleBatNode.GetFileName());
                            if (tFilePair.IsValidName())
                            {
                                tFilePair.MakeRelativePath(projName, tFilePair);
                                xtw.WriteStartElement("code_batch_file");
                                xtw.WriteAttributeString("name", MakeProjectRelative(tFilePair));
                                SaveSettings(xtw, tRoot._consoleBatNode._settings);
                                xtw.WriteEndElement();
                            }
                        }
                    }
                    // This closes the target element opened for the current target, before the
                    // closing comment banner.
                    xtw.WriteEndElement();
                    xtw.WriteComment("======    END TARGET-SPECIFIC SETTINGS          =======");
                    xtw.WriteComment("=======================================================");

                } // End of current-target block generation

                // This closes the user root element. Close then flushes the output and closes the
                // file.
                xtw.WriteEndElement(); // End of file
                xtw.Close();
            }
                
            catch (Exception ex)
            {
                Gasket.Error("Unable to save the project file. " + ex.Message);
            }

            return;
        }
    }
    // End of class ProjectFile : TabPageInfo, IDisposable
}
// End of namespace DevTool
