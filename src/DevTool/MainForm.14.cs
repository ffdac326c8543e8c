/*
 * Declares part of MainForm's shared state: small flag enums and delegate types, a DialogInfo
 * record of per-file-type options, a HelpTagData lookup from a UI object to a help topic, and
 * static fields that other parts of MainForm read and write. The file-watcher fields are shared
 * between a UI-thread timer and a background thread, which coordinate through an AutoResetEvent
 * and volatile flags. Static initializers in this file run in textual order, so a field can rely
 * on fields declared above it already holding their values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

// These DevTool files are shared with the Standalone tools

namespace DevTool
{
    //---------------------------------------------------------------------------
    public partial class MainForm : Form
    {
        #region Local enum, struct, using

        //---------------------------------------
        private enum CreateByWindow { Yes, No_ }
        /// <summary>
        /// Each two-valued enum here names its flag at a DialogInfo constructor call, where a bare
        /// bool would not; DialogInfo turns each one back into a bool.
        /// </summary>
        private enum OverwritePrompt { Yes, No_ }
        private enum PopFile { Yes, No_ }

        private enum SendToDll { Yes, No_ }

        private delegate void DelegateDefinition();
        private delegate void DelegateDefinition_filename( FileName fileName );
        private delegate void DelegateDefinition_string( string text );
        public delegate int ScreenMessageHandlerDelegate( string msg, string title, int type, int font );
        public delegate void UpdateIdeDelegate();

        /// <summary>
        /// Fixed set of options for one file type: the five fields are assigned only in the
        /// constructor, and each bool property is true only when its enum holds Yes.
        /// </summary>
        private class DialogInfo
        {
            private UniversalFileType _universalType;
            private SendToDll   _sendToDll;
            private PopFile     _popFile;
            private CreateByWindow _createByWindow;
            private OverwritePrompt _overwritePrompt;

            public UniversalFileType FileType { get { return _universalType; } }
            /// <summary>
            /// Inside DialogInfo the name SendToDll resolves to this property, so the enum type
            /// must be qualified as MainForm.SendToDll; the same holds for the three properties
            /// below.
            /// </summary>
            public bool SendToDll { get { return _sendToDll == MainForm.SendToDll.Yes; } }
            public bool PopFile { get { return _popFile == MainForm.PopFile.Yes; } }
            public bool CreateByWindow { get { return _createByWindow == MainForm.CreateByWindow.Yes; } }
            public bool OverwritePrompt { get { return _overwritePrompt == MainForm.OverwritePrompt.Yes; } }

            //-------------------------------
            public DialogInfo( SendToDll   sendToDll,  PopFile     popFile,
                               CreateByWindow createByWindow, OverwritePrompt overwritePrompt, UniversalFileType universalType )
            {
                _universalType     = universalType;
                _sendToDll         = sendToDll;
                _popFile           = popFile;
                _createByWindow    = createByWindow;
                _overwritePrompt   = overwritePrompt;
            }
        }

        // for getting Help based on sender
        private class HelpTagData
        {
            /// <summary>
            /// LookupTopic compares this with == on object, which is reference equality, so an
            /// entry must hold the very instance that later arrives as the sender.
            /// </summary>
            private object _refObj;
            private string _tag;

            public HelpTagData( object refObj, string tag )
            {
                _refObj = refObj;
                _tag = tag;
            }
            /// <summary>
            /// Scans the whole list without stopping, so when one sender has several entries the
            /// last entry's tag wins, and a sender with no entry yields the empty string rather
            /// than null.
            /// </summary>
            static public string LookupTopic( List<HelpTagData> list, object sender )
            {
                string ret = "";

                foreach( HelpTagData item in list )
                {
                    if( sender == item._refObj )
                    {
                        ret = item._tag;
                    }
                }
                return ret;
            }
        }
        #endregion Local enum, struct, using


        #region Local Constants and class scope variables

        //--------------------------------------------------------------------------

        private static readonly string NL = System.Environment.NewLine;

        // sort of a duplicate list of the files collections,
        //   needed when the refesh dependency Buildfile() function adds a new list item to the main Files collection
        // The filename is in the watcher lists
        // The uiTabPage is in the _dialogInfoList list
        // This allows manual creation of a file watcher.
        private static System.Windows.Forms.Timer _fileWatcherTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// volatile makes each read of these flags see the latest write from either the timer
        /// handler or the watcher thread; it does not make a read-then-write sequence atomic.
        /// </summary>
        private static volatile bool _fileWatcherShutdown = false;
        private static System.Threading.Thread _fileWatcherThread = null;
        /// <summary>
        /// Created unsignaled, so a waiting thread blocks until Set is called; an AutoResetEvent
        /// releases one waiter per Set and then resets itself.
        /// </summary>
        private static System.Threading.AutoResetEvent _fileWatcherEvent = new System.Threading.AutoResetEvent(false);
        private static volatile bool _fileWatcherThreadActive = false;
        private static volatile bool _fileWatcherTimerHandlerActive = false;

        // these are essentially replicas of the ProjectFile file lists
        //   The extra lists are only useful for debug, also for watching very early files that don't exist yet
        private static List<FileName> _fileWatcherDepRefreshList = null;
        /// <summary>
        /// These lists start as null, so code must create them or check for null before use.
        /// </summary>
        private static List<FileName> _fileWatcherChangedList = null;
        private static List<FileName> _fileWatcherDeletedList = null;
        private static bool _fileWatcherNodeImageUpdate = false;
        //--------------------------------------------------------------------------

        private static List<DialogInfo> _dialogInfoList = new List<DialogInfo>();

        public static TorveZo _stopWatch1 = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
        public static TorveZo _stopWatch2 = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
        public static TorveZo _stopWatch3 = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
        public static TorveZo _stopWatch4 = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
        public static TorveZo _stopWatch5 = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);

        private static MainForm             _form = null;
        private static ProjectFile          _projectFile = null;
        private static Gasket               _gasket = null;
        private static WaveformWindow       _waveformWindow = null;
        private static BkpntWindowSimple    _bkpntWindow = null;
        private static TraceBuffer          _traceLogBuffer = null;
        /// <summary>
        /// GTT_INVALID is the value ViewMenuLookup.IsVisible answers false for on every item.
        /// </summary>
        private static GasketTargetType     _lastActiveTargetType = GasketTargetType.GTT_INVALID;
        private static ToolStripLabel       explanationLabel = null;
        private static ReloadFileDialog     _reloadFilesDialog = new ReloadFileDialog();
        private static FileName             _popupMenuOpenFileName = new FileName();
        private static string               _helpTopic = null;

        private static string               _symbolToken = null;
        private static string               _symbolDefFile = null;
        /// <summary>
        /// Starts at -1, outside any valid line, alongside the null token and definition fields
        /// around it.
        /// </summary>
        private static int                  _symbolDefLine = -1;
        private static TargetRootTreeNode   _symbolTargetNode = null;
        private static MacroDefinition      _symbolMacroDef = null;
        private static SymbolDefinition     _symbolDef = null;

        private static List<Image>          _runImages = new List<Image>();
        private static int                  _runImageIndex = 0;
        private static List<Image>          _buildImages = new List<Image>();
        private static int                  _buildImageIndex = 0;

        public static TabPageInfo           _lastInThisPage = null;

        // for the CodiTip, CodeCompletion code
        public static Font          _globalFontDefault = new Font("Courier New", 10, FontStyle.Regular, GraphicsUnit.Point, 0);
        /// <summary>
        /// Refers to the same Font object as _globalFontDefault, not a copy, so disposing one
        /// affects both, and _stateMachineFont below shares it too. This initializer reads
        /// _globalFontDefault, which works only because that field is declared above it.
        /// </summary>
        private static Font _globalFont = _globalFontDefault;

        private static Font _stateMachineFont = _globalFontDefault;

        public static ListBox       _codeTipListBox = new ListBox();            // thie will be the drop down list box  that has "all the options"
        public static RichTextBox   _codeTipDescriptionTextBox = new RichTextBox();      // and this one displays the description for the currently selected item
        
        public static Control       _lastControl = null;
        
        // used when the highlighting mode is Instruction, in an assembly window
        // These variables are need to be visible from several different ShowCodeTip
        //   helper functions, the simplest way is to make them class variables
        public static string        _codeTipInstr = null;
        /// <summary>
        /// The -1 starting values of these index and field counters lie outside any list index;
        /// being static, they keep their values between calls to the ShowCodeTip helpers.
        /// </summary>
        public static int           _codeTipInstrField = -1;
        public static int           _codeTipLastHintIndex = -1;
        public static int           _codeTipLastHintField = -1;
        public static bool          _codeTipIsMatch = true;
        public static bool          _codeTipIsEditField = false;
        public static int           _codeTipSelectIndex = -1;
        /// <summary>
        /// Starts as Invalid with a null name and tab, so code-tip helpers must not assume a file
        /// has been set.
        /// </summary>
        public static UniversalFileType _codeTipFileType = UniversalFileType.Invalid;
        public static FileName          _codeTipFileName   = null;
        public static EditableFile      _codeTipTab        = null;
        public static bool          _codeTipIgnoreSelectIndex = false;

        /// <summary>
        /// Built during MainForm's static initialization from the given name; if this constructor
        /// throws, the runtime wraps the exception in a TypeInitializationException and MainForm's
        /// static members become unusable.
        /// </summary>
        public static AsmMc33816.AsmMc33816  _mc33816Asm = new AsmMc33816.AsmMc33816("DevTool.SyntaxMc33816.xml");

        public static AsmGtm.AsmGtm _gtmAsm = new AsmGtm.AsmGtm("DevTool.SyntaxGtm.xml");

        public static ScriptSyntax  _scriptSyntax = new ScriptSyntax();
        #endregion Local Constants and class scope variables



        #region global variables
        private static bool _stateMachinePaintDisabled = false;

        private static bool _isShuttingDown = false;

        private static string _dbgElapsedTime = "PU=X";
        #endregion global variables


        #region public static info created in this class, for use elsewhere

        /// <summary>
        /// Public counters starting at zero that any code can increment or read.
        /// </summary>
        public static int _dbgScrollCount = 0;
        public static int _dbgSelectionChangedCount = 0;
        public static int _dbgTextChangedCount = 0;

        #endregion public static info created in this class, for use elsewhere

    }
}
