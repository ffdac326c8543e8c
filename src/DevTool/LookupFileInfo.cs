/*
 * Answers every question the program asks about a file type from two static tables, each holding
 * one row per UniversalFileType value at the index equal to that value. The static constructor
 * fills both tables and checks that rows and enum values line up, so the lookups can index the
 * tables by (int)fileType with no search. Some lookups work the other way: from a file extension,
 * project node kind or editor tab type back to a UniversalFileType, scanning a table in row order
 * so that the first matching row wins. RunInternalDiagnostics rechecks the tables at run time, and
 * the remaining methods build dialog filters, pick the product of the most recent project and
 * rename legacy project files.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace DevTool
{
    ///////////////////////////////////////////////////////////////////
    class LookupFileInfo
    {
        /// <summary>
        /// Two-valued column of the first table; the row's IsInRefFolderOk getter turns it into a
        /// bool, and IsAllowedInRefFolder reads that bool.
        /// </summary>
        public enum InRefFolderOk
        {
            Yes,
            No_,
        }

        /// <summary>
        /// Two-valued column of the first table, read back as a bool through IsViewableFile and
        /// compared against Program.IsViewableInDevTool_INIT_SAFE in RunInternalDiagnostics.
        /// </summary>
        public enum IsViewable
        {
            Yes,
            No_,
        }

        /// <summary>
        /// Two-valued column of the first table, read back as a bool through IsGenericTextFileType.
        /// </summary>
        public enum IsRawText
        {
            Yes,  // CyvaNia is derived from RawText.
            No_,  // CyvaNia is derived from JSon.
        }

        /// <summary>
        /// Each row of the first table has exactly one category. The Is... getters of
        /// FileTypeInfo_A test it, so a type cannot be both a primary and a startup script, for
        /// example.
        /// </summary>
        public enum Catagory
        {
            Project___,
            PriScript_,
            StaScript_,
            HighLvlSrc,
            AsmSource_,
            StaMachSrc,
            Image_____,
            Other_____,
        }

        /// <summary>
        /// Two-valued column of the second table, read back as a bool through IsTargetChild.
        /// </summary>
        public enum TargetChild
        {
            Yes,
            No_,
        }

        /// <summary>
        /// One row of the first table: category, suffixes, tree icon index and three flags for a
        /// single UniversalFileType. Rows are only built in the static constructor and never
        /// changed after that.
        /// </summary>
        private class FileTypeInfo_A
        {
            private UniversalFileType _fileType;
            public UniversalFileType GetFileType { get { return _fileType; } }

            private Catagory _catagory;
            /// <summary>
            /// The Is... getters compare the single stored category. A header (SourceH) is filed
            /// under Other_____, so IsSourceOrStateMachine is false for it, and
            /// IsSourceStateMachineOrHeaderFile adds it back by name.
            /// </summary>
            public bool IsProjectFile { get { return _catagory == Catagory.Project___; } }
            public bool IsPrimaryScriptFile { get { return _catagory == Catagory.PriScript_; } }
            public bool IsStartupScriptFile { get { return _catagory == Catagory.StaScript_; } }
            public bool IsAnyScriptFile { get { return IsPrimaryScriptFile || IsStartupScriptFile; } }
            public bool IsImageFile { get { return _catagory == Catagory.Image_____; } }
            public bool IsSourceOrStateMachine
            {
                get
                {
                    return _catagory == Catagory.StaMachSrc
                        || _catagory == Catagory.HighLvlSrc
                        || _catagory == Catagory.AsmSource_;
                }
            }
            public bool IsAssemblySource { get { return _catagory == Catagory.AsmSource_; } }

            private string[] _suffixes;
            /// <summary>
            /// Index 0 is the primary suffix, so every row must have at least one suffix or this
            /// getter throws. GetFileTypeFromExtension tries the primary suffixes of all rows
            /// before it tries any other suffix.
            /// </summary>
            public string PrimarySuffix { get { return _suffixes[0]; } }
            /// <summary>
            /// The stored array itself is returned, not a copy, so anything a caller writes into it
            /// changes the table for every later lookup.
            /// </summary>
            public string[] Suffixes { get { return _suffixes; } }

            /// <summary>
            /// Index of the icon shown for this type in the project tree. The tables only store and
            /// return the number; they never check it against an image list.
            /// </summary>
            private int _projectTreeNodeImageIndex;
            public int ProjectTreeNodeImageIndex { get { return _projectTreeNodeImageIndex; } }

            private InRefFolderOk _inRefFolderOk;
            public bool IsInRefFolderOk { get { return _inRefFolderOk == InRefFolderOk.Yes; } }

            private LookupFileInfo.IsViewable _isViewable;
            public bool IsViewable { get { return _isViewable == LookupFileInfo.IsViewable.Yes; } }

            private LookupFileInfo.IsRawText _isRawText;
            public bool IsRawText { get { return _isRawText == LookupFileInfo.IsRawText.Yes; } }

            // Constructor.
            public FileTypeInfo_A( UniversalFileType fileType, Catagory catagory, int projectTreeNodeImageIndex
                , string[] suffixes, InRefFolderOk inRefFolderOk, LookupFileInfo.IsViewable isViewable, LookupFileInfo.IsRawText isRawText
            )
            {
                _fileType = fileType;
                _catagory = catagory;
                _projectTreeNodeImageIndex = projectTreeNodeImageIndex;
                _inRefFolderOk = inRefFolderOk;
                _isViewable = isViewable;
                _isRawText = isRawText;

                _suffixes = suffixes;
            }
        }

        /// <summary>
        /// One row of the second table: description, editor tab type, GasketFileType, project node
        /// kind and target-child flag for a single UniversalFileType. It follows the same row order
        /// rule as the first table.
        /// </summary>
        private class FileTypeInfo_B
        {
            private UniversalFileType _universalType;
            public UniversalFileType GetFileType { get { return _universalType; } }

            private TargetChild _targetChild;
            public bool IsTargetChild { get { return _targetChild == TargetChild.Yes; } }

            private string _description;
            public string Description { get { return _description; } }

            private TabPageMgr.TabType _tabType;
            public TabPageMgr.TabType GetTabType { get { return _tabType; } }

            private GasketFileType _gasketType;
            public GasketFileType GasketFileType { get { return _gasketType; } }

            private ProjectFile.NodeType _projectNodeType;
            public ProjectFile.NodeType GetProjectNodeType { get { return _projectNodeType; } }

            public FileTypeInfo_B( UniversalFileType universalType, TargetChild targetChild, string description
                , TabPageMgr.TabType tabType, GasketFileType gasketType, ProjectFile.NodeType projectNodeType
            )
            {
                _universalType = universalType;
                _targetChild = targetChild;
                _description = description;
                _tabType = tabType;
                _gasketType = gasketType;
                _projectNodeType = projectNodeType;
            }
        }

        /// <summary>
        /// Both tables are indexed by (int)UniversalFileType. Row i must describe enum value i, and
        /// the static constructor checks this before any lookup can run.
        /// </summary>
        private static List<FileTypeInfo_A> _fileTypeInfoList_A = new List<FileTypeInfo_A>();
        private static List<FileTypeInfo_B> _fileTypeInfoList_B = new List<FileTypeInfo_B>();

        /// <summary>
        /// Runs once, before the class is first used. Rows are added in call order, so every Add_A
        /// and Add_B call must appear in the same order as the UniversalFileType values. A new enum
        /// value therefore needs a row in each list at its matching position, or the checks at the
        /// end report a fatal bug.
        /// </summary>
        static LookupFileInfo()
        {
            // IDE PROJECT FILES

            Add_A( InRefFolderOk.Yes, IsViewable.No_, IsRawText.No_, Catagory.Other_____, UniversalFileType.Invalid, new string[] { "" }, 24);
            // Each project type has its own suffix. The legacy row below holds three suffixes, and
            // only its first one is primary.
            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Project___, UniversalFileType.ProjectETpu, new string[] { "ETpuIdeProj" }, 24);
            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Project___, UniversalFileType.ProjectCpu32, new string[] { "Cpu32IdeProj" }, 24);
            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Project___, UniversalFileType.ProjectMc33816, new string[] { "Spd816IdeProj" }, 24);
            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Project___, UniversalFileType.ProjectGtm, new string[] { "GtmIdeProj" }, 24);
            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Project___, UniversalFileType.ProjectFullSys, new string[] { "FullSysIdeProj" }, 24);
            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Project___, UniversalFileType.ProjectLegacy, new string[] { "ETpuSimProject", "Sim32Project", "ETpuSysSimProject" }, 24 );
            // Mtdt build files can be viewed, but they may not be placed in a reference folder.
            Add_A( InRefFolderOk.No_, IsViewable.Yes, IsRawText.No_, Catagory.Other_____, UniversalFileType.MtdtBuild, new string[] { "MtdtBuild" }, 1 );

            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.Other_____, UniversalFileType.ConsoleBat, new string[] { "bat" }, 11 );

            // SCRIPTS

            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.PriScript_, UniversalFileType.PrimaryScriptETpu, new string[] { "ETpuCommand" }, 6);
            // Primary and startup scripts of the same product share one suffix, such as
            // "ETpuCommand". Extension lookup always stops at the primary script row, which comes
            // first, so a startup script can never be found from its extension alone.
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.PriScript_, UniversalFileType.PrimaryScriptCpu32, new string[] { "Cpu32Command" }, 6);
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.PriScript_, UniversalFileType.PrimaryScriptMc33816, new string[] { "Spd816Command" }, 6);
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.PriScript_, UniversalFileType.PrimaryScriptGtm, new string[] { "GtmCommand" }, 6);

            // Startup script rows repeat the primary script suffixes; only their category
            // (StaScript_) and tree icon index tell them apart.
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.StaScript_, UniversalFileType.StartupScriptETpu, new string[] { "ETpuCommand" }, 7);
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.StaScript_, UniversalFileType.StartupScriptCpu32, new string[] { "Cpu32Command" }, 7);
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.StaScript_, UniversalFileType.StartupScriptMc33816, new string[] { "Spd816Command" }, 7);
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.StaScript_, UniversalFileType.StartupScriptGtm, new string[] { "GtmCommand" }, 7);

            // "vec" is a secondary suffix, so it matches only in the second pass of
            // GetFileTypeFromExtension, after no primary suffix has matched.
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.Other_____, UniversalFileType.Vector, new string[] { "vector", "vec" }, 8);

            // STATE MACHINE

            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.StaMachSrc, UniversalFileType.StateMachineETpu, new string[] { "ETpuSmXml", "smc" }, 24);
            // The eTPU state machine row also accepts "smc" as a secondary suffix; the MC33816 row
            // has just one suffix.
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.StaMachSrc, UniversalFileType.StateMachineSpd816, new string[] { "Spd816SmXml" }, 24);

            // SOURCE CODE

            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.HighLvlSrc, UniversalFileType.SourceC, new string[] { "c", "cpp", "CETpu" }, 20);

            // Assembly rows share a category, so IsAsmFile is true for all four. The Cpu32 row is
            // the only one that is not viewable.
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.AsmSource_, UniversalFileType.SourceAsmETpu, new string[] { "sta" }, 21);
            Add_A( InRefFolderOk.Yes, IsViewable.No_, IsRawText.No_, Catagory.AsmSource_, UniversalFileType.SourceAsmCpu32, new string[] { "s68", "S" }, 21);
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.AsmSource_, UniversalFileType.SourceAsm816, new string[] { "psc", "dfi" }, 21);
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.AsmSource_, UniversalFileType.SourceAsmGtm, new string[] { "mcs" }, 21);

            // Headers are raw text, unlike the C source row above. Their category is Other_____,
            // which keeps them out of IsSourceOrStateMachine.
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.Yes, Catagory.Other_____, UniversalFileType.SourceH, new string[] { "h", "hpp", "HETpu" }, 23);

            // BUILD EXE

            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Other_____, UniversalFileType.InternalBuildExe, new string[] { "elf", "coff" }, 10);
            // "elf" and "coff" also appear on the internal build row just above, which comes
            // first. A file ending in ".elf" therefore resolves to InternalBuildExe, and only
            // "cod" or "McsLog" resolve to ExternalBuildExe.
            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Other_____, UniversalFileType.ExternalBuildExe, new string[] { "cod", "elf", "coff", "McsLog" }, 10);

            // GENERIC TEXT FILES

            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.Yes, Catagory.Other_____, UniversalFileType.Text, new string[] { "txt", "lst", "map", "report", "def", "gnu", "log" }, 24);

            // GENERATED LOGS
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.Yes, Catagory.Other_____, UniversalFileType.CodeCoverageStatsReport, new string[] { "coverage" }, 24 );
            // Generated report and log rows are raw text and viewable, each with its own single
            // suffix.
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.Yes, Catagory.Other_____, UniversalFileType.CodeLoadReport, new string[] { "CodeReport" }, 24);
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.Yes, Catagory.Other_____, UniversalFileType.SymbolTableReport, new string[] { "SymTable" }, 24);
            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.Yes, Catagory.Other_____, UniversalFileType.TraceLog, new string[] { "trace" }, 24);

            // IMAGE FILES

            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Image_____, UniversalFileType.ImagePng, new string[] { "png" }, 24 );
            // Image rows may not be placed in a reference folder and cannot be viewed; IsImageFile
            // picks them out by category.
            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Image_____, UniversalFileType.ImageBmp, new string[] { "bmp" }, 24 );
            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Image_____, UniversalFileType.ImageJpg, new string[] { "jpg", "jpeg" }, 24 );
            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Image_____, UniversalFileType.ImageGif, new string[] { "gif" }, 24 );
            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Image_____, UniversalFileType.ImageEmf, new string[] { "emf" }, 24 );

            Add_A( InRefFolderOk.Yes, IsViewable.Yes, IsRawText.No_, Catagory.Other_____, UniversalFileType.Html, new string[] { "html", "htm" }, 25 );

            Add_A( InRefFolderOk.No_, IsViewable.No_, IsRawText.No_, Catagory.Other_____, UniversalFileType.Circuit, new string[] { "CircuitXml" }, 24);

            // Additional settings for the "FileType enumeration"
            Add_B( TargetChild.No_, UniversalFileType.Invalid, "", TabPageMgr.TabType.Invalid, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid);
            // The second table starts with the Invalid row at index 0. TabToUFT and
            // ProjectNode2UFT scan from the top, so an Invalid tab or node type maps back to
            // UniversalFileType.Invalid here.
            Add_B( TargetChild.No_, UniversalFileType.ProjectETpu, "Project", TabPageMgr.TabType.Project, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid);
            Add_B( TargetChild.No_, UniversalFileType.ProjectCpu32, "Project", TabPageMgr.TabType.Project, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid);
            Add_B( TargetChild.No_, UniversalFileType.ProjectMc33816, "Project", TabPageMgr.TabType.Project, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid);
            Add_B( TargetChild.No_, UniversalFileType.ProjectGtm, "Project", TabPageMgr.TabType.Project, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid);
            Add_B( TargetChild.No_, UniversalFileType.ProjectFullSys, "Project", TabPageMgr.TabType.Project, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid);
            // All project rows share TabType.Project. TabToUFT(Project) therefore returns
            // ProjectETpu, the first of them, and never the others.
            Add_B( TargetChild.No_, UniversalFileType.ProjectLegacy, "Legacy Project", TabPageMgr.TabType.Project, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid);
            // Project rows above use node type Invalid, so they never answer a node-type lookup;
            // the Mtdt build has its own node kind.
            Add_B( TargetChild.No_, UniversalFileType.MtdtBuild, "Mtdt Build", TabPageMgr.TabType.Invalid, GasketFileType.GFT_MtdtBuild, ProjectFile.NodeType.MtdtBuild );

            Add_B( TargetChild.Yes, UniversalFileType.ConsoleBat, "Console Batch", TabPageMgr.TabType.Invalid, GasketFileType.GFT_INVALID, ProjectFile.NodeType.ConsoleBat );

            // The four primary script rows share NodeType.PrimaryScript and TabType.Script. A
            // reverse lookup by either returns PrimaryScriptETpu, because it is the first match.
            Add_B( TargetChild.Yes, UniversalFileType.PrimaryScriptETpu, "Primary Script Commands", TabPageMgr.TabType.Script, GasketFileType.GFT_PrimaryScript, ProjectFile.NodeType.PrimaryScript);
            Add_B( TargetChild.Yes, UniversalFileType.PrimaryScriptCpu32, "Primary Script Commands", TabPageMgr.TabType.Script, GasketFileType.GFT_PrimaryScript, ProjectFile.NodeType.PrimaryScript);
            Add_B( TargetChild.Yes, UniversalFileType.PrimaryScriptMc33816, "Primary Script Commands", TabPageMgr.TabType.Script, GasketFileType.GFT_PrimaryScript, ProjectFile.NodeType.PrimaryScript);
            Add_B( TargetChild.Yes, UniversalFileType.PrimaryScriptGtm, "Primary Script Commands", TabPageMgr.TabType.Script, GasketFileType.GFT_PrimaryScript, ProjectFile.NodeType.PrimaryScript);
            Add_B( TargetChild.Yes, UniversalFileType.StartupScriptETpu, "Startup Script Commands", TabPageMgr.TabType.Script, GasketFileType.GFT_StartupScript, ProjectFile.NodeType.StartupScript );
            Add_B( TargetChild.Yes, UniversalFileType.StartupScriptCpu32, "Startup Script Commands", TabPageMgr.TabType.Script, GasketFileType.GFT_StartupScript, ProjectFile.NodeType.StartupScript );
            Add_B( TargetChild.Yes, UniversalFileType.StartupScriptMc33816, "Startup Script Commands", TabPageMgr.TabType.Script, GasketFileType.GFT_StartupScript, ProjectFile.NodeType.StartupScript );
            Add_B( TargetChild.Yes, UniversalFileType.StartupScriptGtm, "Startup Script Commands", TabPageMgr.TabType.Script, GasketFileType.GFT_StartupScript, ProjectFile.NodeType.StartupScript );
            // The vector row is the only one with TabType.Vector and NodeType.Vector, so both
            // reverse lookups return it.
            Add_B( TargetChild.Yes, UniversalFileType.Vector, "Vector", TabPageMgr.TabType.Vector, GasketFileType.GFT_Vector, ProjectFile.NodeType.Vector);
            // State machine and source rows use NodeType.FolderChildFile. ProjectNode2UFT does not
            // scan the table for that node type but goes by the file's extension instead.
            Add_B( TargetChild.Yes, UniversalFileType.StateMachineETpu, "eTPU State Machine", TabPageMgr.TabType.StateMachine, GasketFileType.GFT_StateMachine, ProjectFile.NodeType.FolderChildFile);
            Add_B( TargetChild.Yes, UniversalFileType.StateMachineSpd816, "MC33816 State Machine", TabPageMgr.TabType.StateMachine, GasketFileType.GFT_StateMachine, ProjectFile.NodeType.FolderChildFile);
            // SourceC is the first row with TabType.Source, so TabToUFT(Source) returns SourceC.
            Add_B( TargetChild.Yes, UniversalFileType.SourceC, "'C' Source Code", TabPageMgr.TabType.Source, GasketFileType.GFT_Source, ProjectFile.NodeType.FolderChildFile );
            Add_B( TargetChild.Yes, UniversalFileType.SourceAsmETpu, "Assembly", TabPageMgr.TabType.Source, GasketFileType.GFT_Source, ProjectFile.NodeType.FolderChildFile );
            Add_B( TargetChild.Yes, UniversalFileType.SourceAsmCpu32, "Assembly", TabPageMgr.TabType.Source, GasketFileType.GFT_Source, ProjectFile.NodeType.FolderChildFile );
            Add_B( TargetChild.Yes, UniversalFileType.SourceAsm816, "MC33816 Assembly", TabPageMgr.TabType.Source, GasketFileType.GFT_Source, ProjectFile.NodeType.FolderChildFile );
            Add_B( TargetChild.Yes, UniversalFileType.SourceAsmGtm, "GTM Assembly", TabPageMgr.TabType.Source, GasketFileType.GFT_Source, ProjectFile.NodeType.FolderChildFile );
            // The header has TargetChild.No_ and no gasket type, unlike the source rows before it.
            Add_B( TargetChild.No_, UniversalFileType.SourceH, "'H' Header", TabPageMgr.TabType.Source, GasketFileType.GFT_INVALID, ProjectFile.NodeType.FolderChildFile );
            Add_B( TargetChild.Yes, UniversalFileType.InternalBuildExe, "Internally-Built Executable", TabPageMgr.TabType.Invalid, GasketFileType.GFT_Exe, ProjectFile.NodeType.InternalBuildExe );
            Add_B( TargetChild.Yes, UniversalFileType.ExternalBuildExe, "Externally-Build Executable", TabPageMgr.TabType.Invalid, GasketFileType.GFT_Exe, ProjectFile.NodeType.ExternalBuildExe );
            // The text and report rows are folder children with no tab type. The report rows each
            // carry their own GasketFileType for UFTToGasket.
            Add_B( TargetChild.No_, UniversalFileType.Text, "Text", TabPageMgr.TabType.Invalid, GasketFileType.GFT_INVALID, ProjectFile.NodeType.FolderChildFile );
            Add_B( TargetChild.No_, UniversalFileType.CodeCoverageStatsReport, "Code Coverage Statistics", TabPageMgr.TabType.Invalid, GasketFileType.GFT_CodeCoverageStats, ProjectFile.NodeType.FolderChildFile );
            Add_B( TargetChild.No_, UniversalFileType.CodeLoadReport, "Code Load Report", TabPageMgr.TabType.Invalid, GasketFileType.GFT_CodeLoad, ProjectFile.NodeType.FolderChildFile );
            Add_B( TargetChild.No_, UniversalFileType.SymbolTableReport, "Symbol Table Report", TabPageMgr.TabType.Invalid, GasketFileType.GFT_SymbolTable, ProjectFile.NodeType.FolderChildFile );
            Add_B( TargetChild.No_, UniversalFileType.TraceLog, "Trace Log", TabPageMgr.TabType.Invalid, GasketFileType.GFT_TraceBuffer, ProjectFile.NodeType.FolderChildFile );
            // Image rows have no tab, gasket or node type, so no reverse lookup can return them.
            Add_B( TargetChild.No_, UniversalFileType.ImagePng, "Portable Network Graphics", TabPageMgr.TabType.Invalid, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid );
            Add_B( TargetChild.No_, UniversalFileType.ImageBmp, "Bitmap", TabPageMgr.TabType.Invalid, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid );
            Add_B( TargetChild.No_, UniversalFileType.ImageJpg, "Joint Photographic Experts Group", TabPageMgr.TabType.Invalid, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid );
            Add_B( TargetChild.No_, UniversalFileType.ImageGif, "Graphics Interchange Format", TabPageMgr.TabType.Invalid, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid );
            Add_B( TargetChild.No_, UniversalFileType.ImageEmf, "Enhanced Meta", TabPageMgr.TabType.Invalid, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid );
            Add_B( TargetChild.No_, UniversalFileType.Html, "Hypertext Markup Language", TabPageMgr.TabType.Html, GasketFileType.GFT_INVALID, ProjectFile.NodeType.FolderChildFile );
            // Circuit is the only row with TabType.Circuit, so TabToUFT(Circuit) returns it.
            Add_B( TargetChild.No_, UniversalFileType.Circuit, "Circuit XML", TabPageMgr.TabType.Circuit, GasketFileType.GFT_INVALID, ProjectFile.NodeType.Invalid );

            // Make sure every entry of the enumeration got put into each of these tables.
            int monotChecker = 0;
            // Walks the enum in value order. Example: if the enum held values 0, 1 and 3, the
            // third step would find 3 where 2 was expected and report a non-monotonic enum.
            foreach (UniversalFileType ft in Enum.GetValues(typeof(UniversalFileType)))
            {
                if ((int)ft != monotChecker)
                {
                    Gasket.FatalBug( "non-monotonic FileType enumeration, LookupFileInfo: " + ft.ToString() );
                }

                // Row i of each table must carry enum value i. A missing or misplaced Add call
                // shifts every later row and fails here at the first shifted row.
                if (_fileTypeInfoList_A[monotChecker].GetFileType != ft)
                {
                    Gasket.FatalBug( "LookupFileInfo:  Missing entry from FIRST table, LookupFileInfo: " + ft.ToString() );
                }
                if (_fileTypeInfoList_B[monotChecker].GetFileType != ft)
                {
                    Gasket.FatalBug( "Missing entry from SECOND table, LookupFileInfo: " + ft.ToString() );
                }

                // After the loop this holds the number of enum values. The checks below compare it
                // with each table's row count, which catches rows left over past the last enum
                // value.
                ++monotChecker;
            }

            // Make sure these tables are not bigger than the enumeration.
            if (monotChecker != _fileTypeInfoList_A.Count)
                Gasket.FatalBug( "Extra entries in the FIRST FileTypeInfo table" );
            // With 40 enum values, each table must hold exactly 40 rows; a 41st row in either
            // table is reported here.
            if (monotChecker != _fileTypeInfoList_B.Count)
                Gasket.FatalBug( "Extra entries in the SECOND FileTypeInfo table" );
        }

        /// <summary>
        /// Only adds a row; the position in the table comes entirely from call order, and the
        /// static constructor checks that order.
        /// </summary>
        private static void Add_A( InRefFolderOk irfo, IsViewable isViewable, IsRawText isRawText, Catagory catagory, UniversalFileType t, string[] suffixes, int nodeImage)
        {
            _fileTypeInfoList_A.Add( new FileTypeInfo_A( t, catagory, nodeImage, suffixes, irfo, isViewable, isRawText ) );
        }

        /// <summary>
        /// The argument order differs from the FileTypeInfo_B constructor: targetChild comes first
        /// here and second there. The call passes each value to its matching parameter.
        /// </summary>
        private static void Add_B( TargetChild targetChild, UniversalFileType fileType, string fileDescription, TabPageMgr.TabType tabType
            , GasketFileType gasketFileType, ProjectFile.NodeType nodeType
        )
        {
            _fileTypeInfoList_B.Add( new FileTypeInfo_B( fileType, targetChild, fileDescription, tabType, gasketFileType, nodeType ) );
        }

        /// <summary>
        /// Runtime self-check of the tables. It reports through Gasket.FatalBug and returns
        /// nothing. It rebuilds file names from each suffix, runs them through the extension
        /// lookup, and compares viewability with Program.IsViewableInDevTool_INIT_SAFE.
        /// </summary>
        public static void RunInternalDiagnostics()
        {
            // Make sure this single table has all entries in the same order as the enum.
            foreach (UniversalFileType ft in Enum.GetValues(typeof(UniversalFileType)))
            {
                // Every enum value must index a row of the first table, so the row count must be
                // greater than the value.
                if (_fileTypeInfoList_A.Count <= (int)ft || _fileTypeInfoList_A.Count <= (int) ft)
                    Gasket.FatalBug( "In LookupFileTypeInfo, missing: " + ft.ToString() );
            }

            // Second set of diagnostics.
            foreach (FileTypeInfo_A fti in _fileTypeInfoList_A)
            {
                // Every suffix of every row must lead back to that row, except where an earlier
                // row with the same suffix wins the first match. This applies to the external
                // build exe against the internal one, and to each startup script against its
                // primary script.
                foreach (string suffix in fti.Suffixes)
                {
                    var dummyFile = new FileName( @"C:\Temp\Happy.txt" );
                    // Swaps the extension of a fixed dummy path for the suffix under test, so only
                    // the suffix decides the lookup below. The path's directory and base name take
                    // no part in it.
                    dummyFile.MakeNewExtension( dummyFile, suffix );
                    UniversalFileType calculatedType = GetFileTypeFromExtension( dummyFile );

                    if (calculatedType != fti.GetFileType)
                    {
                        if (!( (calculatedType == UniversalFileType.InternalBuildExe && fti.GetFileType == UniversalFileType.ExternalBuildExe)
                            || (calculatedType == UniversalFileType.PrimaryScriptETpu && fti.GetFileType == UniversalFileType.StartupScriptETpu)
                            || (calculatedType == UniversalFileType.PrimaryScriptCpu32 && fti.GetFileType == UniversalFileType.StartupScriptCpu32)
                            || (calculatedType == UniversalFileType.PrimaryScriptMc33816 && fti.GetFileType == UniversalFileType.StartupScriptMc33816)
                            || (calculatedType == UniversalFileType.PrimaryScriptGtm && fti.GetFileType == UniversalFileType.StartupScriptGtm)
                            ))
                        {
                            // Reached when a suffix resolves to a different type and the pair is
                            // not one of the expected shared-suffix pairs listed above. Example:
                            // adding "txt" to an image row would send ".txt" files to Text, which
                            // comes earlier, and fail here.
                            Gasket.FatalBug( "Internal diagnostic failure: primary file suffix matches:" );
                        }
                    }
                }
            }

            // Test-1:  Make sure we didn't miss any existing file suffixes.
            // One might hope that someone accidentally deletes an entry this way,
            // hopefully before a customer service problem results.
            string[] originalSuffixList =
            {
                "ETpuIdeProj",
                "Cpu32IdeProj",
                "Spd816IdeProj",
                "FullSysIdeProj",

                "elf", "cod", "coff", "McsLog", "MtdtBuild", "bat",

                "ETpuCommand", "Cpu32Command", "Spd816Command", "vector", "vec",
                "CircuitXml",

                "ETpuSmXml", "smc", "Spd816SmXml",

                "c", "cpp", "sta", "dfi", "psc", "h", "hpp",

                "coverage",   "CodeReport", "SymTable", "trace",

                "png", "bmp", "jpg", "jpeg", "gif", "emf", "html", "htm",

                "txt", "lst", "map", "report", "def", "gnu", "log"
            };
            // The hard-coded list above must be a subset of the suffixes the table supports, so
            // removing a suffix from a row is reported here. Adding new suffixes is not.
            List<string> allSupportedSuffixes = GetAllSupportedSuffixesDbg();
            foreach (string ss in originalSuffixList)
            {
                // IndexOf compares with exact case, so each entry of the hard-coded list must
                // match the table's spelling exactly.
                if (allSupportedSuffixes.IndexOf( ss ) < 0)
                    Gasket.FatalBug( "Missing from the original file suffix list" );
            }

            // Test-2:  Make sure results of any FileTypeInfo() function returns the same
            // old results.
            foreach (string ssuffix in allSupportedSuffixes)
            {
                // Builds a test file for each distinct suffix in the table, the same way as the
                // suffix check above.
                var dummyFile = new FileName( @"C:\Temp\Happy.txt" );
                dummyFile.MakeNewExtension( dummyFile, ssuffix );

                UniversalFileType tOld = GetFileTypeFromExtension( dummyFile );
                UniversalFileType tNew = GetFileTypeFromExtension( dummyFile );
                if (tOld != tNew)
                    Gasket.FatalBug( "Old file GetFileType() versus new GetFileType() mismatches" );

                // The row's IsViewable flag must agree with Program.IsViewableInDevTool_INIT_SAFE
                // for every supported suffix. Changing a viewable flag in the first table means
                // changing that function to match.
                bool bOld = Program.IsViewableInDevTool_INIT_SAFE( dummyFile );
                bool bNew = IsViewableFile( tNew );
                if (bOld != bNew)
                    Gasket.FatalBug( "Old IsViewableFile() versus new IsViewableFile() mismatches" );

                bool bitMapOld = Program.IsViewableInDevTool_INIT_SAFE( dummyFile ); 
                bool bitMapNew = IsViewableFile( tNew );
                if (bitMapNew != bitMapOld)
                {
                    Gasket.FatalBug( "   'LookupFileTypeInfo.IsViewable()' mismatches 'FileName.IsViewableInDevTool()'" + Environment.NewLine
                        + "   FILE:  " + dummyFile.Name + Environment.NewLine
                        + "   TYPE:  " + tNew.ToString() + Environment.NewLine);
                }
            }

            // Walks every enum value and calls the category lookups on each. A missing row would
            // throw an index error here, since these lookups index the table directly.
            foreach (UniversalFileType tNew in Enum.GetValues(typeof(UniversalFileType)))
            {
                bool bOld = IsSourceOrStateMachineFile( tNew );
                bool bNew = IsSourceOrStateMachineFile( tNew );
                if (bOld != bNew)
                    Gasket.FatalBug( "Old file IsSourceFile() versus new IsSourceFile() mismatches" );

                if (IsPrimaryScriptFile( tNew ) != IsPrimaryScriptFile( tNew ))
                    Gasket.FatalBug( "Image File mismatches: " + tNew.ToString() );
            }
        }

        /// <summary>
        /// Collects every suffix from every row of the first table, once each. Example: "elf"
        /// appears on both build exe rows but is added only once. The duplicate test uses exact
        /// case, and the result is sorted.
        /// </summary>
        private static List<string> GetAllSupportedSuffixesDbg()
        {
            var retVal = new List<string>();
            foreach (FileTypeInfo_A fti in _fileTypeInfoList_A)
            {
                foreach (string sfx in fti.Suffixes)
                {
                    if (retVal.IndexOf(sfx) < 0)
                        retVal.Add( sfx );
                }
            }

            retVal.Sort();
            return retVal;
        }

        ///////////////////////////////////////////////////////////////////////
        // "GENERAL-PURPOSE" APPLICATION STYLE FUNCTIONS.

        public static string[] GetSuffixes( UniversalFileType fileType )
        {
            // Returns the row's own array, with the primary suffix at index 0.
            return _fileTypeInfoList_A[(int)fileType].Suffixes;
        }

        /// <summary>
        /// Takes the extension of the name and matches it without regard to case. Example: "MAIN.C"
        /// gives SourceC from the primary "c". "x.smc" matches no primary suffix, then matches the
        /// secondary "smc" of StateMachineETpu in the second pass.
        /// </summary>
        public static UniversalFileType GetFileTypeFromExtension( FileName fileName )
        {
            // Try primary suffixes first.
            foreach (FileTypeInfo_A fti in _fileTypeInfoList_A)
            {
                // First pass: only the primary suffix of each row, in row order, so a primary
                // suffix always beats another row's secondary suffix.
                if (AshUtil.StrEqualsCaseIgnore( fileName.Extension, fti.PrimarySuffix ))
                    return fti.GetFileType;
            }

            // Second-tier check, less commonly used suffices.
            foreach (FileTypeInfo_A fti in _fileTypeInfoList_A)
            {
                // Second pass: every suffix of each row, in row order, so among shared suffixes
                // the earlier row wins.
                foreach (string secondarySfx in fti.Suffixes)
                {
                    if (AshUtil.StrEqualsCaseIgnore( fileName.Extension, secondarySfx ))
                        return fti.GetFileType;
                }
            }

            // Reached when no suffix of any row matches the extension.
            return UniversalFileType.Invalid;
        }

        /// <summary>
        /// Builds one "description |*.suffix" entry for a file dialog filter. Example for SourceC
        /// with secondary suffixes: "'C' Source Code |*.c;*.cpp;*.CETpu". Without them it is "'C'
        /// Source Code |*.c".
        /// </summary>
        public static string MakeDialogSearchString( UniversalFileType fileType, bool isIncludeSecondarySuffixes )
        {
            string desc = Description( fileType );

            string suffix = PrimarySuffix( fileType );
            // The description becomes part of the format string, so a description containing "{"
            // or "}" would break String.Format here. None in the second table does.
            string retVal = String.Format( desc + " |*.{0}", suffix );

            if (isIncludeSecondarySuffixes)
            {
                foreach (string sfx in _fileTypeInfoList_A[(int)fileType].Suffixes)
                {
                    // Skips the primary suffix, already written above, comparing without regard to
                    // case so it is not listed twice.
                    if (!AshUtil.StrEqualsCaseIgnore( sfx, suffix ))
                        retVal += ";*." + sfx;
                }
            }

            return retVal;
        }

        public static bool IsAllowedInRefFolder( UniversalFileType fileType )
        {
            // Only rows marked InRefFolderOk.Yes return true: for example scripts, sources,
            // headers, text and HTML, but not projects, build executables, images or circuits.
            return _fileTypeInfoList_A[(int)fileType].IsInRefFolderOk;
        }

        public static string PrimarySuffix( UniversalFileType fileType )
        {
            return _fileTypeInfoList_A[(int)fileType].PrimarySuffix;
        }

        public static string Description( UniversalFileType fileType )
        {
            // The description comes from the second table, while suffixes and flags come from the
            // first; both are indexed the same way.
            return _fileTypeInfoList_B[(int)fileType].Description;
        }

        public static bool IsPrimaryScriptFile( UniversalFileType fileType )
        {
            return _fileTypeInfoList_A[(int)fileType].IsPrimaryScriptFile;
        }

        public static bool IsTargetChild( UniversalFileType fileType )
        {
            return _fileTypeInfoList_B[(int)fileType].IsTargetChild;
        }

        public static bool IsStartupScriptFile( UniversalFileType fileType )
        {
            return _fileTypeInfoList_A[(int)fileType].IsStartupScriptFile;
        }

        public static bool IsAnyScriptFile( UniversalFileType fileType )
        {
            return _fileTypeInfoList_A[(int)fileType].IsAnyScriptFile;
        }

        public static bool IsSourceOrStateMachineFile( UniversalFileType fileType )
        {
            return _fileTypeInfoList_A[(int)fileType].IsSourceOrStateMachine;
        }

        public static bool IsAsmFile( UniversalFileType fileType )
        {
            return _fileTypeInfoList_A[(int)fileType].IsAssemblySource;
        }

        public static bool IsSourceStateMachineOrHeaderFile( UniversalFileType fileType )
        {
            // Adds SourceH by name, because its category is Other_____ and
            // IsSourceOrStateMachineFile leaves it out.
            return IsSourceOrStateMachineFile( fileType ) || fileType == UniversalFileType.SourceH;
        }

        // CyvaNia is derived from "Raw Text", Json is the alternative.
        public static bool IsGenericTextFileType( UniversalFileType fileType )
        {
            // True for rows marked IsRawText.Yes: headers, generic text, and the report and trace
            // log rows.
            return _fileTypeInfoList_A[(int)fileType].IsRawText;
        }

        public static bool IsProjectFile( UniversalFileType fileType )
        {
            return _fileTypeInfoList_A[(int)fileType].IsProjectFile;
        }

        /// <summary>
        /// Lists the suffixes of all current project types in row order: ETpuIdeProj, Cpu32IdeProj,
        /// Spd816IdeProj, GtmIdeProj and FullSysIdeProj. The three legacy suffixes are left out.
        /// </summary>
        public static List<string> GetDevToolProjectSuffixList()
        {
            var retVal = new List<string>();
            foreach (FileTypeInfo_A fti in _fileTypeInfoList_A)
            {
                if (fti.IsProjectFile && fti.GetFileType != UniversalFileType.ProjectLegacy)
                {
                    foreach (string suff in fti.Suffixes)
                        retVal.Add( suff );
                }
            }

            return retVal;
        }

        public static bool IsImageFile( UniversalFileType fileType )
        {
            return _fileTypeInfoList_A[(int)fileType].IsImageFile;
        }

        public static int GetProjectTreeNodeImageIndex( UniversalFileType fileType )
        {
            return _fileTypeInfoList_A[(int)fileType].ProjectTreeNodeImageIndex;
        }

        public static GasketFileType UFTToGasket( UniversalFileType fileType )
        {
            return _fileTypeInfoList_B[(int)fileType].GasketFileType;
        }

        public static bool IsViewableFile( UniversalFileType fileType )
        {
            return _fileTypeInfoList_A[(int)fileType].IsViewable;
        }

        public static ProjectFile.NodeType GetProjectNodeFromFileType( UniversalFileType fileType )
        {
            return _fileTypeInfoList_B[(int)fileType].GetProjectNodeType;
        }

        public static UniversalFileType GetLastProjectFileType()
        {
            // The project type is derived from the product that GetLastProductType chooses, so it
            // follows that method's default when no recent project is found.
            return LookupProductsInfo.ProjectFileType( GetLastProductType() );
        }

        public static ProductType GetLastProductType()
        {
            // Try to get a project file from the most recently used list.
            var history = new MostRecentlyUsed();
            // Goes through the recent-project list in the order the list returns and takes the
            // first entry whose extension is a current project type. Example: if a ".Sim32Project"
            // entry comes before a ".GtmIdeProj" entry, the legacy one is passed over and the GTM
            // product is returned.
            var mruList = history.GetMostRecentProjectList();

            // Default product, returned when the list is empty or holds only legacy or non-project
            // file names.
            ProductType retVal = ProductType.ETpuIde___;
            foreach (string mru in mruList)
            {
                var fn = new FileName( mru );
                UniversalFileType fileType = GetFileTypeFromExtension( fn );
                if (IsProjectFile( fileType ) && fileType != UniversalFileType.ProjectLegacy)
                {
                    retVal = LookupProductsInfo.GetProductTypeFromProjectFileType( fileType );
                    break;
                }
            }

            return retVal;
        }

        public static bool IsSearchableIncludeFileSuffix( FileName fileName )
        {
            // Because the type comes from the extension, ".cpp" and ".hpp" count as well, via
            // SourceC and SourceH. Startup script suffixes resolve to primary script types, which
            // IsAnyScriptFile also accepts.
            UniversalFileType fileType = GetFileTypeFromExtension( fileName );

            // The accepted set is C source, eTPU and MC33816 assembly, headers, any script and
            // vector files. Cpu32 and GTM assembly types are not in the list.
            return fileType == UniversalFileType.SourceC
                || fileType == UniversalFileType.SourceAsmETpu
                || fileType == UniversalFileType.SourceAsm816
                || fileType == UniversalFileType.SourceH
                || IsAnyScriptFile( fileType )
                || IsVectorFile( fileType );
        }

        /// <summary>
        /// Works straight from the extension, ignoring case, and does not use the tables. Any
        /// extension other than the six tested here yields "Unknown"; for example ".cpp" is
        /// "Unknown" even though the table maps it to SourceC.
        /// </summary>
        public static string FileTypeTextFromFileSuffix( FileName fileName )
        {
            string retVal = "Unknown";
            if (AshUtil.StrEqualsCaseIgnore( "STA", fileName.Extension ))
                retVal = "ETpu Assembly";
            else if (AshUtil.StrEqualsCaseIgnore( "c", fileName.Extension ))
                retVal = "'c' Source:";
            else if (AshUtil.StrEqualsCaseIgnore( "SMC", fileName.Extension ))
                retVal = "State Machine";
            else if (AshUtil.StrEqualsCaseIgnore( "DFI", fileName.Extension ))
                retVal = "Direct Fuel Injection";
            else if (AshUtil.StrEqualsCaseIgnore( "PSC", fileName.Extension ))
                retVal = "Programmable Solenoid Controller Assembly";
            else if (AshUtil.StrEqualsCaseIgnore( "H", fileName.Extension ))
                retVal = "Header";
            return retVal;
        }

        public static bool IsStateMachineFile( UniversalFileType fileType )
        {
            return fileType == UniversalFileType.StateMachineETpu
                || fileType == UniversalFileType.StateMachineSpd816;
        }

        /// <summary>
        /// True for C source or header, any of the four assembly types, either state machine type,
        /// and the internally built executable. The externally built one is not included.
        /// </summary>
        public static bool IsDualCoreSameCodeFileType( UniversalFileType fileType )
        {
            return IsCFile( fileType )
                || IsAsmFile( fileType )
                || IsStateMachineFile( fileType )
                || IsInternalBuildExeFile( fileType );
        }

        /// <summary>
        /// Lower-cases the extension with the invariant culture, then checks it against a fixed
        /// list that does not use the tables. The list leaves out "CETpu", "HETpu", "mcs", "s68"
        /// and "S", which the table does map to source and header types.
        /// </summary>
        public static bool TreatAsSourceFileType( FileName fileName )
        {
            switch (fileName.Extension.ToLower( CultureInfo.InvariantCulture ))
            {
                case "c":     return true;
                case "sta":   return true;
                case "psc":   return true;
                case "dfi":   return true;
                case "h":     return true;
                case "cpp":   return true;
                case "hpp":   return true;
                default:      return false;
            }
        }

        public static bool IsCFile( UniversalFileType fileType )
        {
            // Counts headers as C files, so IsDualCoreSameCodeFileType is true for SourceH as
            // well.
            return fileType == UniversalFileType.SourceC || fileType == UniversalFileType.SourceH;
        }

        public static bool IsMc33816AsmFile( UniversalFileType fileType )
        {
            return fileType == UniversalFileType.SourceAsm816;
        }

        public static bool IsGtmAsmFile( UniversalFileType fileType )
        {
            return fileType == UniversalFileType.SourceAsmGtm;
        }

        public static bool IsInternalBuildExeFile( UniversalFileType fileType )
        {
            return fileType == UniversalFileType.InternalBuildExe;
        }

        public static bool IsExternalBuildExeFile( UniversalFileType fileType )
        {
            return fileType == UniversalFileType.ExternalBuildExe;
        }

        public static bool IsInternalOrExternalBuildExeFile( UniversalFileType fileType )
        {
            return IsInternalBuildExeFile( fileType ) || IsExternalBuildExeFile( fileType );
        }

        public static bool IsVectorFile( UniversalFileType fileType )
        {
            return fileType == UniversalFileType.Vector;
        }

        /// <summary>
        /// Maps the three legacy project suffixes to their current ones by changing only the
        /// extension. Example: "Motor.ETpuSimProject" becomes "Motor.ETpuIdeProj" and PASS is
        /// returned; any other suffix returns FAIL.
        /// </summary>
        public static PASSFAIL ConvertLegacyProjectFileName( FileName legacyFileName, ref FileName devToolFileName )
        {
            PASSFAIL retVal = PASSFAIL.PASS;
            // The caller's variable is replaced by a new FileName before the suffix is tested, so
            // on FAIL the caller gets this fresh object, not the name it passed in.
            devToolFileName = new FileName();
            string suffix = legacyFileName.Extension;
            if (AshUtil.StrEqualsCaseIgnore( suffix, "Sim32Project" ))
                devToolFileName.MakeNewExtension( legacyFileName, "Cpu32IdeProj" );
            else if (AshUtil.StrEqualsCaseIgnore( suffix, "ETpuSimProject" ))
                devToolFileName.MakeNewExtension( legacyFileName, "ETpuIdeProj" );
            else if (AshUtil.StrEqualsCaseIgnore( suffix, "ETpuSysSimProject" ))
                devToolFileName.MakeNewExtension( legacyFileName, "FullSysIdeProj" );
            else
                retVal = PASSFAIL.FAIL;

            return retVal;
        }

        ///////////////////////////////////////////////////////////////////////
        // CODE WITH APPLICATION AFFILIATION.

        public static UniversalFileType ProjectNode2UFT( ProjectFile.NodeType fileType, FileName fileName )
        {
            // Many file types share NodeType.FolderChildFile, so only the extension can tell them
            // apart.
            if (fileType == ProjectFile.NodeType.FolderChildFile)
                return GetFileTypeFromExtension( fileName );

            // For any other node kind the first row with that node type wins. Example:
            // NodeType.StartupScript returns StartupScriptETpu, and NodeType.Invalid returns the
            // Invalid row at index 0.
            foreach (FileTypeInfo_B ftb in _fileTypeInfoList_B)
            {
                if (fileType == ftb.GetProjectNodeType)
                    return ftb.GetFileType;
            }

            // Reached only for a node kind that no row of the second table carries.
            return UniversalFileType.Invalid;
        }

        public static UniversalFileType TabToUFT( TabPageMgr.TabType from )
        {
            // The first row with the given tab type wins. Example: TabType.Script returns
            // PrimaryScriptETpu, and TabType.StateMachine returns StateMachineETpu.
            foreach (FileTypeInfo_B ftb in _fileTypeInfoList_B)
            {
                if (from == ftb.GetTabType)
                    return ftb.GetFileType;
            }

            // Reached only for a tab type that no row of the second table carries; TabType.Invalid
            // itself matches the Invalid row first.
            return UniversalFileType.Invalid;
        }

    } // End class
}
