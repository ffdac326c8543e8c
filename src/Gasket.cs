/*
 * Every call into the simulator library goes through one process-wide mutex, with strings
 * converted to fixed-size byte buffers on the way in and back to strings on the way out. Nearly
 * every static method has the same shape. It sets its out values to defaults and takes the lock,
 * returning early with those defaults if the lock can't be had. It then makes the library call
 * inside a try block, reports any exception through ScreenMessageHandlerInternalBug, and releases
 * the lock in finally. The lock admits only the GUI thread and RunMgr.SimThread, and it can be
 * re-entered on one thread, so a wrapper that holds it may still call Bug or another wrapper.
 * Constructing a Gasket registers the screen-message, tool-check and analog-data callbacks, and
 * SetTraceHandler swaps the trace callbacks. Lists are read either by index until the library
 * returns FAIL, or through a handle that must be fetched, read by index and then released, in that
 * order.
 */
using FPtr2 = System.Windows.Forms.GasketWindowsForms.FuncPtrType_ScreenMessageHandler;
using FPtr3 = System.Windows.Forms.GasketWindowsForms.FuncPtrType_ChkDevToolHandler;
using FPtr4 = System.Windows.Forms.GasketWindowsForms.TraceLogMain;
using FPtr5 = System.Windows.Forms.GasketWindowsForms.TraceLogPrint;
using FPtr6 = System.Windows.Forms.GasketWindowsForms.FuncPtrType_StoreNewAnalogData;

using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.Windows.Forms;
using System.Diagnostics;
using System.Windows.Forms.GasketWindowsForms;


using DevTool;


#pragma warning disable 1591    // missing XML comment for publicly visible type or member
#pragma warning disable 1587    // XML comment is not placed on a valid language element
#pragma warning disable 1572    // XML comment has a param tag for a parameter that does not exist
#pragma warning disable 1573    // missing param comment for publicly visible type or member

/// <summary>
/// All members are static except the constructor and SetHandlers, so the wrappers are reached
/// without an instance; creating an instance is what registers the callback delegates held in its
/// fields and opens the running executable through DoFile.
/// </summary>
internal class Gasket
{
    //
    // This wrapper class should remain internal to limit the scope of the code
    //

    //
    // You should always access the gasket through this class as it has various
    // guards that ensure that only one thread is accessing it at any given time

    #region Constants

    public const int INVALID_ETPU_CHAN_NUM = -1;
    /// <summary>
    /// A channel number at or above this value is replaced by -1 before it reaches the library, in
    /// AddWaveformVariable and both symbol get/set wrappers, so a hint of 40 becomes -1 while 31
    /// passes through. GetETpuFunctionNameList also uses it as its loop bound, giving a 32-entry
    /// list.
    /// </summary>
    public const int NUM_ETPU_CHANNELS     = 32;
    public const int MAX_ETPU_CHAN_NUM     = 31;    // (NUM_ETPU_CHANNELS - 1)

    /// <summary>
    /// GetActiveTarget returns this when there is no active target, when the lock can't be had, or
    /// when the library call fails or throws, and GetCurrentTime passes it as the target for its
    /// current-time query.
    /// </summary>
    public const int INVALID_TARGET_INDEX = -1;

    /// <summary>
    /// Fixed menu and tooltip wording for the variable context actions, public and const so every
    /// place that offers these actions shows the same text; a change here is compiled into every
    /// user of the constant.
    /// </summary>
    public const string VIEW_VARIABLE_IN_SCOPE       = "View Variable In Waveform Window";
    public const string DEL_VARIABLE_FROM_SCOPE      = "Remove Variable From Waveform Window";
    public const string VIEW_VARIABLE_IN_MEM_WIN_TEXT = "View Variable in the Memory Window";
    public const string VIEW_VARIABLE_IN_MEM_WIN_TOOL_TIP = "Open a Memory Window, scroll to the variable's address and select";
    public const string BOOKMARK_VARIABLE_IN_MEM_WIN_TEXT = "Bookmark Variable in the Memory Window";
    public const string BOOKMARK_VARIABLE_IN_MEM_WIN_TOOL_TIP = "Open a Memory Window, scroll to the variable's address and Bookmark";

    /// <summary>
    /// Besides bounding target counts, this value sizes several short string buffers (one build
    /// define, a tab name, a sub-ID string) and the spare room added to the symbol path array in
    /// GetSetSymbolByName, so changing it changes those limits as well.
    /// </summary>
    public const int MAX_TARGET_CNT = 100;   // Allows for multiple uses and easy adjustments

    /// <summary>
    /// Default byte capacity of most string buffers exchanged with the library. GetMemWinInfo
    /// declares a local constant of the same name that hides this one inside that method only.
    /// </summary>
    private const int BUF_LENGTH = 2049;

    #endregion // Constants



    /// <summary>
    /// Line separator used when composing multi-line bug text, such as the unsupported-setting
    /// report in SettingAccess.
    /// </summary>
    private static readonly string NL = System.Environment.NewLine;



    #region License info cache

    /// <summary>
    /// Becomes true only after get_license_info returns PASS. From then on GetLicenseInfo answers
    /// from the fields below without taking the lock or calling the library again. A failed call
    /// leaves it false, so the next call retries.
    /// </summary>
    private static bool _getLicenseInfoCalled = false;
    private static bool _isTeamBelreZaComputerBool;
    private static bool _isFullLicenseBool;
    private static int _invoiceNum;
    private static System.DateTime _maintenanceStartDate;
    private static System.DateTime _maintenanceEndDate;
    private static System.DateTime _releaseDate;
    private static uint _versionHi;
    private static uint _versionLo;
    private static uint _versionChar;
    private static string _productStr;
    private static string _userStr;
    private static string _licenseTypeStr;
    private static string _releaseDateStr;
    private static string _defaultDemoStr;
    private static string _installSubDirStr;

    #endregion // License info cache



    #region Callbacks back to us from the gasket.dll

    /// <summary>
    /// The delegates given to the library are held in fields so the delegate objects stay reachable
    /// while the library keeps function pointers to them. The screen and tool-check delegates
    /// belong to the instance and are registered by the constructor; the trace and analog ones are
    /// static and live as long as the type.
    /// </summary>
    private readonly FPtr2 _screenHandler             = new FPtr2(ScreenMessageHandler);
    private readonly FPtr3 _chkDevToolHandler         = new FPtr3(ChkDevToolHandler);
    /// <summary>
    /// Two pairs of trace callbacks, real and dummy. SetTraceHandler registers one whole pair or
    /// the other in a single call, and it can switch at any time because all four delegates exist
    /// from type initialisation.
    /// </summary>
    private static readonly FPtr4 _traceLogMainHandler  = new FPtr4(TraceBuffer.TraceLogHandlerMain);
    private static readonly FPtr4 _traceLogMainDummyHandler  = new FPtr4(TraceBuffer.TraceLogDummyHandlerMain);
    private static readonly FPtr5 _traceLogPrintHandler = new FPtr5(TraceBuffer.TraceLogHandlerPrint);
    private static readonly FPtr5 _traceLogPrintDummyHandler = new FPtr5(TraceBuffer.TraceLogDummyHandlerPrint);

    /// <summary>
    /// Analog samples pushed by the library land in AnalogDataStorageMgr. GetOldestDataTime reads
    /// that same store for analog waveforms without taking the lock.
    /// </summary>
    private static readonly FPtr6 _storeNewAnalogDataHandler = new FPtr6(AnalogDataStorageMgr.StoreNewAnalogData);

    #endregion // Callbacks back to us from the gasket.dll




    #region Constructor

    /// <summary>
    /// The handlers are registered before the executable is opened through DoFile, so any callback
    /// the library makes during that open already has a registered target. Each of the two calls
    /// takes and releases the lock on its own.
    /// </summary>
    public Gasket()
    {
        // Set the callback handlers that gasket will need to call us back.
        SetHandlers(_screenHandler, _chkDevToolHandler, _storeNewAnalogDataHandler);

        // The executable's full path goes to DoFile by ref, but DoFile writes a name back only for
        // GFA_GetName, so with GFA_Open the string is left unchanged.
        String path = System.Windows.Forms.Application.ExecutablePath;
        DoFile("", ref path, GasketFileType.GFT_MtdtApp, GasketFileAction.GFA_Open, INVALID_ETPU_CHAN_NUM);
    }

    #endregion // Constructor




    #region Internal Member Functions

    public static PASSFAIL ForceDemo()
    {
        // Goes straight to the library without Lock, so neither the mutex nor the check on the
        // calling thread applies to this call.
        return SafeNativeMethods.force_demo();
    }


    /// <summary>
    /// Returns the library's license and version details. Once a call has passed, every output
    /// comes from the static cache. On an uncached call the outputs start at fixed values (false,
    /// -1, DateTime.Now, version 1, empty strings), and the library fills six 30000-byte text
    /// buffers. A PASS stores everything in the cache, with the three packed date words decoded by
    /// AshUtil.UnEncodeDate.
    /// </summary>
    public static PASSFAIL GetLicenseInfo(
        out bool isTeamBelreZaComputerBool, out bool isFullLicenseBool,
        out int invoiceNum,
        out System.DateTime maintenanceStartDate, out System.DateTime maintenanceEndDate,
        out System.DateTime releaseDate,
        out uint versionHi, out uint versionLo, out uint versionChar,
        out string productStr, out string userStr, out string licenseTypeStr,
        out string releaseDateStr, out string defaultDemoStr, out string installSubDirStr)
    {
        // The cached path takes no lock and makes no thread check, so once the cache is filled any
        // thread can read these values without touching the library.
        if (_getLicenseInfoCalled)
        {
            isTeamBelreZaComputerBool = _isTeamBelreZaComputerBool;
            isFullLicenseBool = _isFullLicenseBool;
            invoiceNum = _invoiceNum;
            maintenanceStartDate = _maintenanceStartDate;
            maintenanceEndDate = _maintenanceEndDate;
            releaseDate = _releaseDate;
            versionHi = _versionHi;
            versionLo = _versionLo;
            versionChar = _versionChar;
            productStr = _productStr;
            userStr = _userStr;
            licenseTypeStr = _licenseTypeStr;
            releaseDateStr = _releaseDateStr;
            defaultDemoStr = _defaultDemoStr;
            installSubDirStr = _installSubDirStr;

            return PASSFAIL.PASS;
        }

        // These are what the caller receives if the lock fails or the library call throws.
        // versionHi, versionLo and versionChar also go to the library by ref, so it receives 1 for
        // each as its starting value.
        isTeamBelreZaComputerBool = isFullLicenseBool = false;
        invoiceNum = -1;
        maintenanceStartDate = DateTime.Now;
        maintenanceEndDate = DateTime.Now;
        releaseDate = DateTime.Now;
        versionHi = versionLo = versionChar = 1;
        productStr = userStr = licenseTypeStr = releaseDateStr = defaultDemoStr = installSubDirStr = "";

        // When the lock can't be had, the method returns FAIL here with the defaults above and
        // does not update the software string.
        if (Lock("GetLicenseInfo") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // All six buffers share this length, and the same number is passed to the library as
            // the capacity of each buffer.
            const int BUF_LENGTH_LARGE = 30000;  // larger than BUF_LENGTH due to possible multiple modules
            int invoiceNum1 = -1;
            // Starting values for the three packed date words, passed in by ref so the library can
            // overwrite them. They are decoded into DateTime values only on the PASS path below.
            uint maintenanceStart = 130416897, maintenanceEnd = 130416897, releaseDateInt = 130416897;
            byte[] productByteArray     = AshUtil.ConvertStringToByteArray("", BUF_LENGTH_LARGE);
            byte[] userByteArray        = AshUtil.ConvertStringToByteArray("", BUF_LENGTH_LARGE);
            byte[] licenseTypeByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH_LARGE);
            byte[] releaseDateByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH_LARGE);
            byte[] defaultDemoByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH_LARGE);
            byte[] installSubDirByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH_LARGE);

            retVal = SafeNativeMethods.get_license_info(
                ref isTeamBelreZaComputerBool, ref isFullLicenseBool,
                ref invoiceNum1,
                ref maintenanceStart, ref maintenanceEnd,
                ref releaseDateInt,
                ref versionHi, ref versionLo, ref versionChar,
                productByteArray, userByteArray, licenseTypeByteArray,
                releaseDateByteArray, defaultDemoByteArray, installSubDirByteArray,
                BUF_LENGTH_LARGE);

            // The invoice number is copied before the status is checked, so the caller gets the
            // library's value even when the call returned FAIL.
            invoiceNum = invoiceNum1;

            // The six strings are decoded whatever the status, so on FAIL they hold whatever the
            // library left in the buffers.
            productStr = AshUtil.ConvertByteArrayToString(productByteArray);
            userStr = AshUtil.ConvertByteArrayToString(userByteArray);
            licenseTypeStr = AshUtil.ConvertByteArrayToString(licenseTypeByteArray);
            releaseDateStr = AshUtil.ConvertByteArrayToString(releaseDateByteArray);
            defaultDemoStr = AshUtil.ConvertByteArrayToString(defaultDemoByteArray);
            installSubDirStr = AshUtil.ConvertByteArrayToString(installSubDirByteArray);

            // Only a PASS fills the cache, including the three dates decoded from their packed
            // form; the flag is set first, inside the same locked section as the field writes.
            if (retVal == PASSFAIL.PASS)
            {
                // cache so this is only called once
                _getLicenseInfoCalled = true;
                _isTeamBelreZaComputerBool = isTeamBelreZaComputerBool;
                _isFullLicenseBool = isFullLicenseBool;
                _invoiceNum = invoiceNum;
                _maintenanceStartDate = AshUtil.UnEncodeDate(maintenanceStart);
                _maintenanceEndDate = AshUtil.UnEncodeDate(maintenanceEnd);
                _releaseDate = AshUtil.UnEncodeDate(releaseDateInt);
                _versionHi = versionHi;
                _versionLo = versionLo;
                _versionChar = versionChar;
                _productStr = productStr;
                _userStr = userStr;
                _licenseTypeStr = licenseTypeStr;
                _releaseDateStr = releaseDateStr;
                _defaultDemoStr = defaultDemoStr;
                _installSubDirStr = installSubDirStr;
            }

            // The software string is rebuilt on every uncached call, pass or fail. It is the
            // install subdirectory followed by the invoice number when that number is above 10000,
            // otherwise by Trial. For example subdirectory X with invoice 12345 gives "X,
            // Invoice.12345", while invoice -1 or 500 gives "X,  Trial.".
            string licenseStr = installSubDirStr;
            if (invoiceNum1 > 10000)
            {
                licenseStr += ",  Invoice." + invoiceNum1;
            }
            else
            {
                // Demo is what you got
                licenseStr += ",  Trial.";
            }


            Program.SetSoftwareStr( licenseStr );
        }
        catch
        {
            // This runs while the lock is still held, because finally runs only after the catch,
            // so ScreenMessageHandler sees IsLocked as true and skips its UpdateIde call.
            ScreenMessageHandler("failure in GetLicenseInfo()", "Internal Bug", 2, 0);
        }
        finally
        {
            // Runs after a normal exit and after the catch alike, pairing the single successful
            // Lock above with exactly one release.
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// Reduces GetLicenseInfo to its first flag and answers false whenever that call fails or the
    /// lock can't be had. After the first successful call the answer comes from the cache, so
    /// repeated checks don't reach the library.
    /// </summary>
    public static Boolean IsTeamBelreZaComputer()
    {
        bool isTeamBelreZaComputerBool = false;
        bool simpleBelreZaComputerBool;
        bool isFullLicenseBool;
        int invoiceNum;
        DateTime startMaintenanceDate, endMaintenanceDate;
        DateTime dllBuildDate;
        UInt32 version, version1, version2;
        String productStr, userStr, licenseTypeStr, releaseDateStr, defaultDemoStr;

        if (Gasket.GetLicenseInfo(
            out simpleBelreZaComputerBool, out isFullLicenseBool,
            out invoiceNum,
            out startMaintenanceDate, out endMaintenanceDate,
            out dllBuildDate,
            out version, out version1, out version2,
            out productStr, out userStr, out licenseTypeStr,
            out releaseDateStr, out defaultDemoStr, out _installSubDirStr)
            == PASSFAIL.PASS)
        {
            isTeamBelreZaComputerBool = simpleBelreZaComputerBool;
        }

        return isTeamBelreZaComputerBool;
    }



    /// <summary>
    /// The flag is reset to false first, so the caller sees false when the lock fails or the call
    /// throws.
    /// </summary>
    public static PASSFAIL EnableBelreZaOnlyFeatures(out bool isTeamBelreZaComputer)
    {
        isTeamBelreZaComputer = false;

        if (Lock("EnableBelreZaOnlyFeatures") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // The library receives true as its first argument and writes its answer into the flag
            // by ref; the returned status is passed back unchanged.
            retVal = SafeNativeMethods.get_belreza_computer(true, ref isTeamBelreZaComputer);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in EnableBelreZaOnlyFeatures()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// The product type reaches the library as its integer enum value; the library's status is
    /// returned unchanged.
    /// </summary>
    public static PASSFAIL SetProductType(GasketProductType productType)
    {
        if (Lock("SetProductType") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.set_product_type((int)productType);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in SetProductType()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// Fetches the text block of one fast text window (target, channel and window type). A lock
    /// failure, a failed call or an exception leave text unchanged.
    /// </summary>
    public static PASSFAIL GetFastTextWin(int targetIndex, int chanIndex, DevTool.FAST_TEXT_WIN_TYPE winType, ref string text)
    {
        if (Lock("GetFastTextWin") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            const int BUF_LENGTH = (8*4096);
            byte[] textByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH + 1);

            retVal = SafeNativeMethods.get_fast_text_win(targetIndex, chanIndex, (int)winType, textByteArray, BUF_LENGTH);
            if (retVal == PASSFAIL.PASS)
            {
                text = AshUtil.ConvertByteArrayToString(textByteArray);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetFastTextWin()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Fills memory-window parameters for a target type and function code. Every output except pnt
    /// goes to the library by ref, so the library sees the starting values set below and may leave
    /// them in place.
    /// </summary>
    public static PASSFAIL GetMemWinInfo(
        GasketTargetType targetType, int funcCode,
        out uint maxAddress, out uint defaultBytesPerData, out uint defaultBytesPerAddress,
        out int menuOrder, out GasketSymbolMemoryType symbolMemoryType, out string pnt)
    {
        // The caller gets these starting values unchanged when the lock fails, and they are also
        // the ref inputs the library receives.
        int MEM_WIN_DEFAULT = 17;
        maxAddress = (uint)MEM_WIN_DEFAULT;
        defaultBytesPerAddress = defaultBytesPerData = (uint)MEM_WIN_DEFAULT;
        menuOrder = 18;
        symbolMemoryType = GasketSymbolMemoryType.GSTT_NO_SYMBOLS;
        pnt = "";

        if (Lock("GetMemWinInfo") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // This hides the class-wide BUF_LENGTH with 8 * 4096 = 32768. The array is allocated
            // with one byte more, 32769, than the length reported to the library.
            const int BUF_LENGTH = (8*4096);
            byte[] pointByteArray = AshUtil.ConvertStringToByteArray(pnt, BUF_LENGTH + 1);

            retVal = SafeNativeMethods.get_mem_win_info(
                targetType, funcCode,
                ref maxAddress, ref defaultBytesPerData, ref defaultBytesPerAddress,
                ref menuOrder, ref symbolMemoryType, pointByteArray, BUF_LENGTH);

            // The text is decoded whatever the status, so after a FAIL pnt holds whatever the
            // library left in the buffer.
            pnt = AshUtil.ConvertByteArrayToString(pointByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetFastTextWin()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }




    /// <summary>
    /// Reads or writes numBytes at address on one target in a single call. The library takes the
    /// address before funcCode, the reverse of this method's parameter order. readWriteData goes by
    /// ref, so the same variable carries the caller's value in and whatever the library writes back
    /// out.
    /// </summary>
    public static PASSFAIL ReadWriteMemory(
        int targetIndex, int funcCode, uint address, int numBytes, bool isRead,
         out bool isValid, ref uint readWriteData)
    {
        isValid = false;
        if (Lock("ReadWriteMemory") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // isValid is reset before locking and then passed by ref, so a lock failure or an
            // exception leaves it false.
            retVal = SafeNativeMethods.read_write_memory(
                targetIndex, address, funcCode, numBytes, isRead,
                ref isValid, ref readWriteData);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in ReadWriteMemory()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }




    /// <summary>
    /// Holds one register or setting row for exchange with the library through SettingAccess. Each
    /// data_N field starts as an all-ones mask of its width, for example data_5 = 0x1f and data_10
    /// = 0x3FF. SetAllValues stores one value in the fields cut to each width.
    /// </summary>
    public class RegAccessDataHolder
    {
        // 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 16, 24, 32
        public UInt32 data_1 = 1;
        public UInt32 data_2 = 0x3;
        public UInt32 data_3 = 0x7;
        public UInt32 data_4 = 0xf;
        public UInt32 data_5 = 0x1f;
        public UInt32 data_6 = 0x3f;
        public UInt32 data_7 = 0x7f;
        public UInt32 data_8 = 0xFF;
        public UInt32 data_9 = 0x1FF;
        public UInt32 data_10 = 0x3FF;

        public UInt32 data_12 = 0xFFF;
        public UInt32 data_16 = 0xFFFF;
        public UInt32 data_24 = 0xFFFFFF;
        public UInt32 data_25 = 0x1FFFFFF;
        public UInt32 data_32 = 0xFFFFFFFF;

        /// <summary>
        /// The row flag, option word, expected-result flag, function code, band, text and file name
        /// travel with the data fields, so one holder describes a whole access.
        /// </summary>
        public bool _isActiveRow = false;
        public UInt32 _option;
        public bool _diagOperationShouldPass = true;    // used to determine if the operation should pass.
        public FuncCode _funcCode = FuncCode.Invalid;
        public REG_ACCESS_BAND _band;
        public string _string = "";
        public FileName _fileName = new FileName();
        public string _runTimeToolTipText;               // Used by certain parameters to expose case specific descriptions.

        /// <summary>
        /// Without a function code the holder keeps FuncCode.Invalid, which SettingAccess sends to
        /// the library as its integer value.
        /// </summary>
        public RegAccessDataHolder(int option)
        {
            this._option = (UInt32)option;
        }
        public RegAccessDataHolder(int option, FuncCode funcCode, REG_ACCESS_BAND band)
        {
            this._option = (UInt32)option;
            this._funcCode = funcCode;
            this._band = band;
        }

        /// <summary>
        /// Masks one value into the widths at once. For val = 0x1234 the results are data_1 = 0,
        /// data_4 = 0x4, data_8 = 0x34, data_9 = 0x34, data_10 = 0x234 and data_16 = 0x1234.
        /// </summary>
        public void SetAllValues(UInt32 val)
        {
            data_1 = val & 0x1;
            data_2 = val & 0x3;
            data_3 = val & 0x7;
            data_4 = val & 0xf;
            data_5 = val & 0x1f;
            data_6 = val & 0x3f;
            data_7 = val & 0x7f;
            data_8 = val & 0xFF;
            data_9 = val & 0x1FF;
            data_10 = val & 0x3FF;
            data_16 = val & 0xFFFF;
            data_24 = val & 0xFFFFFF;
            data_25 = val & 0x1FFFFFF;
            data_32 = val & 0xFFFFFFFF;
        }

        /// <summary>
        /// Hands out the tooltip text that SettingAccess last stored, and returns PASS only when
        /// AshUtil.IsValidStr accepts it.
        /// </summary>
        public PASSFAIL GetRunTimeTooltip(out string toolTipText)
        {
            toolTipText = this._runTimeToolTipText;

            if (!AshUtil.IsValidStr(toolTipText)) return PASSFAIL.FAIL;
            return PASSFAIL.PASS;
        }
    }


    /// <summary>
    /// Moves one setting between the caller's holder and the library. The data fields, the
    /// active-row flag and the option go by ref. The string, the file name and an empty tooltip
    /// buffer go as byte arrays that are decoded back into the holder after the call.
    /// </summary>
    public static PASSFAIL SettingAccess(
        int targetIndex, SETTING_ACCESS_DATA_TYPE settingType,
        REG_ACCESS_TYPE accessType, ref RegAccessDataHolder d)
    {
        if (Lock("SettingAccess") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // The library reports through this flag whether it handled the setting, and the code
            // below checks it separately from the PASS/FAIL status.
            bool isSupported = false;

            // Text fields are copied into BUF_LENGTH buffers so the library can both read the
            // current text and write a replacement.
            byte[] stringByteArray = AshUtil.ConvertStringToByteArray(d._string, BUF_LENGTH);
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray(d._fileName.Read(), BUF_LENGTH);
            byte[] runtimeToolTipTextByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);

            retVal = SafeNativeMethods.setting_access(
                targetIndex, settingType, accessType, (int)d._funcCode,
                ref d.data_1, ref d.data_2, ref d.data_3, ref d.data_4, ref d.data_5,
                ref d.data_6, ref d.data_7, ref d.data_8, ref d.data_9, ref d.data_10,
                ref d.data_16, ref d.data_24, ref d.data_32,
                ref d._isActiveRow, ref isSupported,
                ref d._option, stringByteArray, fileNameByteArray, runtimeToolTipTextByteArray);


            // If the dll doesn't support this, then let us know since we should be using
            // this with only one version of the dll so we should keep this and supporting
            // dlls in sync.
            if (!isSupported && d._diagOperationShouldPass && !ProjectFile.IsMultiAsymetricTarget())
            {
                string resultStr = d._diagOperationShouldPass ? "PASS" : "FAIL";
                // The setting name is put on the clipboard before the report. Bug then runs while
                // this thread still holds the lock, which works because the owning thread may take
                // the Mutex again.
                Clipboard.SetText(settingType.ToString());
                Bug("The following access was not supported by the DLL:" + NL + "   Setting:         " + settingType.ToString() +
                    NL + "   ACCESS:          " + accessType.ToString() + NL + "   EXPECTED RESULT: " + resultStr + NL);
            }
            // The strings are copied back whatever the status, so after the call the holder
            // reflects the buffers as the library left them.
            d._string = AshUtil.ConvertByteArrayToString(stringByteArray);
            d._fileName.Open(AshUtil.ConvertByteArrayToString(fileNameByteArray));
            // The tooltip buffer started empty, so this text comes from the library;
            // GetRunTimeTooltip later hands it out.
            d._runTimeToolTipText = AshUtil.ConvertByteArrayToString(runtimeToolTipTextByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in SettingAccess()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// Sends one build define to the library; the byte buffer for the define is MAX_TARGET_CNT
    /// bytes long, 100, not BUF_LENGTH.
    /// </summary>
    public static PASSFAIL AddBuildDefine(string oneDefine)
    {
        if (Lock("AddBuildDefine") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] oneDefineByteArray = AshUtil.ConvertStringToByteArray(oneDefine, MAX_TARGET_CNT);

            retVal = SafeNativeMethods.add_build_define(oneDefineByteArray);

            // The buffer is checked after the call, once the library has had its chance to write
            // into it; the other wrappers use the same order.
            AshUtil.CheckForBufferOverrun(oneDefineByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in AddBuildDefine()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// Reads or writes one IDE setting. With isSet true the caller's nonCmdLineVal goes in, and
    /// only defaultVal comes back. With isSet false the library's non-command-line and true values
    /// are copied out to the caller.
    /// </summary>
    public static void GetSetIdeIsSetting(IDE_IS_SETTINGS ideIsSetting, bool isSet, out bool defaultVal, ref bool nonCmdLineVal, out bool trueVal)
    {
        defaultVal = false;
        trueVal = false;

        if (Lock("GetSetIdeIsSetting") != PASSFAIL.PASS) return;     // always release in finally below

        try
        {
            defaultVal = false;
            bool isNcl = nonCmdLineVal;
            // trueVal was set to false just above, so isTrue always enters the library as false.
            bool isTrue = trueVal;
            SafeNativeMethods.get_set_ide_is_setting(
                ideIsSetting, isSet, ref defaultVal, ref isNcl, ref isTrue);

            // Copies go back only on a read; on a write the caller's nonCmdLineVal is left as the
            // caller passed it.
            if (!isSet)
            {
                nonCmdLineVal = isNcl;
                trueVal = isTrue;
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetSetIdeIsSetting()");
        }
        finally
        {
            UnLock();
        }
    }

    /// <summary>
    /// Reads only the setting's true value and discards the default and non-command-line values. It
    /// gives false when the lock fails or the call throws, because trueVal starts false.
    /// </summary>
    public static bool GetIdeIsSetting(IDE_IS_SETTINGS ideIsSetting)
    {
        bool nonCmdLineIgnored = false;
        bool rtnVal;
        GetSetIdeIsSetting(ideIsSetting, false, out _, ref nonCmdLineIgnored, out rtnVal);
        return rtnVal;
    }


    /// <summary>
    /// Reports false unless the library returns PASS, because the flag is copied out of its local
    /// only on that status.
    /// </summary>
    public static void GetIsDevToolAlert(IDE_IS_SETTINGS ideIsSetting, out bool isDevToolAlert)
    {
        isDevToolAlert = false;

        if (Lock("GetIsDevToolAlert") != PASSFAIL.PASS) return;     // always release in finally below

        try
        {
            bool localIsDevToolAlert = isDevToolAlert;
            if (SafeNativeMethods.get_is_dev_tool_alert(ideIsSetting, ref localIsDevToolAlert) == PASSFAIL.PASS)
            {
                isDevToolAlert = localIsDevToolAlert;
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in SetMessageDisableInfo()");
        }
        finally
        {
            UnLock();
        }
    }



    /// <summary>
    /// Tells the library which tab, row and suppression id a message setting is tied to. The tab
    /// name buffer is 100 bytes, and nothing is returned to the caller.
    /// </summary>
    public static void SetMessageDisableInfo(IDE_IS_SETTINGS ideIsSetting, string tabName, int row, int warningSuppressionId)
    {
        if (Lock("SetMessageDisableInfo") != PASSFAIL.PASS) return;     // always release in finally below

        try
        {
            byte[] tabNameByteArray = AshUtil.ConvertStringToByteArray(tabName, MAX_TARGET_CNT);

            SafeNativeMethods.set_message_disable_info(
                ideIsSetting, tabNameByteArray, row, warningSuppressionId);

            AshUtil.CheckForBufferOverrun(tabNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in SetMessageDisableInfo()");
        }
        finally
        {
            UnLock();
        }
    }




    /// <summary>
    /// Maps a setting name to its IDE_IS_SETTINGS value. A result is accepted only if the library
    /// passes and the value lies strictly between IDE_SETTING_CONTEXT_BEGIN and
    /// IDE_SETTING_CONTEXT_END. Either bound itself, or anything outside them, leaves
    /// IDE_IS_SETTINGS_INVALID and defaultVal false.
    /// </summary>
    public static void LookupIdeIsSetting(
        string str, ref IDE_IS_SETTINGS ideIsSetting, out bool defaultVal)
    {
        ideIsSetting = IDE_IS_SETTINGS.IDE_IS_SETTINGS_INVALID;
        defaultVal = false;

        if (Lock("LookupIdeIsSetting") != PASSFAIL.PASS) return;     // always release in finally below

        try
        {
            // The name buffer is a fixed 1000 bytes, shorter than BUF_LENGTH.
            byte[] strByteArray = AshUtil.ConvertStringToByteArray(str, 1000);

            IDE_IS_SETTINGS localIdeIsSetting = IDE_IS_SETTINGS.IDE_IS_SETTINGS_INVALID;
            bool localDefaultVal = false;

            if (SafeNativeMethods.lookup_ide_is_setting(
                 strByteArray, ref localIdeIsSetting, ref localDefaultVal) == PASSFAIL.PASS)
            {
                // Both comparisons are strict, so the two marker values themselves are never
                // handed back as a setting.
                if (((int)localIdeIsSetting > (int)IDE_IS_SETTINGS.MIN_IDE_IS_SETTING) &&
                    ((int)localIdeIsSetting < (int)IDE_IS_SETTINGS.MAX_IDE_IS_SETTING))
                {
                    ideIsSetting = localIdeIsSetting;
                    defaultVal = localDefaultVal;
                }
            }

            AshUtil.CheckForBufferOverrun(strByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in LookupIdeIsSetting()");
        }
        finally
        {
            UnLock();
        }
    }




    /// <summary>
    /// Looks up code and data sizes and the eTPU variant flags for a sub-ID string. The sizes start
    /// at -1, and all five outputs go by ref, so the library's values appear whatever the status.
    /// </summary>
    public static PASSFAIL GetETpuMemSizes(
        string subIdStr, out int codeSize, out int dataSize,
        out bool isDualETpu, out bool isETpu2, out bool isETpu2P)
    {
        codeSize = INVALID_ETPU_CHAN_NUM;
        dataSize = INVALID_ETPU_CHAN_NUM;
        isDualETpu = isETpu2 = isETpu2P = false;

        if (Lock("GetETpuMemSizes") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // The sub-ID buffer is MAX_TARGET_CNT bytes, 100.
            byte[] subIdStrByteArray = AshUtil.ConvertStringToByteArray(subIdStr, MAX_TARGET_CNT);

            retVal = SafeNativeMethods.get_etpu_mem_sizes(
                subIdStrByteArray, ref codeSize, ref dataSize, ref isDualETpu, ref isETpu2, ref isETpu2P);

            AshUtil.CheckForBufferOverrun(subIdStrByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetETpuMemSizes()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }




    // Note, this is different from the get_etpu_mem_sizes(), that gets the limit
    // based upon the subId, independent of the loaded file.
    public static PASSFAIL GetLoadedETpuInfo(string targetName, out bool isETpu2, out int codeSize)
    {
        // Both outputs go by ref straight to the library, so they change whatever the status; a
        // code size of -1 remains when the lock fails.
        isETpu2 = false;
        codeSize = INVALID_ETPU_CHAN_NUM;

        if (Lock("GetLoadedETpuInfo") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] targetNameByteArray = AshUtil.ConvertStringToByteArray(targetName, 0);
            
            retVal = SafeNativeMethods.get_loaded_etpu_info(targetNameByteArray, ref isETpu2, ref codeSize);

            AshUtil.CheckForBufferOverrun(targetNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetLoadedETpuInfo()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    #endregion // Internal Member Functions




    #region Private Member Functions

    /// <summary>
    /// Registers the three callbacks the library calls back into. It is an instance method, and the
    /// constructor passes it the two instance-held delegates together with the static analog
    /// delegate.
    /// </summary>
    public PASSFAIL SetHandlers(FPtr2 screen_handler,
                                FPtr3 chk_dev_tool_handler,
                                FPtr6 store_new_analog_data)
    {
        if (Lock("SetHandlers") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.set_handlers(screen_handler, chk_dev_tool_handler, store_new_analog_data);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in SetHandlers()");
        }
        finally
        {
            UnLock();
        }


        return retVal;
    }

    /// <summary>
    /// Installs the dummy pair when isDummy is true and the TraceBuffer pair otherwise; the main
    /// handler and the print handler always change together.
    /// </summary>
    public static void SetTraceHandler( bool isDummy)
    {
        if (Lock("SetTraceHandler") != PASSFAIL.PASS) return;     // always release in finally below

        try
        {
            if (isDummy)
            {
                SafeNativeMethods.set_trace_handler(_traceLogMainDummyHandler, _traceLogPrintDummyHandler);
            }
            else
            {
                SafeNativeMethods.set_trace_handler(_traceLogMainHandler, _traceLogPrintHandler);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in SetTraceHandler()");
        }
        finally
        {
            UnLock();
        }
    }

    /// <summary>
    /// Every wrapper's catch block uses this shortcut. The message goes out titled Internal Bug,
    /// with the warning-bug type and the default font.
    /// </summary>
    public static int ScreenMessageHandlerInternalBug(string msg)
    {
        return ScreenMessageHandler(msg, "Internal Bug", (int)GasketMsgMake.GMM_WARNING_BUG, (int)GasketMsgFont.GMT_FontDefault);
    }

    /// <summary>
    /// Turns a message type into an action: lines in the output window, the build output popped and
    /// then written, the explain tab, or a modal dialog whose button maps back to a GasketMsgRtn.
    /// The returned int is that value, and it is GMR_RtnOk for the non-dialog types.
    /// </summary>
    public static int ScreenMessageHandler(string msg, string title, int type, int font_int)
    {
        GasketMsgRtn retVal = GasketMsgRtn.GMR_RtnOk;

        try
        {
            // Off the GUI thread the lock is released before marshaling to the GUI thread with
            // Invoke and is taken again afterwards, so the GUI thread can take the lock while it
            // handles the message; Invoke blocks until it has finished.
            if ((MainForm.Form != null) && MainForm.Form.InvokeRequired)
            {
                //
                // !WARNING! This path is NOT supposed to happen.  If you do hit this, and it's not an infinite loop
                //           be certain to use ThreadSafeBug instead of Bug in that code.
                UnLock();
                try
                {
                    retVal = (GasketMsgRtn)MainForm.Form.Invoke(MainForm.Form._screenMessageHandlerDelegate, msg, title, type, font_int);
                }
                catch (Exception e) { Bug(e, 0x55E2DAF8U); }
                // The lock is retaken under the name ScreenMessageHandler so the count is back
                // where it was before the release, ready for the caller's own UnLock.
                Lock("ScreenMessageHandler");
                return (int)retVal;
            }
        }
        catch (Exception e)
        {
            Bug(e, 0x8A3AC4AAU);
        }

        // GMM_MESSAGE_AND_TITLE goes to the output window only, with no dialog and no return value
        // other than GMR_RtnOk.
        if (type == (int)GasketMsgMake.GMM_MESSAGE_AND_TITLE)
        {
            DevTool.OutputWindow.OutputLines(msg);
        }
        else if (type == (int)GasketMsgMake.GMM_ERROR_CAUSE_BUILD_OUTPUT_TO_JUST_POP)
        {
            // The build output tab is popped before the lines are written, so the error appears
            // where the user is looking.
            DevTool.TabPageMgr.BuildOutputJustPop();
            DevTool.OutputWindow.OutputLines(msg);
        }
        else if (type == (int)GasketMsgMake.GMM_MESSAGE_CAUSE_EXPLAIN_TAB_TO_POP)
        {
            // Explain requests go to the main form's explain view and, like the two branches
            // above, return GMR_RtnOk.
            DevTool.MainForm.Explain(msg);
        }
        else
        {
            // UpdateIde runs only while no thread holds the lock; the wrappers' catch blocks call
            // in here with the lock still held.
            if (!Gasket.IsLocked())
            {
                DevTool.MainForm.Form.UpdateIde();
            }

            // State machine painting is switched off for as long as the dialog is up and back on
            // once the user has answered.
            MainForm.StateMachinePaintDisabled = true;

            // Only GMM_MESSAGE_HAS_OK_BUTTON_ONLY gets a lone OK button; every other dialog type
            // gets OK and Cancel.
            MessageBoxButtons buttons = type == (int)GasketMsgMake.GMM_MESSAGE_HAS_OK_BUTTON_ONLY ?
                MessageBoxButtons.OK : MessageBoxButtons.OKCancel;

            DialogResult result;
            // GMT_FOR_USER_SOURCE_VIEW messages use the fixed-font box so source text keeps its
            // columns, and every other font uses the standard MessageBox.
            if (font_int == (int)GasketMsgFont.GMT_FOR_USER_SOURCE_VIEW)
            {
                result = MessageBoxFixedFont.ShowTopDialog(title, msg, buttons);
            }
            else
            {
                result = MessageBox.Show(msg, title, buttons);
            }

            // Cancel maps to GMR_RtnCancel and OK to GMR_RtnOk; any other dialog result maps to
            // GMR_RtnContinue.
            retVal = result == DialogResult.Cancel ? GasketMsgRtn.GMR_RtnCancel :
                     result == DialogResult.OK ? GasketMsgRtn.GMR_RtnOk : GasketMsgRtn.GMR_RtnContinue;

            MainForm.StateMachinePaintDisabled = false;
        }

        return (int)retVal;
    }

    /// <summary>
    /// The library calls this to check the compiler tool. It finds the tool directory for the named
    /// target, runs the tool with -version in that directory, and returns PASS only when the output
    /// parses and meets the minimum version passed in. If the executable is missing, it returns
    /// FAIL without running anything.
    /// </summary>
    private static int ChkDevToolHandler(string targetStr, int minVerHi, int minVerLo, int minBuildChar)
    {
        PASSFAIL retVal = PASSFAIL.FAIL;

        FileName dirName = null;

        try
        {
            // A lookup failure is reported through Bug and leaves dirName null for the path built
            // below.
            TargetRootTreeNode target = ProjectFile.FindTargetStructure(targetStr);
            dirName = ProjectFile.GetToolDir(target, BuildTool.ETEC_CC);
        }
        catch (Exception e)
        {
            Bug(e, 0x8886CDC4U);
        }


        FileName etecCC = new FileName();
        etecCC.MakeNewFilename(dirName, "etec_cc.exe");

        if (etecCC.IsExist)
        {
            // Redirected output needs the shell turned off, and CreateNoWindow keeps a console
            // from flashing up while the version is read.
            ProcessStartInfo processStartInfo = new ProcessStartInfo(etecCC.Read());
            processStartInfo.Arguments = "-version";
            processStartInfo.RedirectStandardOutput = true;
            processStartInfo.UseShellExecute = false;
            processStartInfo.CreateNoWindow = true;
            processStartInfo.WorkingDirectory = dirName.Read();

            Process versionCheckProc = Process.Start(processStartInfo);
            StreamReader sRead = versionCheckProc.StandardOutput;
            // All of the output is read before WaitForExit. Waiting first could leave both
            // processes stuck if the tool filled the pipe while no one was reading it.
            string versionOutputStr = sRead.ReadToEnd();
            versionCheckProc.WaitForExit();

            int eTecVersionHi, eTecVersionLo, eTecBuildCharAsDouble;

            // The three checks run in order and stop at the first failure. Output that doesn't
            // parse, or a version below minVerHi, minVerLo and minBuildChar according to
            // AshUtil.VerifyVersion, leaves FAIL.
            if (versionCheckProc.HasExited &&
                AshUtil.ParseETecVersionStr(
                    versionOutputStr, out eTecVersionHi, out eTecVersionLo, out eTecBuildCharAsDouble) == PASSFAIL.PASS &&
                AshUtil.VerifyVersion(
                    minVerHi, minVerLo, minBuildChar, eTecVersionHi, eTecVersionLo, eTecBuildCharAsDouble) == PASSFAIL.PASS)
            {
                retVal = PASSFAIL.PASS;
            }

            // The reader is closed only on the path where the tool was started; when the
            // executable is missing there is nothing to close.
            sRead.Close();
        }

        return (int)retVal;
    }

    /// <summary>
    /// A variant of ScreenMessageHandler without the explain tab, the fixed-font box or the paint
    /// toggle. Off the GUI thread it forwards msg, title and type through Invoke and returns
    /// GMR_RtnOk whatever the GUI side answered.
    /// </summary>
    public static int CheckDevToolHandler(string msg, string title, int type)
    {
        if (MainForm.Form.InvokeRequired)
        {
            try
            {
                MainForm.Form.Invoke(
                    MainForm.Form._screenMessageHandlerDelegate, msg, title, type);
            }
            catch (Exception e)    // on shut down can get exception here.
            {
                Gasket.Bug(e, 0x217D7216);
            }
            return (int)GasketMsgRtn.GMR_RtnOk;
        }

        GasketMsgRtn retVal = GasketMsgRtn.GMR_RtnOk;

        // On the GUI thread the same three-way choice applies as in ScreenMessageHandler, except
        // that explain requests fall through to a dialog.
        if (type == (int)GasketMsgMake.GMM_MESSAGE_AND_TITLE)
        {
            DevTool.OutputWindow.OutputLines(msg);
        }
        else if (type == (int)GasketMsgMake.GMM_ERROR_CAUSE_BUILD_OUTPUT_TO_JUST_POP)
        {
            DevTool.TabPageMgr.BuildOutputJustPop();
            DevTool.OutputWindow.OutputLines(msg);
        }
        else
        {
            MessageBoxButtons buttons = type == (int)GasketMsgMake.GMM_MESSAGE_HAS_OK_BUTTON_ONLY ?
                MessageBoxButtons.OK : MessageBoxButtons.OKCancel;
            DialogResult result = MessageBox.Show(msg, title, buttons);
            retVal = result == DialogResult.Cancel ? GasketMsgRtn.GMR_RtnCancel :
                result == DialogResult.OK ? GasketMsgRtn.GMR_RtnOk : GasketMsgRtn.GMR_RtnContinue;
        }

        return (int)retVal;
    }


    /// <summary>
    /// Takes the process-wide lock and records callerName for the deadlock message. Every
    /// successful call must be matched by exactly one UnLock on the same thread, which is why the
    /// wrappers release in finally and return without releasing when this fails.
    /// </summary>
    private static PASSFAIL
    Lock(string callerName)
    {
        return LockUnlockDll(true, callerName);
    }

    /// <summary>
    /// Releases one level of the lock. It must run on the thread that took the lock, because
    /// Mutex.ReleaseMutex throws on a thread that does not own the mutex.
    /// </summary>
    private static PASSFAIL UnLock()
    {
        return LockUnlockDll(false, null);
    }

    /// <summary>
    /// The Mutex can be taken again by the thread that already owns it, so nested wrappers on one
    /// thread raise and lower the count, for example 0 to 1 to 2 and back to 0. The GUI thread and
    /// RunMgr.SimThread are the only threads admitted; before MainForm.Form exists, any thread is
    /// admitted.
    /// </summary>
    private static PASSFAIL LockUnlockDll(bool isLock, string callerName)
    {
        PASSFAIL retVal = PASSFAIL.PASS;

        if (isLock)
        {
            // Only the GUI thread and the simulation thread may call into the gasket
            if ((MainForm.Form != null) && MainForm.Form.InvokeRequired &&
                (System.Threading.Thread.CurrentThread != RunMgr.SimThread))
            {
                try
                {
                    // A rejected thread can't show a dialog itself, so the Internal Error text is
                    // marshaled to the GUI thread, and FAIL is returned without touching the
                    // mutex.
                    MainForm.Form.Invoke(MainForm.Form._screenMessageHandlerDelegate,
                        "A Gasket call has been made from a non-GUI thread!", "Internal Error", 2);
                }
                catch (Exception e) { Bug(e, 0xA2242402U); }
                return PASSFAIL.FAIL;
            }

            // Waits up to 30000 ms, 30 seconds, for the other admitted thread to release. On
            // timeout the lock is not taken, the count stays unchanged, and the last recorded
            // caller is shown to help find the holder.
            if (!mut.WaitOne(30000))
            {
                MessageBox.Show("The gasket lock appears to be deadlocked, last recorded caller was '" + g_lockCallingFunc + "'");
                return PASSFAIL.FAIL;
            }

            // The count and caller name are updated only after the mutex is owned, so they are
            // written by one thread at a time.
            g_LockCnt++;
            g_lockCallingFunc = callerName;
        }
        else
        {
            // The count drops before the release, so IsLocked turns false no later than the moment
            // another thread can take the lock.
            g_LockCnt--;
            mut.ReleaseMutex();
        }

        return retVal;
    }

    /// <summary>
    /// The count is shared by both admitted threads, so a nonzero value means some thread holds the
    /// lock, not necessarily the caller.
    /// </summary>
    private static bool IsLocked()
    {
        return g_LockCnt != 0;
    }

    /// <summary>
    /// Holds the name passed by the latest successful Lock. It isn't cleared on release, so after a
    /// release it still names the most recent holder, which is what the timeout message reports.
    /// </summary>
    private static string g_lockCallingFunc = null;
    private static int g_LockCnt = 0;
    private static System.Threading.Mutex mut = new System.Threading.Mutex();   // in C# we have to create the Mutex in global area (not local in function) else gets disposed
    private static readonly Object _locker = new Object();
    /// <summary>
    /// Sends a message and its second text to the library's make_message with the given type and
    /// font, inside the lock. Both strings get 20000-byte buffers, far larger than BUF_LENGTH.
    /// </summary>
    private static void Message(String msg1, String msg2,
    GasketMsgMake gasketMsgMake, GasketMsgFont gasketMsgFont)
    {
        if (Gasket.Lock("Message") != PASSFAIL.PASS) return;     // always release in finally below

        try
        {
            byte[] msg1ByteArray = AshUtil.ConvertStringToByteArray(msg1, 20000);
            byte[] msg2ByteArray = AshUtil.ConvertStringToByteArray(msg2, 20000);

            SafeNativeMethods.make_message(msg1ByteArray, msg2ByteArray, gasketMsgMake, gasketMsgFont);

            AshUtil.CheckForBufferOverrun(msg1ByteArray);
            AshUtil.CheckForBufferOverrun(msg2ByteArray);
        }
        catch
        {
            // A failure here goes straight to ScreenMessageHandler rather than through Bug,
            // because Bug ends in Message and would come back into this method.
            ScreenMessageHandler("failure in Message()", "Internal Bug", 2, (int)gasketMsgFont);
        }
        finally
        {
            Gasket.UnLock();
        }
    }

    /// <summary>
    /// GMM_MESSAGE_AND_TITLE is the type ScreenMessageHandler writes to the output window instead
    /// of showing a dialog.
    /// </summary>
    public static void TitleMessage(String title, String msg, GasketMsgFont font)
    {
        Gasket.Message(title, msg, GasketMsgMake.GMM_MESSAGE_AND_TITLE, font);
    }

    /// <summary>
    /// Error, Warning and Info put the text in the first slot and leave the second empty. Error and
    /// Warning first set their CmdLine flag, so the flag is recorded before the message is sent.
    /// </summary>
    public static void Error(String msg)
    {
        DevTool.CmdLine.SetGasketError();  // do this before is shutting down
        Gasket.Message(msg, "", GasketMsgMake.GMM_ERROR, GasketMsgFont.GMT_FontDefault);
    }

    public static void Warning(String msg)
    {
        DevTool.CmdLine.SetGasketWarning();
        Gasket.Message(msg, "", GasketMsgMake.GMM_WARNING, GasketMsgFont.GMT_FontDefault);
    }

    public static void Info(String msg)
    {
        Gasket.Message(msg, "", GasketMsgMake.GMM_MESSAGE, GasketMsgFont.GMT_FontDefault);
    }


    /// <summary>
    /// This displays warnings only on the developers' own computers.
    /// </summary>
    public static void BelreZaOnlyBug(String msg)
    {
        // After the first successful license lookup the answer comes from the cache, so a stream
        // of these calls doesn't reach the library for the check.
        if (Gasket.IsTeamBelreZaComputer())
        {
            Gasket.Bug(msg);
        }
    }

    /// <summary>
    /// Lets the thread-safe variants below post Bug(string) to the GUI thread with BeginInvoke.
    /// </summary>
    private delegate void Function_string(String s);


    /// <summary>
    /// Marks the run as having hit a bug, then sends the text through Message as a warning bug.
    /// During shutdown on a non-UI thread the process exits with code -1 after a beep, so the
    /// message is never shown.
    /// </summary>
    public static void Bug(String msg)
    {
        DevTool.CmdLine.SetGasketBug();    // do this before is shutting down, lets caller know not succesfull if shutting down

        if (MainForm.IsShuttingDown && !MainForm.IsUserInterfaceThead())
        {
            SystemSounds.Beep.Play();

            // don't do message box, which is one source of hang up.
            Environment.Exit(-1);
        }
        // This goes through Message and so takes the lock; from a wrapper's catch block on the
        // same thread that works because the Mutex can be re-entered.
        Gasket.Message(msg, "", GasketMsgMake.GMM_WARNING_BUG, GasketMsgFont.GMT_FontDefault);
    }

    /// <summary>
    /// Appends a hexadecimal tag to the exception text; for example uniqueId 0x8A3AC4AA gives a
    /// last line of ID-8A3AC4AA.
    /// </summary>
    public static void Bug(Exception e, uint uniqueId)
    {
        Bug(e.ToString() + Environment.NewLine + "ID-" + uniqueId.ToString("X"));
    }
    /// <summary>
    /// Accepts a null exception, in which case only the ID line is sent. From another thread Bug is
    /// posted with BeginInvoke, which returns without waiting, so the caller doesn't block on the
    /// dialog or the lock.
    /// </summary>
    public static void ThreadSafeBug(Exception e, uint uniqueId)
    {
        String msg = "";
        if (e != null) { msg = e + Environment.NewLine; }

        msg += "ID-" + uniqueId.ToString("X");

        if (MainForm.Form.InvokeRequired)
        {
            Function_string delgOps = Bug;
            MainForm.Form.BeginInvoke(delgOps, msg);
        }
        else
        {
            Bug(msg);
        }
    }


    /// <summary>
    /// Same as ThreadSafeBug, with userMsg on its own line after the ID; for example id 0x1F gives
    /// ID-1F followed by the user text.
    /// </summary>
    public static void ThreadSafeBugWithMessage(Exception e, uint uniqueId, string userMsg)
    {
        String msg = "";
        if (e != null) { msg = e + Environment.NewLine; }

        msg += "ID-" + uniqueId.ToString("X") + Environment.NewLine + userMsg;

        if (MainForm.Form.InvokeRequired)
        {
            Function_string delgOps = Bug;
            MainForm.Form.BeginInvoke(delgOps, msg);
        }
        else
        {
            Bug(msg);
        }
    }

    /// <summary>
    /// Sets the same CmdLine bug flag as Bug but sends GMM_FATAL_BUG, and it has no shutdown exit
    /// path.
    /// </summary>
    public static void FatalBug(String msg)
    {
        DevTool.CmdLine.SetGasketBug();
        Gasket.Message(msg, "", GasketMsgMake.GMM_FATAL_BUG, GasketMsgFont.GMT_FontDefault);
    }




    /// <summary>
    /// Performs one file action of the given type for a target. fileName goes in a BUF_LENGTH
    /// buffer and is written back only for GFA_GetName when the call passes, so other actions leave
    /// the caller's string unchanged.
    /// </summary>
    public static PASSFAIL DoFile(string targetName, ref string fileName, GasketFileType gasketFileType, GasketFileAction gasketFileAction, int indexOrChannel)
    {
        if (Lock("DoFile") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] targetNameByteArray = AshUtil.ConvertStringToByteArray(targetName, 0);
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray(fileName, BUF_LENGTH);

            retVal = SafeNativeMethods.do_file(
                targetNameByteArray, fileNameByteArray, gasketFileType, gasketFileAction, indexOrChannel);

            // For GFA_GetName the buffer starts with the caller's string and ends with the name
            // the library wrote.
            if ((gasketFileAction == GasketFileAction.GFA_GetName) && (PASSFAIL.PASS == retVal))
            {
                fileName = AshUtil.ConvertByteArrayToString(fileNameByteArray);
            }

            AshUtil.CheckForBufferOverrun(targetNameByteArray);
            AshUtil.CheckForBufferOverrun(fileNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in DoFile()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    /// <summary>
    /// Works like DoFile for the source search list. searchOrder goes by ref and may change on any
    /// call, while fileName and isProject are written back only for GFA_GetName on PASS.
    /// </summary>
    public static PASSFAIL DoSourceCodeSearch(
        string targetName, ref string fileName, GasketFileAction gasketFileAction,
        int index, ref int searchOrder, ref bool isProject)
    {
        if (Lock("DoSourceCodeSearch") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] targetNameByteArray = AshUtil.ConvertStringToByteArray(targetName, 0);
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray(fileName, BUF_LENGTH);
            // isProject is copied into a local so the caller's value changes only on the GetName
            // success path below.
            Boolean localIsProject = isProject;

            retVal = SafeNativeMethods.do_source_code_search(
                targetNameByteArray, fileNameByteArray, gasketFileAction, index, ref searchOrder, ref localIsProject);

            if ((gasketFileAction == GasketFileAction.GFA_GetName) && (PASSFAIL.PASS == retVal))
            {
                fileName = AshUtil.ConvertByteArrayToString(fileNameByteArray);
                isProject = localIsProject;
            }

            AshUtil.CheckForBufferOverrun(targetNameByteArray);
            AshUtil.CheckForBufferOverrun(fileNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in DoSourceCodeSearch()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    /// <summary>
    /// Sends one command-line option and returns the library's text response, which is decoded
    /// whether or not the call passed. The option text is included in the failure message to show
    /// which option threw.
    /// </summary>
    public static PASSFAIL SetCmdLineOption(GasketCmdLineOption cmdLineOption, string optionStr, out string responseBytes)
    {
        responseBytes = "";

        if (Lock("SetCmdLineOption") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] optionStrByteArray = AshUtil.ConvertStringToByteArray(optionStr, BUF_LENGTH);
            byte[] responseByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
            retVal = SafeNativeMethods.set_cmd_line_option(cmdLineOption, optionStrByteArray, responseByteArray);
            responseBytes = AshUtil.ConvertByteArrayToString(responseByteArray);

            AshUtil.CheckForBufferOverrun(optionStrByteArray);
            AshUtil.CheckForBufferOverrun(responseByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in SetCmdLineOption(); " + optionStr);
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }




    /// <summary>
    /// Gathers where a target is stopped: source and mixed line numbers, script position, state
    /// machine names, and pop and exit types. Strings and the halted flag are copied only on PASS.
    /// The line numbers and the two enums go by ref, so they carry whatever the library wrote.
    /// </summary>
    public static PASSFAIL GetActiveInfo(
        string targetName, out bool isHaltedTarget, out string srcFileName, out int srcOnlyFilelineNum,
        out int mixedFileLineNum, out string scriptFileName, out int scriptFileLineNum,
        out string stateMachineFileName, out string stateName, out string currentStateName,
        out string previousStateName, out string lastTransitionName, out GasketPopType popType,
        out GasketScriptExitType scriptExitType)
    {
        // Every output gets a neutral value first, so a lock failure returns FAIL with empty
        // names, -1 lines and the two INVALID enums.
        isHaltedTarget = false;
        srcFileName = "";
        srcOnlyFilelineNum = mixedFileLineNum = -1;
        scriptFileName = "";
        scriptFileLineNum = -1;
        stateMachineFileName = "";
        stateName = "";
        currentStateName = "";
        previousStateName = "";
        lastTransitionName = "";
        popType = GasketPopType.GPT_INVALID;
        scriptExitType = GasketScriptExitType.GSET_INVALID;

        if (Lock("GetActiveInfo") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] targetNameByteArray = AshUtil.ConvertStringToByteArray(targetName, BUF_LENGTH);
            byte[] srcBaseNameByteArray = AshUtil.ConvertStringToByteArray(srcFileName, BUF_LENGTH);
            byte[] scriptBaseNameByteArray = AshUtil.ConvertStringToByteArray(scriptFileName, BUF_LENGTH);
            byte[] stateMachineNameByteArray = AshUtil.ConvertStringToByteArray(scriptFileName, BUF_LENGTH);
            byte[] stateNameByteArray = AshUtil.ConvertStringToByteArray(scriptFileName, BUF_LENGTH);
            byte[] currentStateNameByteArray = AshUtil.ConvertStringToByteArray(currentStateName, BUF_LENGTH);
            byte[] previousStateNameByteArray = AshUtil.ConvertStringToByteArray(previousStateName, BUF_LENGTH);
            byte[] lastTransitionNameByteArray = AshUtil.ConvertStringToByteArray(lastTransitionName, BUF_LENGTH);
            // The halted flag goes through a local so that it reaches the caller only on PASS.
            bool localIsHaltedTarget = false;

            retVal = SafeNativeMethods.get_active_info(
                targetNameByteArray, ref localIsHaltedTarget, srcBaseNameByteArray, ref srcOnlyFilelineNum,
                ref mixedFileLineNum, scriptBaseNameByteArray, ref scriptFileLineNum, stateMachineNameByteArray,
                stateNameByteArray, currentStateNameByteArray, previousStateNameByteArray,
                lastTransitionNameByteArray, ref popType, ref scriptExitType);

            if (PASSFAIL.PASS == retVal)
            {
                isHaltedTarget = localIsHaltedTarget;
                targetName = AshUtil.ConvertByteArrayToString(targetNameByteArray);
                srcFileName = AshUtil.ConvertByteArrayToString(srcBaseNameByteArray);
                scriptFileName = AshUtil.ConvertByteArrayToString(scriptBaseNameByteArray);
                stateMachineFileName = AshUtil.ConvertByteArrayToString(stateMachineNameByteArray);
                stateName = AshUtil.ConvertByteArrayToString(stateNameByteArray);
                currentStateName = AshUtil.ConvertByteArrayToString(currentStateNameByteArray);
                previousStateName = AshUtil.ConvertByteArrayToString(previousStateNameByteArray);
                lastTransitionName = AshUtil.ConvertByteArrayToString(lastTransitionNameByteArray);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetActiveInfo()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// The license status and type go by ref and start as demo and node-lock; the product name is
    /// decoded only on PASS.
    /// </summary>
    public static PASSFAIL GetProductLicenseInfo(
        out string productName, out LICENSE_STATUS ls, out LICENSE_TYPE lt)
    {
        productName = "";
        ls = LICENSE_STATUS.LS_DEMO_LICENSE;
        lt = LICENSE_TYPE.LT_NODE_LOCK;


        if (Lock("GetProductLicenseInfo") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] productNameByteArray = AshUtil.ConvertStringToByteArray(productName, BUF_LENGTH);

            retVal = SafeNativeMethods.get_product_license_info(
                productNameByteArray, ref ls, ref lt);

            if (PASSFAIL.PASS == retVal)
            {
                productName = AshUtil.ConvertByteArrayToString(productNameByteArray);
            }

            AshUtil.CheckForBufferOverrun(productNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetProductLicenseInfo()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// Reads the cluster count from a register definition file; it stays -1 when the lock fails or
    /// the call throws.
    /// </summary>
    public static PASSFAIL GetGtmRegDefFileInfo(FileName FileName, out int numClusters)
    {
        numClusters = INVALID_ETPU_CHAN_NUM;

        if (Lock("GetGtmRegDefFileInfo") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray(FileName.Read(), BUF_LENGTH);

            retVal = SafeNativeMethods.get_gtm_reg_def_file_info(
                fileNameByteArray, ref numClusters);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetGtmRegDefFileInfo()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// Fetches one mixed assembly line by file name. A lock failure, a failed call, an empty line
    /// or an exception all give null, so callers have one value to test.
    /// </summary>
    public static string GetMixedAsmLine(string targetName, string fileName, int mixedAsmLine)
    {
        string retVal = null;

        if (Lock("GetMixedAsmLine") != PASSFAIL.PASS) return null;     // always release in finally below

        try
        {
            byte[] targetNameByteArray = AshUtil.ConvertStringToByteArray(targetName, 0);
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray(fileName, BUF_LENGTH);
            byte[] asmLineByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);

            if (PASSFAIL.PASS == SafeNativeMethods.get_mixed_asm_line(
                targetNameByteArray, fileNameByteArray, asmLineByteArray, mixedAsmLine))
            {
                retVal = AshUtil.ConvertByteArrayToString(asmLineByteArray);

                // An empty line is turned into null, the same value a failure gives.
                if (retVal.Length <= 0)
                {
                    retVal = null;
                }
            }
            AshUtil.CheckForBufferOverrun(targetNameByteArray);
            AshUtil.CheckForBufferOverrun(fileNameByteArray);
            AshUtil.CheckForBufferOverrun(asmLineByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetMixedAsmLine()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }




    // These make it much faster to access the asmLine than the GetMixedAsmLine() above.
    public static PASSFAIL GetMixedAsmHandle(string targetName, string fileName, out int handle)
    {
        // The handle stays -1 unless the library sets it. Once obtained, it lets
        // GetMixedAsmLineViaHandle and IsMixedAsmLineViaHandle skip sending the target and file
        // name strings on every line.
        handle = -1;

        if (Lock("GetMixedAsmHandle") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] targetNameByteArray = AshUtil.ConvertStringToByteArray(targetName, 0);
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray(fileName, BUF_LENGTH);

            retVal = SafeNativeMethods.get_mixed_asm_handle(
                targetNameByteArray, fileNameByteArray, ref handle);

            AshUtil.CheckForBufferOverrun(targetNameByteArray);
            AshUtil.CheckForBufferOverrun(fileNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetMixedAsmHandle()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// Follows the same null rules as GetMixedAsmLine, with the line looked up through a handle
    /// from GetMixedAsmHandle.
    /// </summary>
    public static string GetMixedAsmLineViaHandle(int handle, int mixedAsmLineNum)
    {
        string retVal = null;

        if (Lock("GetMixedAsmLineViaHandle") != PASSFAIL.PASS) return null;     // always release in finally below

        try
        {
            byte[] asmLineByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);

            if (PASSFAIL.PASS == SafeNativeMethods.get_mixed_asm_line_via_handle(
                handle, asmLineByteArray, mixedAsmLineNum))
            {
                retVal = AshUtil.ConvertByteArrayToString(asmLineByteArray);

                if (retVal.Length <= 0)
                {
                    retVal = null;
                }
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetMixedAsmLineViaHandle()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// isAsmLine starts false and goes by ref, so it is false after a lock failure and otherwise
    /// holds whatever the library wrote.
    /// </summary>
    public static PASSFAIL IsMixedAsmLineViaHandle(int handle, int mixedAsmLine, out bool isAsmLine)
    {
        isAsmLine = false;

        if (Lock("IsMixedAsmLineViaHandle") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.is_mixed_asm_line_via_handle(handle, mixedAsmLine, ref isAsmLine);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in IsMixedAsmLineViaHandle()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// Maps the library's coverage flags for one mixed line to a Coverage value. Invalid means the
    /// lock failed, the call returned FAIL, or something threw.
    /// </summary>
    public static Coverage GetCoverage(string targetName, string fileName, int mixedAsmLineNum)
    {
        if (Lock("GetCoverage") != PASSFAIL.PASS) return Coverage.Invalid;     // always release in finally below

        Coverage retVal = Coverage.Invalid;
        try
        {
            byte[] targetNameByteArray = AshUtil.ConvertStringToByteArray(targetName, 0);
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray(fileName, BUF_LENGTH);
            // flags starts with every bit set and is replaced by the library's answer.
            uint flags = 0xFFFFFFFF;
            PASSFAIL localRetVal = SafeNativeMethods.get_coverage(
                targetNameByteArray, fileNameByteArray, mixedAsmLineNum, ref flags);

            COVERAGE_FLAG cFlags = (COVERAGE_FLAG)flags;
            // Any status other than FAIL is accepted. The switch compares the whole flag word, so
            // ENTRY_INFERRED_HIT counts as a full hit, and any value not listed, such as two flags
            // combined, becomes Invalid (no coverage shown).
            if (localRetVal != PASSFAIL.FAIL)
            {
                retVal = cFlags switch
                {
                    COVERAGE_FLAG.COVERAGE_ALL_HIT => Coverage.All,
                    COVERAGE_FLAG.COVERAGE_ENTRY_INFERRED_HIT => Coverage.All,  // equivalent to COVERAGE_FLAG.COVERAGE_ALL_HIT
                    COVERAGE_FLAG.COVERAGE_C_HIT_PARTIAL => Coverage.SrcPartial,
                    COVERAGE_FLAG.COVERAGE_ASM_BRANCH_FALSE_HIT => Coverage.AsmNonBranchTaken,
                    COVERAGE_FLAG.COVERAGE_ASM_BRANCH_TRUE_HIT => Coverage.AsmBranchTaken,
                    COVERAGE_FLAG.COVERAGE_BRANCH_NO_HIT => Coverage.BranchNone,
                    COVERAGE_FLAG.COVERAGE_INSTR_NO_HIT => Coverage.None,
                    COVERAGE_FLAG.COVERAGE_OFF => Coverage.Invalid,
                    _ => Coverage.Invalid,
                };
            }

            AshUtil.CheckForBufferOverrun(targetNameByteArray);
            AshUtil.CheckForBufferOverrun(fileNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetCoverage()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }




    /// <summary>
    /// fileLine and asmOffset both go by ref, so the library can replace them with the line and
    /// offset it settles on for the source or assembly view, depending on isSource.
    /// </summary>
    public static PASSFAIL FindNearestValidLine(
        string fileName, bool isSource, ref int fileLine, ref int asmOffset)
    {
        if (Lock("FindNearestValidLine") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray(fileName, BUF_LENGTH);

            retVal = SafeNativeMethods.find_nearest_valid_line(
                fileNameByteArray, isSource, ref fileLine, ref asmOffset);

            AshUtil.CheckForBufferOverrun(fileNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in FindNearestValidLine()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// Creates a breakpoint in one call from its location, its active flag, three hit counts, a
    /// condition and an action. The caller supplies handle.
    /// </summary>
    public static PASSFAIL AddBkpnt(
        string fileName, int fileLine, bool isSource, int asmOffset, bool isActive,
        int hitCountCurrent, int hitCountTrigger, int hitCountLimit, string condExpr, string action, int handle)
    {
        if (Lock("AddBkpnt") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray(fileName, BUF_LENGTH);
            byte[] condExprByteArray = AshUtil.ConvertStringToByteArray(condExpr, BUF_LENGTH);
            byte[] actionByteArray = AshUtil.ConvertStringToByteArray(action, BUF_LENGTH);

            retVal = SafeNativeMethods.add_breakpoint(
                fileNameByteArray, fileLine, isSource, asmOffset, isActive,
                hitCountCurrent, hitCountTrigger, hitCountLimit, condExprByteArray, actionByteArray, handle);

            AshUtil.CheckForBufferOverrun(fileNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in AddBkpnt()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    /// <summary>
    /// Reports the current hit count for a breakpoint handle; the count is copied only on PASS and
    /// is 0 otherwise.
    /// </summary>
    public static PASSFAIL GetBkpntStatus(int handle, out int hitCountCurrent)
    {
        hitCountCurrent = 0;

        if (Lock("GetBkpntStatus") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            int localHitCountCurrent = 0;

            retVal = SafeNativeMethods.get_breakpoint_status(
                handle, ref localHitCountCurrent);

            if (PASSFAIL.PASS == retVal)
            {
                hitCountCurrent = localHitCountCurrent;
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in AddBkpnt()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }





    /// <summary>
    /// Clears every breakpoint in one call and returns the library's status.
    /// </summary>
    public static PASSFAIL DeleteAllBkpnts()
    {
        if (Lock("DeleteAllBkpnts") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.delete_all_breakpoints();
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in DeleteAllBkpnts()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <returns>
    /// Returns exactly one "Active Target"
    /// Returns INVALID_TARGET_INDEX if no active target or any error encountered attempting to determine the active target.
    /// </returns>
    public static int GetActiveTarget()
    {
        if (Lock("GetActiveTarget") != PASSFAIL.PASS) return INVALID_TARGET_INDEX;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        int targetIndex = INVALID_TARGET_INDEX;

        try
        {
            // One library entry point serves both get and set: this method passes true, and
            // SetActiveTarget passes false.
            retVal = SafeNativeMethods.get_set_active_target(ref targetIndex, true);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetActiveTarget()");
        }
        finally
        {
            UnLock();
        }

        // Any failure, whether the call itself or an exception, collapses to INVALID_TARGET_INDEX,
        // so the caller gets exactly one index or -1.
        return (PASSFAIL.PASS != retVal) ? INVALID_TARGET_INDEX : targetIndex;
    }

    public static PASSFAIL SetActiveTarget(int targetIndex)
    {
        if (Lock("SetActiveTarget") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // targetIndex goes by ref to the shared entry point, but it is a value parameter here,
            // so the caller's variable is not affected by anything the library writes.
            retVal = SafeNativeMethods.get_set_active_target(ref targetIndex, false);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in SetActiveTarget()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    // Returns the target info (name and type) in gasket.
    public static PASSFAIL GetTarget(int targetIndex, ref string name, ref GasketTargetType gasketTargetType)
    {
        if (Lock("GetTarget") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] nameByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);

            retVal = SafeNativeMethods.get_target_info(
                targetIndex, nameByteArray, ref gasketTargetType);

            // The name is decoded whenever the status isn't FAIL. gasketTargetType goes by ref, so
            // it can change whatever the status.
            if (PASSFAIL.FAIL != retVal)
            {
                name = AshUtil.ConvertByteArrayToString(nameByteArray);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetTarget()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    public static PASSFAIL GetActiveETpuChan(out int chanNum)
    {
        // chanNum is -1 until the library sets it, which is also what a lock failure returns.
        chanNum = INVALID_ETPU_CHAN_NUM;

        if (Lock("GetActiveETpuChan") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.get_active_etpu_chan(ref chanNum);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetActiveETpuChan()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Starts a step or run of the given type. A time and an angle are both always sent, and the
    /// lock is recorded under the name StepRun.
    /// </summary>
    public static PASSFAIL SetToRunning(
        GasketStepRun type, int count, string targetName,
        string fileName, string stateName, int fileLine, bool isMixedAsm)
    {
        if (Lock("StepRun") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] targetNameByteArray = AshUtil.ConvertStringToByteArray(targetName, 0);
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray(fileName, BUF_LENGTH);
            byte[] stateNameByteArray = AshUtil.ConvertStringToByteArray(stateName, BUF_LENGTH);

            // The absolute goto time is chosen only for GSR_GOTO_ABS_TIME, and every other type
            // carries the delta time.
            BrateRen.Engineering_Units e = type == GasketStepRun.GSR_GOTO_ABS_TIME ?
                RunMgr.GotoAbsTime : RunMgr.GotoDeltaTime;

            // Likewise the absolute angle goes only with GSR_GOTO_ABS_ANGLE, and every other type
            // carries the delta angle.
            SettingAngle a = type == GasketStepRun.GSR_GOTO_ABS_ANGLE ?
                RunMgr._gotoAbsAngle : RunMgr._gotoDeltaAngle;

            // The time travels as its KS, SEC, MS, US and NS fields, and the angle as cycles,
            // degrees and hundredths.
            retVal = SafeNativeMethods.set_to_running(
                type, count, targetNameByteArray,
                fileNameByteArray, stateNameByteArray, fileLine, isMixedAsm,
                e.KS, e.SEC, e.MS, e.US, e.NS,
                a.Cycles, a.Degrees, a.Hundredths);

            AshUtil.CheckForBufferOverrun(targetNameByteArray);
            AshUtil.CheckForBufferOverrun(fileNameByteArray);
            AshUtil.CheckForBufferOverrun(stateNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in StepRun()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Looks up text for a state machine transition; the explanation is decoded whenever the status
    /// isn't FAIL.
    /// </summary>
    public static PASSFAIL LookupSpd816Explanation(
        string transitionStr, out string explanationStr)
    {
        explanationStr = "";

        if (Lock("LookupSpd816Explanation") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] transitionStrByteArray = AshUtil.ConvertStringToByteArray(transitionStr, BUF_LENGTH);
            byte[] explanationStrByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);

            retVal = SafeNativeMethods.lookup_spd816_sm_transition_explanation(
                transitionStrByteArray, explanationStrByteArray);

            if (PASSFAIL.FAIL != retVal)
            {
                explanationStr = AshUtil.ConvertByteArrayToString(explanationStrByteArray);
            }

            AshUtil.CheckForBufferOverrun(transitionStrByteArray);
            AshUtil.CheckForBufferOverrun(explanationStrByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in get_spd816_sm_transition_explanation()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    public static PASSFAIL RunObjectsForAwhile()
    {
        if (Lock("RunObjectsForAwhile") != PASSFAIL.PASS)
        {
            return PASSFAIL.PASS;  // return pass to avoid hanging program
        }


        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // Runs run_objects_for_awhile once under the lock; when the lock can't be had, nothing
            // runs and the earlier return reports PASS.
            retVal = SafeNativeMethods.run_objects_for_awhile();
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in RunObjectsForAwhile()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }




    /// <summary>
    /// Shorthand for GetTime with GTT_CURRENT_TIME and INVALID_TARGET_INDEX as the target.
    /// </summary>
    public static PASSFAIL
    GetCurrentTime(
        out BrateRen.U96 currentTime)
    {
        return GetTime(GasketTimeType.GTT_CURRENT_TIME, INVALID_TARGET_INDEX, out currentTime);
    }

    public static PASSFAIL GetTime(GasketTimeType gasketTimeType, int target_index,
    out BrateRen.U96 time)
    {
        // time is null when the lock fails or the call throws; once the call returns, time is
        // built from the three words whatever the status.
        time = null;

        if (Lock("GetTime") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            uint retVal_Most = 0;
            uint retVal_Middle = 0;
            uint retVal_Least = 0;

            retVal = SafeNativeMethods.get_time(gasketTimeType, target_index,
                ref retVal_Most,
                ref retVal_Middle,
                ref retVal_Least);

            // The U96 is built from the Most, Middle and Least words in the order the library
            // returns them.
            time = new BrateRen.U96(retVal_Most, retVal_Middle, retVal_Least);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetTime()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }




    public static PASSFAIL GetOldestDataTime(
        int targetIndex, WAVEFORM_TYPE waveformType,
        int nodeNum, int instance, out BrateRen.U96 oldestDataTime)
    {
        // Analog waveforms are answered from AnalogDataStorageMgr, always with PASS and without
        // the lock or the library. Only that path uses instance, since the library call below does
        // not take it.
        oldestDataTime = null;

        // Special case here just for speed.
        if (SignalsNames.IsAnalogWaveform(waveformType))
        {
            oldestDataTime = AnalogDataStorageMgr.GetOldestTime(targetIndex, (ANALOG_NODE_NUM)nodeNum, instance);
            return PASSFAIL.PASS;
        }

        if (Lock("GetOldestDataTime") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            uint most = 0;
            uint middle = 0;
            uint least = 0;

            retVal = SafeNativeMethods.get_oldest_data_time(
                targetIndex, waveformType, nodeNum,
                ref most,
                ref middle,
                ref least);

            // Other waveform types get the time from the library's three words, built whatever the
            // status.
            oldestDataTime = new BrateRen.U96(most, middle, least);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetOldestDataTime()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }




    public static PASSFAIL GetCodeAddressInfo(
        int targetIndex, uint address,
        out string disAsmStr, out string opcodeValStr,
        out string opcodeFormatStr, out FileName fileName, out int fileLine,
        out int mixedFileLine, out string fileLineStr)
    {
        // All outputs start empty or -1, with a new FileName, so a lock failure returns FAIL with
        // nothing filled.
        disAsmStr = opcodeValStr = opcodeFormatStr = "";
        fileName = new FileName();
        fileLine = -1;
        mixedFileLine = -1;
        fileLineStr = "";

        if (Lock("GetCodeAddressInfo") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // The disassembly, file name and line text buffers use BUF_LENGTH, while the opcode
            // value and format buffers are 101 bytes.
            byte[] disAsmStrByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
            byte[] opcodeValStrByteArray = AshUtil.ConvertStringToByteArray("", 101);
            byte[] opcodeFormatStrByteArray = AshUtil.ConvertStringToByteArray("", 101);
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
            byte[] fileLineStrByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);



            retVal = SafeNativeMethods.get_code_address_info(targetIndex, address,
                disAsmStrByteArray, opcodeValStrByteArray,
                opcodeFormatStrByteArray, fileNameByteArray, ref fileLine,
                ref mixedFileLine, fileLineStrByteArray);

            // The strings and the FileName are filled only on PASS. fileLine and mixedFileLine
            // went by ref and change whatever the status.
            if (PASSFAIL.PASS == retVal)
            {
                disAsmStr = AshUtil.ConvertByteArrayToString(disAsmStrByteArray);
                opcodeValStr = AshUtil.ConvertByteArrayToString(opcodeValStrByteArray);
                opcodeFormatStr = AshUtil.ConvertByteArrayToString(opcodeFormatStrByteArray);
                string fileNameStr = AshUtil.ConvertByteArrayToString(fileNameByteArray);
                fileName.Open(fileNameStr);
                fileLineStr = AshUtil.ConvertByteArrayToString(fileLineStrByteArray);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetCodeAddressInfo()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }



    // Status of dll or turning on traces in a given target's dll.
    public static PASSFAIL GetSetTrace(bool isGet, int targetIndex, TraceType traceType,
    ref bool isValidType, ref bool isStoreEnabled, ref uint chanMask, out bool isChanSupported, out IsDeviceWide isDeviceWide)
    {
        // isChanSupported and isDeviceWide start at false and IDW_No_ until the library sets them.
        // isValidType and isStoreEnabled go by ref in both directions.
        isChanSupported = false;
        isDeviceWide = IsDeviceWide.IDW_No_;

        if (Lock("GetSetTrace") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.get_set_trace(
                isGet, targetIndex, traceType,
                ref isValidType, ref isStoreEnabled, chanMask,
                ref isChanSupported, ref isDeviceWide);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetSetTrace()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    /// <summary>
    /// Gives the worst-case thread length for a channel and entry. steps and rams start at -1 and
    /// the time at its maximum, and the library's time replaces that maximum only on PASS.
    /// </summary>
    public static PASSFAIL GetWorstCaseThreadLength(
        int targetIndex, int chanNum, int entryIndex, out int steps, out int rams, out BrateRen.U96 brateRen)
    {
        steps = INVALID_ETPU_CHAN_NUM;
        rams = INVALID_ETPU_CHAN_NUM;
        brateRen = new BrateRen.U96();
        brateRen.SetToMax();

        if (Lock("GetWorstCaseThreadLength") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // The maximum words are also what the library receives as its starting time values.
            uint most = brateRen.Most;
            uint middle = brateRen.Middle;
            uint least = brateRen.Least;

            retVal = SafeNativeMethods.get_worst_case_thread_length(
                targetIndex, chanNum, entryIndex, ref steps, ref rams,
                ref most, ref middle, ref least);

            if (PASSFAIL.PASS == retVal)
            {
                brateRen.SetUnitsTo(most, middle, least);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetWorstCaseThreadLength()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }




    public static PASSFAIL GetFemtosecondsPerClock(int targetIndex, out uint femtoseconds)
    {
        // femtoseconds is 0 when the lock fails; otherwise it holds whatever the library wrote.
        femtoseconds = 0;

        if (Lock("GetFemtosecondsPerClock") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.get_femtoseconds_per_clock(targetIndex, ref femtoseconds);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetFemtosecondsPerClock()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }




    public static PASSFAIL SetTimeDisplaySettings(TimeUnits timeUnits, int leadingDigits, int trailingDigits)
    {
        // The time units reach the library as their integer enum value, with the digit counts
        // beside them.
        int timeUnitsInt = (int)timeUnits;

        if (Lock("SetTimeDisplaySettings") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.set_time_display_settings(timeUnitsInt, leadingDigits, trailingDigits);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetTimeDisplaySettings()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }



    /// <summary>
    /// Finds a digital node's state at refTime, rounded as roundType says. The reference time is
    /// sent as three words and nodeState supplies the node number. getChanState is sent to the
    /// library as 1 or 0.
    /// </summary>
    public static PASSFAIL GetDigitalNodeByTime(
        int targetIndex, GasketNodeDataType dataType, GasketNodeRoundTime roundType, bool getChanState, ref BrateRen.U96 refTime, ref AshData.NodeState nodeState)
    {
        if (Lock("GetDigitalNodeByTime") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            int state = 0;
            uint chanState = 0;
            uint pinState = 0;
            uint most = 0;
            uint middle = 0;
            uint least = 0;

            retVal = SafeNativeMethods.get_node_by_time(
                targetIndex,
                dataType,
                refTime.Most, refTime.Middle, refTime.Least,
                roundType,
                nodeState.ReadNodeNum(), getChanState ? 1 : 0,
                ref state,
                ref pinState,
                ref chanState,
                ref most,
                ref middle,
                ref least);

            // The returned state, time words and pin state are stored into nodeState, followed by
            // the channel state.
            BrateRen.U96 tempLeastTime = new BrateRen.U96(most, middle, least);
            nodeState.Set(state, ref tempLeastTime, pinState);

            nodeState.SetChanState(chanState);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetNodeByTime()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }



    /// <summary>
    /// Steps from nodeState's current index in the direction nextType gives, sending its index,
    /// node number, pin state and channel state. nodeState is updated only on PASS.
    /// </summary>
    public static PASSFAIL GetNodeByIndex(
        int targetIndex, GasketNodeDataType dataType, GasketNodeNextIndex nextType,
        int getChanState, ref AshData.NodeState nodeState)
    {
        if (Lock("GetNodeByIndex") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            int state = 0;
            uint chanState = 0;
            uint pinState = 0;
            uint most = 0;
            uint middle = 0;
            uint least = 0;

            retVal = SafeNativeMethods.get_node_by_index(
                targetIndex, dataType, nextType,
                nodeState.ReadIndex(), nodeState.ReadNodeNum(),
                getChanState,
                nodeState.ReadPinState(), nodeState.ReadChanState(),
                ref state,
                ref pinState,
                ref chanState,
                ref most,
                ref middle,
                ref least);

            if (PASSFAIL.PASS == retVal)
            {
                BrateRen.U96 tempLeastTime = new BrateRen.U96(most, middle, least);
                nodeState.Set(state, ref tempLeastTime, pinState);

                nodeState.SetChanState(chanState);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetNodeByIndex()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    // I.e., get the latest waveform activity time, for the specified nodeNum.
    public static PASSFAIL GetRecentWaveformActivityTime(int targetIndex, NODE_NUM nodeNum, out BrateRen.U96 rtnTime)
    {
        // The lock is recorded under the name GetIndexTime. rtnTime stays zero unless the library
        // passes, so zero is also what a failure returns.
        rtnTime = new BrateRen.U96(0, 0, 0); // Initialize to ZERO

        if (Lock("GetIndexTime") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            uint most = 0;
            uint middle = 0;
            uint least = 0;

            retVal = SafeNativeMethods.get_recent_waveform_activity_time(targetIndex, nodeNum, ref most, ref middle, ref least);

            if (PASSFAIL.PASS == retVal)
            {
                rtnTime = new BrateRen.U96(most, middle, least);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetIndexTime()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    #endregion // Private Member Functions


    /// <summary>
    /// GetVariableStateByTime -- 
    ///   INPUT  - targetIndex,  findTime,  roundType, nodeNum, getEnumName
    ///   OUTPUT - index, value, timeStamp, enumName
    /// </summary>
    public static PASSFAIL GetVariableStateByTime(
        int targetIndex, BrateRen.U96 findTime, GasketNodeRoundTime roundType, int nodeNum,
        ref int index, ref float value, ref BrateRen.U96 timeStamp, bool getEnumName,
        out string enumName)
    {
        enumName = "";
        if (Lock("GetVariableStateByTime") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // The timestamp's three fields go to the library by ref, which compiles only because
            // U96 exposes them as fields, since properties can't be passed by ref.
            BrateRen.U96 tempTimeStamp = new BrateRen.U96();
            byte[] enumNameByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);

            retVal = SafeNativeMethods.get_discrete_node_state_by_time(
                targetIndex, findTime.Most, findTime.Middle, findTime.Least, roundType, nodeNum,
                ref index, ref value,
                ref tempTimeStamp._most, ref tempTimeStamp._middle, ref tempTimeStamp._least,
                getEnumName, enumNameByteArray);

            // timeStamp receives the result whatever the status, while enumName is decoded only on
            // PASS.
            timeStamp = tempTimeStamp;

            if (PASSFAIL.PASS == retVal)
            {
                enumName = AshUtil.ConvertByteArrayToString(enumNameByteArray);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetDiscreteNodeStateByTime()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// GetVariableState -- 
    ///   INPUT  - targetIndex,  nextType,  nodeNum, index
    ///   OUTPUT - value, timeStamp
    /// </summary>
    public static PASSFAIL GetVariableState(
        int targetIndex, GasketNodeNextIndex nextType, int nodeNum,
        ref int index, ref float value, ref BrateRen.U96 timeStamp)
    {
        if (Lock("GetVariableState") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // The same timestamp handling as GetVariableStateByTime, but here no enum name is
            // requested.
            BrateRen.U96 tempTimeStamp = new BrateRen.U96();

            // index is sent twice, once by value as the starting index and once by ref for the
            // result. A call starting at index 10 therefore leaves index at whatever entry the
            // library reports.
            retVal = SafeNativeMethods.get_discrete_node_state_by_index(
                targetIndex, nextType, nodeNum, index,
                ref index, ref value,
                ref tempTimeStamp._most, ref tempTimeStamp._middle, ref tempTimeStamp._least);

            timeStamp = tempTimeStamp;
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetDiscreteNodeStateByIndex()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Adds a variable to the waveform set and returns its node number and channel flag. name and
    /// symPath must not be null, or FAIL comes back before the lock is taken.
    /// </summary>
    public static PASSFAIL AddWaveformVariable(int targetIndex,
                                                    string name, string fullName,
                                                    List<int> symPath,
                                                    ref int chanNum, bool isScript,
                                                    bool isStateMachine,
                                                    bool isInternalNode,
                                                    bool forceAdd,
                                                    bool isSkipAdd,
                                                    out int nodeNum,
                                                    out bool isChanVar)
    {
        nodeNum = -1;
        isChanVar = false;

        // Callers are not documented to ignore so we guard against it here.
        if (null == name || null == symPath)
        {
            return PASSFAIL.FAIL;
        }

        if (Lock("AddWaveformVariable") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] nameByteArray = AshUtil.ConvertStringToByteArray(name, BUF_LENGTH);
            byte[] fullNameByteArray = AshUtil.ConvertStringToByteArray(fullName, BUF_LENGTH);

            // convert symPath to a -1 termed array.
            int[] buf = new int[symPath.Count + 5];
            // The symbol path becomes an int array ended by -1, with four spare slots; for example
            // [3, 1] becomes [3, 1, -1, 0, 0, 0, 0].
            int j = 0;
            isChanVar = false;
            foreach (int i in symPath) buf[j++] = i;  buf[j] = -1;


            // An out-of-range channel becomes -1 before the call, and chanNum goes by ref, so the
            // library may also change it.
            if (chanNum >= NUM_ETPU_CHANNELS)
            {
                chanNum = INVALID_ETPU_CHAN_NUM;
            }

            retVal = SafeNativeMethods.add_discrete_node_symbol(
                targetIndex,
                nameByteArray, fullNameByteArray, buf,
                ref chanNum, ref isChanVar, isScript,
                isStateMachine,
                isInternalNode,
                forceAdd,
                isSkipAdd,
                ref nodeNum);

            AshUtil.CheckForBufferOverrun(nameByteArray);
            AshUtil.CheckForBufferOverrun(fullNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in AddDiscreteNodeSymbol()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Removes one variable node by its node number and returns the library's status.
    /// </summary>
    public static PASSFAIL RemoveVariableWaveformSymbol(
        int targetIndex, int nodeNum)
    {
        if (Lock("RemoveVariableWaveformSymbol") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.remove_discrete_node_symbol(
                targetIndex, nodeNum);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in RemoveDiscreteNodeSymbol()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    /// <summary>
    /// GetVariableMinMax --
    ///   INPUT  - targetIndex, nodeNum,  startTime, endTime
    ///   OUTPUT - min,  max,  numPoints,   dataType
    /// </summary>
    public static PASSFAIL GetVariableMinMax(int targetIndex, int nodeNum,
        BrateRen.U96 startTime, BrateRen.U96 endTime, ref float min, ref float max,
        ref int numPoints, ref DISCRETE_NODE_DATA_TYPES dataType)
    {
        // The library takes max before min, the reverse of this method's parameters, and both
        // times are sent as three words each.
        if (Lock("GetVariableMinMax") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.get_discrete_node_data_range(
                targetIndex, nodeNum,
                startTime.Most, startTime.Middle, startTime.Least,
                endTime.Most, endTime.Middle, endTime.Least,
                ref max, ref min, ref numPoints, ref dataType);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetDiscreteNodeDataRange()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }




    public static PASSFAIL GetNodeBehaviorAvailable(int targetIndex, NODE_NUM nodeNum, out bool available)
    {
        // available is false unless the library passes, since it is copied out of its local only
        // on that status.
        available = false;
        if (Lock("GetNodeBehaviorAvailable") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retval = PASSFAIL.FAIL;
        try
        {
            bool temp_available = false;
            retval = SafeNativeMethods.get_node_behavior_available(
                targetIndex, nodeNum, ref temp_available);

            if (PASSFAIL.PASS == retval)
            {
                available = temp_available;
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetNodeBehaviorAvailable()");
        }
        finally
        {
            UnLock();
        }

        return retval;
    }






    /// <summary>
    /// Builds holders for every digital node of a target and sorts them by node number, ascending.
    /// The status of GetAllNodeData is not checked, so a lock failure yields an empty list.
    /// </summary>
    public static List<DigitalNodeDataHolder> GetDigitalNodeData(int targetIndex)
    {
        List<string> nodeNameList;
        List<int> nodeNumList;
        List<bool> overrideList;

        GetAllNodeData(targetIndex, out nodeNameList, out nodeNumList, out overrideList);
        List<DigitalNodeDataHolder> digitalNodeList = new List<DigitalNodeDataHolder>();
        GasketTargetType targetType = DevTool.ProjectFile.GetTargetType(targetIndex);
        for (int i = 0, iMax = nodeNameList.Count; i < iMax; ++i)
        {
            string name = nodeNameList[i];
            NODE_NUM nodeNum = (NODE_NUM)nodeNumList[i];
            bool isVectorOverride = overrideList[i];
            DigitalNodeDataHolder dndw = new DigitalNodeDataHolder(name, nodeNum, isVectorOverride, targetType);

            digitalNodeList.Add(dndw);
        }

        // Subtracting two NODE_NUM values gives their integer difference, which Sort uses as the
        // comparison; nodes 7, 2, 5 come out as 2, 5, 7.
        digitalNodeList.Sort((DigitalNodeDataHolder n1, DigitalNodeDataHolder n2) => { return n1.NodeNum - n2.NodeNum; });

        return digitalNodeList;
    }

    /// <summary>
    /// Walks the node list by name: get_first_node_data returns the first entry, and each
    /// get_next_node_data call receives the previous name in its own 256-byte buffer. A FAIL from
    /// the library ends the walk, and the method still returns PASS; only a lock failure returns
    /// FAIL.
    /// </summary>
    public static PASSFAIL GetAllNodeData(int targetIndex, out List<string> nodeNameList, out List<int> nodeNumList, out List<bool> overrideList)
    {
        nodeNameList = new List<string>();
        nodeNumList = new List<int>();
        overrideList = new List<bool>();

        if (Lock("GetAllNodeData") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        try
        {
            byte[] nameByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
            int nodeNum = -1;
            bool isOverride = false;

            PASSFAIL rtnStatus = SafeNativeMethods.get_first_node_data(targetIndex, nameByteArray, ref nodeNum, ref isOverride);
            AshUtil.CheckForBufferOverrun(nameByteArray);

            while (PASSFAIL.PASS == rtnStatus)
            {
                string name = AshUtil.ConvertByteArrayToString(nameByteArray);
                nodeNameList.Add(name);
                nodeNumList.Add(nodeNum);
                overrideList.Add(isOverride);

                // the previous name tells the dll where to continue from
                byte[] prevNameByteArray = AshUtil.ConvertStringToByteArray(name, 256);
                // The bytes the previous name occupied are zeroed, so the buffer holds none of
                // that name when the library fills it again.
                for (int i = 0; i < name.Length; ++i)
                {
                    nameByteArray[i] = 0;
                }

                rtnStatus = SafeNativeMethods.get_next_node_data(targetIndex, prevNameByteArray, nameByteArray, ref nodeNum, ref isOverride);
                AshUtil.CheckForBufferOverrun(nameByteArray);
                AshUtil.CheckForBufferOverrun(prevNameByteArray);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetAllNodeData()");
        }
        finally
        {
            UnLock();
        }

        return PASSFAIL.PASS;
    }

    /// <summary>
    /// Combines the flat node list with each node's extended data. A node whose extended lookup
    /// fails keeps a null path and IsSymbolPathValid false. The chanHint and isScript from that
    /// lookup are not used, because the holder takes the list's values.
    /// </summary>
    public static List<VariableDataHolder> GetVariables(int targetIndex)
    {
        List<VariableDataHolder> variableList = new List<VariableDataHolder>();
        List<string> nodeNameList;
        List<int> nodeNumList;
        List<DISCRETE_NODE_DATA_TYPES> dataTypeList;
        List<float> minValueList;
        List<float> maxValueList;
        List<bool> availableList;
        List<int> chanHintList;
        List<bool> isScriptList;
        List<bool> isSMNodeList;
        List<bool> isInternalNodeList;
        List<bool> isStaticList;
        List<string> symbolBaseNameList;

        if (GetAllDiscreteNodes(targetIndex, out nodeNameList, out nodeNumList, out dataTypeList,
                out minValueList, out maxValueList, out availableList, out chanHintList,
                out isScriptList, out isSMNodeList, out isInternalNodeList, out isStaticList,
                out symbolBaseNameList) == PASSFAIL.PASS)
        {
            GasketTargetType targetType = DevTool.ProjectFile.GetTargetType(targetIndex);
            for (int i = 0; i < nodeNameList.Count; ++i)
            {
                int nodeNum = nodeNumList[i];
                bool isSymbolPathValid = false;
                string baseName;
                List<int> symPath;
                int chanHint;
                bool isScript;

                // Each of these calls takes the lock on its own, after GetAllDiscreteNodes has
                // released it.
                if (GetVariableNodeExtendedData(targetIndex, nodeNum, out baseName, out symPath, out chanHint, out isScript) == PASSFAIL.PASS)
                {
                    isSymbolPathValid = true;
                }

                VariableDataHolder vdh = new VariableDataHolder(
                    nodeNameList[i], nodeNumList[i], dataTypeList[i], minValueList[i], maxValueList[i],
                    availableList[i], chanHintList[i], isScriptList[i], isSMNodeList[i], isInternalNodeList[i],
                    isStaticList[i], symbolBaseNameList[i], symPath, isSymbolPathValid, targetType);
                variableList.Add(vdh);
            }
        }

        return variableList;
    }

    /// <summary>
    /// Reads nodes by index from 0 until the library returns FAIL and appends one entry per index
    /// to each of the twelve parallel lists, so the lists stay the same length. The method returns
    /// PASS once the walk ends, even if an exception cut it short; only a lock failure returns
    /// FAIL.
    /// </summary>
    public static PASSFAIL GetAllDiscreteNodes(int targetIndex,
        out List<string> nodeNameList, out List<int> nodeNumList,
        out List<DISCRETE_NODE_DATA_TYPES> dataTypeList,
        out List<float> minValueList, out List<float> maxValueList,
        out List<bool> availableList, out List<int> chanHintList,
        out List<bool> isScriptList, out List<bool> isSMNodeList,
        out List<bool> isInternalNodeList, out List<bool> isStaticList,
        out List<string> symbolBaseNameList)
    {
        nodeNameList = new List<string>();
        nodeNumList = new List<int>();
        dataTypeList = new List<DISCRETE_NODE_DATA_TYPES>();
        minValueList = new List<float>();
        maxValueList = new List<float>();
        availableList = new List<bool>();
        chanHintList = new List<int>();
        isScriptList = new List<bool>();
        isSMNodeList = new List<bool>();
        isInternalNodeList = new List<bool>();
        isStaticList = new List<bool>();
        symbolBaseNameList = new List<string>();

        if (Lock("GetAllDiscreteNodes") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        try
        {
            int index = 0;
            // The name and base name buffers are 1025 bytes, smaller than BUF_LENGTH.
            byte[] nameByteArray = AshUtil.ConvertStringToByteArray("", 1025);
            byte[] baseNameByteArray = AshUtil.ConvertStringToByteArray("", 1025);
            int nodeNum = -1;
            DISCRETE_NODE_DATA_TYPES dataType = DISCRETE_NODE_DATA_TYPES.DN_Unknown;
            float maxValue = 0;
            float minValue = 0;
            bool isAvailable = false;
            int chanHint = -1;
            bool isScript = false;
            bool isSMNode = false;
            bool isInternalNode = false;
            bool isStatic = true;

            PASSFAIL rtnStatus = SafeNativeMethods.get_discrete_node_by_index(
                targetIndex, index, nameByteArray, baseNameByteArray, ref nodeNum, ref dataType,
                ref maxValue, ref minValue, ref isAvailable, ref chanHint,
                ref isScript, ref isSMNode, ref isInternalNode, ref isStatic);

            while (PASSFAIL.PASS == rtnStatus)
            {
                // The index moves forward only after the library has passed for the current index,
                // so the next call asks for the following entry.
                ++index;
                string name = AshUtil.ConvertByteArrayToString(nameByteArray);
                nodeNameList.Add(name);
                string baseName = AshUtil.ConvertByteArrayToString(baseNameByteArray);
                symbolBaseNameList.Add(baseName);
                nodeNumList.Add(nodeNum);
                dataTypeList.Add(dataType);
                minValueList.Add(minValue);
                maxValueList.Add(maxValue);
                availableList.Add(isAvailable);
                chanHintList.Add(chanHint);
                isScriptList.Add(isScript);
                isSMNodeList.Add(isSMNode);
                isInternalNodeList.Add(isInternalNode);
                isStaticList.Add(isStatic);

                // The same clearing as in GetAllNodeData, applied to the name buffer only.
                for (int i = 0; i < name.Length; ++i)
                {
                    nameByteArray[i] = 0;
                }

                rtnStatus = SafeNativeMethods.get_discrete_node_by_index(
                    targetIndex, index, nameByteArray, baseNameByteArray, ref nodeNum, ref dataType,
                    ref maxValue, ref minValue, ref isAvailable, ref chanHint,
                    ref isScript, ref isSMNode, ref isInternalNode, ref isStatic);

                AshUtil.CheckForBufferOverrun(nameByteArray);
                AshUtil.CheckForBufferOverrun(baseNameByteArray);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetAllDiscreteNodes()");
        }
        finally
        {
            UnLock();
        }

        return PASSFAIL.PASS;
    }

    /// <summary>
    /// Returns a node's base name, symbol path, channel hint and script flag. chanHint goes by ref,
    /// so it changes whatever the status, while the other outputs are set only on PASS.
    /// </summary>
    public static PASSFAIL GetVariableNodeExtendedData(int targetIndex, int nodeNum,
        out string baseName, out List<int> symPath, out int chanHint, out bool isScript)
    {
        baseName = null;
        symPath = null;
        chanHint = INVALID_ETPU_CHAN_NUM;
        isScript = false;

        if (Lock("GetVariableNodeExtendedData") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] baseNameByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
            // The path comes back in this 64-int array, ended by -1.
            int[] buf = new int[64];
            bool localIsScript = false;

            retVal = SafeNativeMethods.get_discrete_node_extended_data(
                targetIndex, nodeNum, baseNameByteArray, buf, ref chanHint, ref localIsScript);

            if (PASSFAIL.PASS == retVal)
            {
                baseName = AshUtil.ConvertByteArrayToString(baseNameByteArray);

                // convert the -1 termed array back to a list, keeping the terminator
                symPath = new List<int>();
                int j = 0;
                // The list keeps the terminator, so [4, 2, -1, ...] becomes [4, 2, -1], the same
                // form the symbol get/set methods return.
                while (buf[j] != -1)
                {
                    symPath.Add(buf[j++]);
                }
                symPath.Add(-1);

                isScript = localIsScript;
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetDiscreteNodeExtendedData()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Switches logging for one node group on or off in a single call.
    /// </summary>
    public static PASSFAIL EnableDisableLogGroup(int targetIndex, NODE_GROUP group, bool isEnable)
    {
        if (Lock("EnableDisableLogGroup") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.enable_disable_log_group(targetIndex, group, isEnable);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in EnableDisableLogGroup()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    public static PASSFAIL GetThreadGroupMask(int targetIndex, THREAD_GROUP tg, out uint mask)
    {
        // mask is 0 when the lock fails; otherwise it holds whatever the library wrote.
        mask = 0;

        if (Lock("GetThreadGroupMask") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.get_thread_group_mask(targetIndex, tg, ref mask);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetThreadGroupMask()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    public static PASSFAIL SetThreadGroupMask(int targetIndex, THREAD_GROUP tg, uint mask)
    {
        if (Lock("SetThreadGroupMask") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.set_thread_group_mask(targetIndex, tg, mask);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in SetThreadGroupMask()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Read-only description of one digital node, together with the dialog group it belongs to,
    /// which is chosen once in the constructor.
    /// </summary>
    public class DigitalNodeDataHolder
    {
        private readonly string _name;
        private readonly NODE_NUM _nodeNum;

        private readonly bool _isVectorOverride;

        public DigitalNodeDataHolder(string name, NODE_NUM nodeNum, bool isVectorOverride, GasketTargetType targetType)
        {
            _name = name;
            _nodeNum = nodeNum;

            _isVectorOverride = isVectorOverride;

            // A vector override decides the group whatever the target type. Otherwise each target
            // type tests its node ranges in order with IsInNodeNumRange, given the low bound, the
            // node and the high bound, and the first match wins; several GTM ranges have equal
            // bounds and so test a single node.
            if (isVectorOverride)
            {
                DlgGroup = DlgGroup.VectorOverride;
            }
            else
            {
                switch (targetType)
                {
                    case GasketTargetType.GTT_GTM:
                        if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.GTM_TIM0_INPUT_PIN, nodeNum, NODE_NUM.GTM_TIM0_INPUT_PIN))
                        {
                            DlgGroup = DlgGroup.InputST;
                        }
                        else if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.GTM_ATOM0_OUTPUT_PIN, nodeNum, NODE_NUM.GTM_ATOM0_OUTPUT_PIN))
                        {
                            DlgGroup = DlgGroup.OutputStCh;
                        }
                        else if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.GTM_MCS0_CH0_ACTIVE, nodeNum, NODE_NUM.GTM_MCS0_CH7_ACTIVE))
                        {
                            DlgGroup = DlgGroup.IntCfgHw;
                        }
                        else if (nodeNum == NODE_NUM.GTM_GARVEVAN_ERROR_NODE || nodeNum == NODE_NUM.GTM_GARVEVAN_DIFF_NODE)
                        {
                            DlgGroup = DlgGroup.IntSimOnly;
                        }
                        else
                        {
                            DlgGroup = DlgGroup.Invalid;
                        }
                        break;
                    case GasketTargetType.GTT_MC33816:
                        if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.MC33816_HS1_G_NODE, nodeNum, NODE_NUM.MC33816_HS5_G_NODE))
                        {
                            DlgGroup = DlgGroup.IntSimDrv;
                        }
                        else if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.GTM_MCS0_CH5_ACTIVE, nodeNum, NODE_NUM.MC33816_LS7_G_NODE))
                        {
                            DlgGroup = DlgGroup.IntSimDrv;
                        }
                        else if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.MC33816_CURRENT_1_COMPARATOR_OUT, nodeNum, NODE_NUM.MC33816_CURRENT_4NEG_COMPARATOR_OUT))
                        {
                            DlgGroup = DlgGroup.IntSimCur;
                        }
                        else if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.MC33816_DCDC_MODE_NODE, nodeNum, NODE_NUM.MC33816_BOOST_COMPARATOR_OUT))
                        {
                            DlgGroup = DlgGroup.IntSimDcdc;
                        }
                        else if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.MC33816_WAIT_ACTIVE_CH1_CORE0, nodeNum, NODE_NUM.MC33816_WAIT_ACTIVE_CH2_CORE1))
                        {
                            DlgGroup = DlgGroup.IntSimCh;
                        }
                        else if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.MC33816_START_EVENT_NODE_CH1_CORE0, nodeNum, NODE_NUM.MC33816_START_EVENT_NODE_CH2_CORE1))
                        {
                            DlgGroup = DlgGroup.IntSimCh;
                        }
                        else if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.MC33816_START1_NODE, nodeNum, NODE_NUM.MC33816_START6_NODE))
                        {
                            DlgGroup = DlgGroup.IntSimStart;
                        }
                        else if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.GTM_TIM0_INPUT_PIN, nodeNum, NODE_NUM.MC33816_FLAG2_NODE))
                        {
                            DlgGroup = DlgGroup.IntSimExt;
                        }
                        else if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.MC33816_COUNTER1_TERMINAL_CH1_CORE0, nodeNum, NODE_NUM.MC33816_COUNTER4_TERMINAL_CH2_CORE1))
                        {
                            DlgGroup = DlgGroup.IntSimCntr;
                        }
                        else if (nodeNum == NODE_NUM.MC33816_IRQB_NODE ||
                                 nodeNum == NODE_NUM.MC33816_OA_1_NODE || nodeNum == NODE_NUM.MC33816_OA_2_NODE || nodeNum == NODE_NUM.MC33816_DBG_NODE ||
                                 nodeNum == NODE_NUM.GTM_MCS0_CH0_ACTIVE || nodeNum == NODE_NUM.GTM_MCS0_CH1_ACTIVE)
                        {
                            DlgGroup = DlgGroup.IntSimMisc;
                        }
                        else
                        {
                            DlgGroup = DlgGroup.Invalid;
                        }
                        break;
                    case GasketTargetType.GTT_SIM_ETPU:
                        if (WaveformSignalOptionsDlg.IsETpuInputPin(targetType, nodeNum, true))
                        {
                            DlgGroup = DlgGroup.ExtPin;
                        }
                        else if (WaveformSignalOptionsDlg.IsETpuOutputPin(targetType, nodeNum))
                        {
                            DlgGroup = DlgGroup.ExtChan;
                        }
                        else if (WaveformSignalOptionsDlg.IsETpuThreadNodeChanStateFlag(targetType, nodeNum, true) ||                             
                                (nodeNum == NODE_NUM.MC33816_COUNTER1_TERMINAL_CH2_CORE1) ||
                                (nodeNum == NODE_NUM.MC33816_COUNTER2_TERMINAL_CH2_CORE1))
                        {
                            DlgGroup = DlgGroup.IntCh;
                        }
                        else if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.ETPU_PLL_ANGLE_TICK_NODE, nodeNum, NODE_NUM.MC33816_COUNTER4_TERMINAL_CH1_CORE1))
                        {
                            DlgGroup = DlgGroup.IntMcdsSub;
                        }
                        else if (WaveformSignalOptionsDlg.IsInNodeNumRange(NODE_NUM.MC33816_CURRENT_1_COMPARATOR_OUT, nodeNum, NODE_NUM.MC33816_CURRENT_2_COMPARATOR_OUT))
                        {
                            DlgGroup = DlgGroup.IntSimOnly;
                        }
                        else
                        {
                            DlgGroup = DlgGroup.Invalid;
                        }
                        break;
                    // Target types without a branch here always end as Invalid unless the node is
                    // a vector override.
                    default:
                        DlgGroup = DlgGroup.Invalid;
                        break;
                }
            }
            // A node that matches no group is still kept, but it is reported through Bug, which
            // takes the lock; GetDigitalNodeData builds these holders after GetAllNodeData has
            // released it.
            if (DlgGroup == DlgGroup.Invalid)
            {
                Gasket.Bug("DigitalNodeDataHolder:: Unable to resolve Waveform Signal Selection Dialog group:" + name);
            }
        }
        public String Name
        {
            get { return _name; }
        }
        public NODE_NUM NodeNum
        {
            get { return _nodeNum; }
        }
        public bool IsVectorOverride
        {
            get { return _isVectorOverride; }
        }
        public override string ToString()
        {
            // For example a vector-override node prints its name, two spaces, the node enum name
            // and then [VectorOverride].
            return _name + "  " + _nodeNum.ToString() + (_isVectorOverride ? "  [VectorOverride]" : "");
        }
        /// <summary>
        /// A get-only auto-property, so it can be set only inside the constructor.
        /// </summary>
        public DlgGroup DlgGroup
        {
            get;
        }
    }

    /// <summary>
    /// Read-only snapshot of one discrete node as GetVariables assembles it, with its dialog group
    /// fixed at construction.
    /// </summary>
    public class VariableDataHolder
    {
        public VariableDataHolder(string name, int nodeNum, DISCRETE_NODE_DATA_TYPES dataType, float minValue,
            float maxValue, bool isAvailable, int chanHint, bool isScript, bool isSMNode, bool isInternalNode, bool isStatic, string symbolBaseName,
            List<int> symbolPath, bool isSymbolPathValid, GasketTargetType targetType)
        {
            this.Name = name;
            this.NodeNum = nodeNum;
            this.DataType = dataType;
            this.MinValue = minValue;
            this.MaxValue = maxValue;
            this.IsAvailable = isAvailable;

            this.ETpuChanNum = chanHint;
            this.IsScript = isScript;
            this.IsSMNode = isSMNode;
            this.IsInternalNode = isInternalNode;
            this.IsStatic = isStatic;
            this.SymbolBaseName = symbolBaseName;
            this._symbolPath = symbolPath;
            this._isSymbolPathValid = isSymbolPathValid;
            // Only an internal node named __ANGLE_MODE on a GTT_SIM_ETPU target goes to
            // IntMcdsSub, and every other variable goes to DsNe.
            bool devtoolNode = targetType == GasketTargetType.GTT_SIM_ETPU && isInternalNode && name == "__ANGLE_MODE";
            this.DialogGroup = devtoolNode ? DlgGroup.IntMcdsSub : DlgGroup.DsNe;   // separate category for devtool nodes
        }

        public string Name { get; }

        public int NodeNum { get; }

        public DISCRETE_NODE_DATA_TYPES DataType { get; }

        public float MinValue { get; }
        public float MaxValue { get; }

        public bool IsAvailable { get; }

        public int ETpuChanNum { get; }
        public bool IsScript { get; }
        private bool IsSMNode { get; }
        public bool IsStateMachineNode { get; }

        public bool IsInternalNode { get; }

        public bool IsStatic { get; }


        public string SymbolBaseName { get; }
        private readonly List<int> _symbolPath;

        public List<int> SymbolPath
        {
            get { return _symbolPath; }
        }

        private readonly bool _isSymbolPathValid;
        public bool IsSymbolPathValid
        {
            get { return _isSymbolPathValid; }
        }

        public DlgGroup DialogGroup { get; }

        /// <summary>
        /// A script flag takes priority over everything; otherwise a state machine node comes next,
        /// then an internal node, and a plain variable last. A script node that is also internal is
        /// therefore VariableScript.
        /// </summary>
        public WAVEFORM_TYPE GetWaveformType()
        {
            if (!IsScript)
            {
                return !IsSMNode ? !IsInternalNode ? WAVEFORM_TYPE.VariableNormal : WAVEFORM_TYPE.VariableInternal :
                                   WAVEFORM_TYPE.VariableStateMachine;
            }
            return WAVEFORM_TYPE.VariableScript;
        }

        public override string ToString()
        {
            return Name + ",  _nodeNum=" + NodeNum +
                             (IsScript ? " Script" : "") + ",  " + DataType.ToString() +
                             ",  Available=" + (IsAvailable ? "Yes" : "No") +
                             ",  ETpuChan=" + ETpuChanNum;
        }
    }




    /// <summary>
    /// Reads or writes a symbol by name and returns its base name, value, type, address and
    /// expandability, and for enumerations every literal with its value. All text buffers are
    /// decoded after the call whatever its status, and symPath is rebuilt from the array the
    /// library may have changed.
    /// </summary>
    public static PASSFAIL GetSetSymbolByName(
        int targetIndex,
        ref string name, out string baseName, ref string val,
        ref string type, ref string address, int chanHint, ref int isChanVar, ref int canExpand,
        out List<string> enumLit, out List<int> enumLitVal,
        GasketSymbolDisplayType format,
        ref List<int> symPath,
        GasketSymbolGetSet readWrite,
        GasketSymbolTypeHint typeHint,
        int option,
        bool usePoppableContext)
    {
        baseName = "";
        enumLit = new List<string>();
        enumLitVal = new List<int>();

        if (Lock("GetSetSymbolByName") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] nameByteArray = AshUtil.ConvertStringToByteArray(name, BUF_LENGTH);
            byte[] baseNameByteArray = AshUtil.ConvertStringToByteArray(baseName, BUF_LENGTH);
            byte[] valByteArray = AshUtil.ConvertStringToByteArray(val, BUF_LENGTH);
            byte[] typeByteArray = AshUtil.ConvertStringToByteArray(type, BUF_LENGTH);
            byte[] addressByteArray = AshUtil.ConvertStringToByteArray(address, BUF_LENGTH);

            // convert to a -1 termed array.
            int[] buf = new int[symPath.Count + MAX_TARGET_CNT]; // +MAX_TARGET_CNT for spare buffer
            int j = 0;
            foreach (int i in symPath) buf[j++] = i;  buf[j] = -1;
            if (chanHint >= NUM_ETPU_CHANNELS)
            {
                chanHint = INVALID_ETPU_CHAN_NUM;
            }

            // The library sets this nonzero when the symbol has enumeration literals to read.
            uint enumAdrAsUint = 0;
            retVal = SafeNativeMethods.get_set_symbol_by_name(
                targetIndex,
                nameByteArray, baseNameByteArray, valByteArray, typeByteArray, addressByteArray,
                chanHint, ref isChanVar, ref canExpand, ref enumAdrAsUint,
                format, buf, readWrite, typeHint, option, usePoppableContext);

            // Every text output is decoded whatever the status, and the address is then wrapped in
            // brackets, so "0x40" becomes "[0x40]".
            name = AshUtil.ConvertByteArrayToString(nameByteArray);
            baseName = AshUtil.ConvertByteArrayToString(baseNameByteArray);
            val = AshUtil.ConvertByteArrayToString(valByteArray);
            type = AshUtil.ConvertByteArrayToString(typeByteArray);
            address = AshUtil.ConvertByteArrayToString(addressByteArray);



            // Padding it here in the center save some work for future callers
            address = "[" + address + "]";

            // This may update if a get is done
            symPath.Clear();  j = 0;
            // Copies entries up to and including the -1, so the rebuilt path keeps its terminator;
            // [7, -1] on return gives the list [7, -1].
            do { symPath.Add(buf[j]); } while (buf[j++] != -1);

            // A nonzero enumeration address starts the literal sequence: take a handle and a
            // count, read indices 0 to count - 1 while each read passes, and release the handle
            // only when every read passed. retVal is replaced at each step, so the method's result
            // reflects the last enumeration call.
            if (enumAdrAsUint != 0)
            {
                int count = 0;
                uint litHandle = 0;
                // Get the count
                retVal = SafeNativeMethods.get_enum_literal_handle(
                    enumAdrAsUint, ref count, ref litHandle);

                if (PASSFAIL.PASS == retVal)
                {
                    // Get all the required literal entries and values
                    string litName = "";
                    byte[] litNameByteArray = AshUtil.ConvertStringToByteArray(litName, BUF_LENGTH);
                    int litVal = 0;
                    // The loop stops at the first failing read, and the literal from that failed
                    // read is still appended to the lists.
                    for (int i = 0; (i < count) && (PASSFAIL.PASS == retVal); ++i)
                    {
                        retVal = SafeNativeMethods.get_enum_literal_by_index(
                            litHandle, i, litNameByteArray, ref litVal);
                        litName = AshUtil.ConvertByteArrayToString(litNameByteArray);
                        enumLit.Add(litName);
                        enumLitVal.Add(litVal);
                    }
                }

                if (PASSFAIL.PASS == retVal)
                {
                    retVal = SafeNativeMethods.release_enum_literal_handle(litHandle);
                }
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetSetSymbolByName()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Follows the same flow as GetSetSymbolByName, keyed by address. The library also returns the
    /// actual address and size found, and getBaseMember is passed through; the path array has only
    /// five spare slots here.
    /// </summary>
    public static PASSFAIL GetSetSymbolByAddress(int targetIndex, uint address,
    bool getBaseMember, ref uint actualAddress, ref uint actualSize, ref string name, ref string val,
    ref string type, ref string addressOut,
    ref int chanHint, ref int isChanVar, ref int canExpand, out List<string> enumLit,
    out List<int> enumLitVal, GasketSymbolDisplayType format,
    ref List<int> symPath, GasketSymbolGetSet readWrite, GasketSymbolTypeHint typeHint, int option)
    {
        enumLit = new List<string>();
        enumLitVal = new List<int>();

        if (Lock("GetSetSymbolByAddress") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] nameByteArray = AshUtil.ConvertStringToByteArray(name, BUF_LENGTH);
            byte[] valByteArray = AshUtil.ConvertStringToByteArray(val, BUF_LENGTH);
            byte[] typeByteArray = AshUtil.ConvertStringToByteArray(type, BUF_LENGTH);
            byte[] addressOutByteArray = AshUtil.ConvertStringToByteArray(addressOut, BUF_LENGTH);

            // convert to a -1 termed array.
            int[] buf = new int[symPath.Count + 5];
            int j = 0;
            foreach (int i in symPath) buf[j++] = i;  buf[j] = -1;
            if (chanHint >= NUM_ETPU_CHANNELS)
            {
                chanHint = INVALID_ETPU_CHAN_NUM;
            }

            uint enumAdrAsUint = 0;
            retVal = SafeNativeMethods.get_set_symbol_by_address(
                targetIndex, address, getBaseMember, ref actualAddress, ref actualSize,
                nameByteArray, valByteArray, typeByteArray, addressOutByteArray,
                ref chanHint, ref isChanVar, ref canExpand, ref enumAdrAsUint,
                format, buf, readWrite, typeHint, option);

            name = AshUtil.ConvertByteArrayToString(nameByteArray);
            val = AshUtil.ConvertByteArrayToString(valByteArray);
            type = AshUtil.ConvertByteArrayToString(typeByteArray);
            addressOut = AshUtil.ConvertByteArrayToString(addressOutByteArray);



            // Padding it here in the center save some work for future callers
            addressOut = "[" + addressOut + "]";

            // This may update if a get is done
            symPath.Clear();  j = 0;
            do { symPath.Add(buf[j]); } while (buf[j++] != -1);

            // The same literal sequence as in GetSetSymbolByName: handle and count, each index in
            // turn, then release only after every read passed.
            if (enumAdrAsUint != 0)
            {
                int count = 0;
                uint litHandle = 0;
                // Get the count
                retVal = SafeNativeMethods.get_enum_literal_handle(
                    enumAdrAsUint, ref count, ref litHandle);

                if (PASSFAIL.PASS == retVal)
                {
                    // Get all the required literal entries and values
                    string litName = "";
                    byte[] litNameByteArray = AshUtil.ConvertStringToByteArray(litName, BUF_LENGTH);
                    int litVal = 0;
                    for (int i = 0; (i < count) && (PASSFAIL.PASS == retVal); ++i)
                    {
                        retVal = SafeNativeMethods.get_enum_literal_by_index(
                            litHandle, i, litNameByteArray, ref litVal);
                        litName = AshUtil.ConvertByteArrayToString(litNameByteArray);
                        enumLit.Add(litName);
                        enumLitVal.Add(litVal);
                    }
                }

                if (PASSFAIL.PASS == retVal)
                {
                    retVal = SafeNativeMethods.release_enum_literal_handle(litHandle);
                }
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetSetSymbolByAddress()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Script variant of the symbol access. Text outputs are decoded whatever the status, while
    /// symPath is rebuilt only on PASS, from an array with 50 spare slots. fileName is sent but not
    /// written back.
    /// </summary>
    public static PASSFAIL GetSetScriptSymbolByName(int targetIndex,
    ref string fileName, ref string name, ref string fullName,
    ref List<int> symPath, ref string val,
    ref string type, ref int canExpand, GasketSymbolDisplayType format, GasketSymbolGetSet readWrite)
    {

        if (Lock("GetSetScriptSymbolByName") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray(fileName, BUF_LENGTH);
            byte[] nameByteArray = AshUtil.ConvertStringToByteArray(name, BUF_LENGTH);
            byte[] fullNameByteArray = AshUtil.ConvertStringToByteArray(name, BUF_LENGTH);
            // convert to a -1 termed array.
            int[] buf = new int[symPath.Count + 50];
            int j = 0;
            foreach (int i in symPath) buf[j++] = i;  buf[j] = -1;
            byte[] valByteArray = AshUtil.ConvertStringToByteArray(val, BUF_LENGTH);
            byte[] typeByteArray = AshUtil.ConvertStringToByteArray(type, BUF_LENGTH);

            retVal = SafeNativeMethods.get_set_script_symbol_by_name(
                targetIndex, fileNameByteArray,
                nameByteArray, fullNameByteArray, buf, valByteArray, typeByteArray, ref canExpand, format, readWrite);

            // Only the file name buffer is checked after the call; the other buffers are decoded
            // back into the caller's strings.
            AshUtil.CheckForBufferOverrun(fileNameByteArray);
            name = AshUtil.ConvertByteArrayToString(nameByteArray);
            fullName = AshUtil.ConvertByteArrayToString(fullNameByteArray);
            val = AshUtil.ConvertByteArrayToString(valByteArray);
            type = AshUtil.ConvertByteArrayToString(typeByteArray);

            // Only update the symbol path when the dll succeeded
            if (retVal == PASSFAIL.PASS)
            {
                // This may update if a get is done
                symPath.Clear(); j = 0;
                do { symPath.Add(buf[j]); } while (buf[j++] != -1);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetSetScriptSymbolByName()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// callData is sent as the starting buffer content and replaced by whatever the library leaves
    /// in the buffer, whatever the status.
    /// </summary>
    public static PASSFAIL GetCallStackByLine(int targetIndex, int line, ref string callData)
    {
        if (Lock("GetCallStackByLine") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] callDataByteArray = AshUtil.ConvertStringToByteArray(callData, BUF_LENGTH);

            retVal = SafeNativeMethods.get_call_stack_by_line(targetIndex, line, callDataByteArray);
            callData = AshUtil.ConvertByteArrayToString(callDataByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetCallStackByLine()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Returns the function name, file name and line for one call depth, decoded whatever the
    /// status. pcAddr and frameAddr go by ref and start at 0.
    /// </summary>
    public static PASSFAIL GetCallStackContextByLine(int targetIndex, int callDepth,
        out string funcName, out string fileName, out int lineNum, out uint pcAddr, out uint frameAddr)
    {
        funcName = "";
        fileName = "";
        lineNum = -1;
        pcAddr = 0;
        frameAddr = 0;

        if (Lock("GetCallStackContextByLine") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] funcNameByteArray = AshUtil.ConvertStringToByteArray(funcName, BUF_LENGTH);
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray(fileName, BUF_LENGTH);

            retVal = SafeNativeMethods.get_call_stack_context_by_line(targetIndex, callDepth, funcNameByteArray, fileNameByteArray, ref lineNum, ref pcAddr, ref frameAddr);
            funcName = AshUtil.ConvertByteArrayToString(funcNameByteArray);
            fileName = AshUtil.ConvertByteArrayToString(fileNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetCallStackContextByLine()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Sets the call stack context from a pc address and frame address pair and returns the
    /// library's status.
    /// </summary>
    public static PASSFAIL SetCallStackContext(int targetIndex, uint pcAddr, uint frameAddr)
    {
        if (Lock("SetCallStackContext") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.set_call_stack_context(targetIndex, pcAddr, frameAddr);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in SetCallStackContext()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    public static PASSFAIL GetGtmControlSymbolByAddress(
        int targetIndex, int funcCode, uint address, ref SETTING_ACCESS_DATA_TYPE registerType,
        ref GTM_MODULE_TYPE gtmModuleType,
        ref int clusterNum, ref int channelNum, ref int arrayIndex)
    {
        // The lock is recorded under the name GetControlSymbolByAddress. All five outputs went in
        // by ref, so their starting values reach the library.
        if (Lock("GetControlSymbolByAddress") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below        

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.get_gtm_control_symbol_by_address(
                targetIndex, funcCode, address,
                ref registerType, ref gtmModuleType,
                ref clusterNum, ref channelNum, ref arrayIndex);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetGtmControlSymbolByAddress()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    public static PASSFAIL GetGtmModuleInfo(
        GTM_MODULE_TYPE gtmModuleType, out int clusterCnt, out int channelPerClusterCnt,
        out string moduleMnemonic, out string moduleDescription)
    {
        // Counts start at 0 and the two texts empty; the texts are decoded after the call whatever
        // the status.
        clusterCnt = 0;
        channelPerClusterCnt = 0;
        moduleMnemonic = "";
        moduleDescription = "";

        if (Lock("GetGtmModuleInfo") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] moduleMnemonicByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
            byte[] moduleDesByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
            
            retVal = SafeNativeMethods.get_gtm_module_info(
                gtmModuleType, ref clusterCnt, ref channelPerClusterCnt,
                moduleMnemonicByteArray, moduleDesByteArray);

            moduleMnemonic = AshUtil.ConvertByteArrayToString(moduleMnemonicByteArray);
            moduleDescription = AshUtil.ConvertByteArrayToString(moduleDesByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetGtmModuleInfo()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    /// <summary>
    /// Returns two names for an address, the enclosing function and the symbol at that exact
    /// address, both decoded whatever the status.
    /// </summary>
    public static PASSFAIL GetCodeSymbolByAddress(int targetIndex, uint address,
        out string outerFunctionMatch, out string exactAddrMatch)
    {
        outerFunctionMatch = "";
        exactAddrMatch = "";

        if (Lock("GetCodeSymbolByAddress") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] outerFunctionMatchByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
            byte[] exactAddrMatchByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);

            retVal = SafeNativeMethods.get_code_symbol_by_address(
                targetIndex, address, outerFunctionMatchByteArray, exactAddrMatchByteArray);

            outerFunctionMatch = AshUtil.ConvertByteArrayToString(outerFunctionMatchByteArray);
            exactAddrMatch = AshUtil.ConvertByteArrayToString(exactAddrMatchByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetCodeSymbolByAddress()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    public static PASSFAIL GetSymbolByIndex(int targetIndex, ref string name,
    ref int symRef, ref int canExpand, int index, GasketSymbolTypeHint typeHint, int option)
    {
        if (Lock("GetSymbolByIndex") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        UnLock();
        return PASSFAIL.PASS;
    }

    /// <summary>
    /// First step of the local variable sequence: it returns a handle and the symbol count for a
    /// channel. Read entries 0 to symCnt - 1 with GetLocalVariableByIndex, then free the handle
    /// with ReleaseLocalVariableHandle; each step takes the lock on its own.
    /// </summary>
    public static PASSFAIL GetLocalVariableHandle(
        int targetIndex, int chanNum, bool chanMustBeActive, ref int symCnt, ref uint handle)
    {
        if (Lock("GetLocalVariableHandle") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.get_local_variable_handle(
                targetIndex, chanNum, chanMustBeActive, ref symCnt, ref handle);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetLocalVariableHandle()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    public static PASSFAIL GetLocalVariableByIndex(int targetIndex, uint handle,
    int index, out string name, out bool isChanVar, out bool canExpand)
    {
        name = "";
        isChanVar = false;
        canExpand = false;

        if (Lock("GetLocalVariableByIndex") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] nameByteArray = AshUtil.ConvertStringToByteArray(name, BUF_LENGTH);
            int localIsChanVar = 0;
            int localCanExpand = 0;

            retVal = SafeNativeMethods.get_local_variable_by_index(
                targetIndex, handle, index, nameByteArray, ref localIsChanVar, ref localCanExpand);
            name = AshUtil.ConvertByteArrayToString(nameByteArray);
            // The library reports both flags as ints, and any nonzero value becomes true.
            isChanVar = (localIsChanVar == 0 ? false : true);
            canExpand = (localCanExpand == 0 ? false : true);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetLocalVariableByIndex()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Last step of the local variable sequence; a handle should not be read after this call.
    /// </summary>
    public static PASSFAIL ReleaseLocalVariableHandle(
        int targetIndex, uint handle)
    {
        if (Lock("ReleaseLocalVariableHandle") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.release_local_variable_handle(
                targetIndex, handle);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in ReleaseLocalVariableHandle()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    // symNames may be null on exit of this function if we cannot determine all the symbol names.
    public static PASSFAIL GetGlobalSymbolNames(
        int targetIndex, GasketMc33816VarStorageClass gmsvc,
        bool includeRegVars, out List<string> symNames)
    {
        // Runs the whole global variable sequence in one lock: count and handle, every name by
        // index, then a release that happens only if every read passed. Repeated names are
        // dropped, so A, B, A yields A, B, and a failed read stops the loop and keeps the names
        // read so far.
        symNames = null;
        if (Lock("GetGlobalSymbolNames") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            int symCnt = 0;
            uint handle = 0;
            retVal = SafeNativeMethods.get_global_variable_handle(
                targetIndex, (int)gmsvc, includeRegVars, ref symCnt, ref handle);

            if (PASSFAIL.PASS == retVal)
            {
                string name = "";
                symNames = new List<string>();

                for (int i = 0; (i < symCnt) && (PASSFAIL.PASS == retVal); ++i)
                {
                    int canExpand = 0;
                    byte[] nameByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
                    retVal = SafeNativeMethods.get_global_variable_by_index(
                        targetIndex, handle, i, nameByteArray, ref canExpand);
                    name = AshUtil.ConvertByteArrayToString(nameByteArray);
                    // Don't put in dups
                    if (!symNames.Exists(chk => chk == name))
                    {
                        symNames.Add(name);
                    }
                }
            }

            if (PASSFAIL.PASS == retVal)
            {
                retVal = SafeNativeMethods.release_global_variable_handle(targetIndex, handle);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetGlobalSymbolNames()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    /// <summary>
    /// Registers a struct or union type. The library takes a struct flag, so isUnion is inverted
    /// before the call. The typeId returned identifies the new type for AddStructUnionMember.
    /// </summary>
    public static PASSFAIL AddStructUnionType(int targetIndex, string fileName,
    string typeName, bool isUnion, uint byteSize, out uint typeId)
    {
        typeId = 0;
        if (Lock("AddStructUnionType") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
            byte[] typeNameByteArray = AshUtil.ConvertStringToByteArray(typeName, BUF_LENGTH);
            bool isStruct = !isUnion;

            retVal = SafeNativeMethods.add_struct_union_type(targetIndex, fileNameByteArray, typeNameByteArray, isStruct, byteSize, ref typeId);

            AshUtil.CheckForBufferOverrun(fileNameByteArray);
            AshUtil.CheckForBufferOverrun(typeNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in AddStructUnionType()");
        }
        finally
        {
            UnLock();
        }
        return retVal;
    }

    /// <summary>
    /// Adds one member to a type created by AddStructUnionType, with its bitfield flag, symbol
    /// type, member type id, offset and size.
    /// </summary>
    public static PASSFAIL AddStructUnionMember(int targetIndex, uint suTypeId,
    string memberName, bool isBitfield, GasketSymbolType gst, uint mTypeId, uint mOffset, uint mSize)
    {
        if (Lock("AddStructUnionMember") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] memberNameByteArray = AshUtil.ConvertStringToByteArray(memberName, BUF_LENGTH);

            retVal = SafeNativeMethods.add_struct_union_member(targetIndex, suTypeId,
                memberNameByteArray, isBitfield, gst, mTypeId, mOffset, mSize);

            AshUtil.CheckForBufferOverrun(memberNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in AddStructUnionMember()");
        }
        finally
        {
            UnLock();
        }
        return retVal;
    }

    /// <summary>
    /// Enumeration counterpart of AddStructUnionType; the typeId it returns is what
    /// AddEnumerationLiteral takes as eTypeId.
    /// </summary>
    public static PASSFAIL AddEnumerationType(int targetIndex, string fileName,
    string typeName, uint byteSize, out uint typeId)
    {
        typeId = 0;
        if (Lock("AddEnumerationType") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
            byte[] typeNameByteArray = AshUtil.ConvertStringToByteArray(typeName, BUF_LENGTH);

            retVal = SafeNativeMethods.add_enumeration_type(targetIndex, fileNameByteArray, typeNameByteArray, byteSize, ref typeId);

            AshUtil.CheckForBufferOverrun(fileNameByteArray);
            AshUtil.CheckForBufferOverrun(typeNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in AddEnumerationType()");
        }
        finally
        {
            UnLock();
        }
        return retVal;
    }

    /// <summary>
    /// Adds one named value to an enumeration type and returns the library's status.
    /// </summary>
    public static PASSFAIL AddEnumerationLiteral(int targetIndex, uint eTypeId, string literalName, int value)
    {
        if (Lock("AddEnumerationLiteral") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] literalNameByteArray = AshUtil.ConvertStringToByteArray(literalName, BUF_LENGTH);

            retVal = SafeNativeMethods.add_enumeration_literal(targetIndex, eTypeId,
                literalNameByteArray, value);

            AshUtil.CheckForBufferOverrun(literalNameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in AddEnumerationLiteral()");
        }
        finally
        {
            UnLock();
        }
        return retVal;
    }


    /// <summary>
    /// Registers a global register variable at the given address, with no storage class, SPI
    /// address mode and an empty file name.
    /// </summary>
    public static PASSFAIL AddMc33816RegisterGlobalVar(int targetIndex,
    string name, uint address, GasketSymbolType gst, uint typeId)
    {
        if (Lock("AddMc33816RegisterGlobalVar") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] fileNameByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
            byte[] nameByteArray = AshUtil.ConvertStringToByteArray(name, BUF_LENGTH);

            retVal = SafeNativeMethods.add_global_symbol(targetIndex, fileNameByteArray, nameByteArray,
                GasketSymbolStorageClass.GSSC_None, gst, GasketSymbolAddressMode.GSAM_SPI, typeId, address);

            AshUtil.CheckForBufferOverrun(fileNameByteArray);
            AshUtil.CheckForBufferOverrun(nameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in AddMc33816RegisterGlobalVar()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    /// <summary>
    /// First step of the script variable sequence: a handle and a count, to be read by
    /// GetScriptVariableByIndex and then freed by ReleaseScriptVariableHandle.
    /// </summary>
    public static PASSFAIL GetScriptVariableHandle(int targetIndex, bool getAllDefs, 
    ref int symCnt, ref uint handle)
    {
        if (Lock("GetScriptVariableHandle") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.get_script_variable_handle(
                targetIndex, getAllDefs, ref symCnt, ref handle);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetScriptVariableHandle()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// type goes by ref straight to the library. canExpand comes back as an int, and nonzero means
    /// true.
    /// </summary>
    public static PASSFAIL GetScriptVariableByIndex(int targetIndex, uint handle, int index, 
    out string name, out GasketSymbolType type, out bool canExpand)
    {
        name = "";
        type = GasketSymbolType.GST_unknown;
        canExpand = false;

        if (Lock("GetScriptVariableByIndex") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] nameByteArray = AshUtil.ConvertStringToByteArray(name, BUF_LENGTH);
            int localCanExpand = 0;

            retVal = SafeNativeMethods.get_script_variable_by_index(
                targetIndex, handle, index, nameByteArray, ref type, ref localCanExpand);

            name = AshUtil.ConvertByteArrayToString(nameByteArray);
            canExpand = (localCanExpand == 0 ? false : true);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetScriptVariableByIndex()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    public static PASSFAIL ReleaseScriptVariableHandle(int targetIndex, uint handle)
    {
        if (Lock("ReleaseScriptVariableHandle") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.release_script_variable_handle(targetIndex, handle);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in ReleaseScriptVariableHandle()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    /// <summary>
    /// Runs the script variable sequence in one lock, like GetGlobalSymbolNames. Duplicate names
    /// are dropped, and the handle is released only when every read passed.
    /// </summary>
    public static PASSFAIL GetScriptVariableNames(int targetIndex, bool getAllDefs, out List<string> symNames)
    {
        symNames = null;
        if (Lock("GetScriptVariableNames") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            int symCnt = 0;
            uint handle = 0;

            retVal = SafeNativeMethods.get_script_variable_handle(
                targetIndex, getAllDefs, ref symCnt, ref handle);

            if (PASSFAIL.PASS == retVal)
            {
                string name = "";
                symNames = new List<string>();

                for (int i = 0; (i < symCnt) && (PASSFAIL.PASS == retVal); ++i)
                {
                    int canExpand = 0;
                    GasketSymbolType type = GasketSymbolType.GST_unknown;
                    byte[] nameByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);
                    retVal = SafeNativeMethods.get_script_variable_by_index(
                        targetIndex, handle, i, nameByteArray, ref type, ref canExpand);
                    name = AshUtil.ConvertByteArrayToString(nameByteArray);
                    if (!symNames.Exists(chk => chk == name))
                    {
                        symNames.Add(name);
                    }
                }
            }

            if (PASSFAIL.PASS == retVal)
            {
                retVal = SafeNativeMethods.release_script_variable_handle(targetIndex, handle);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetScriptVariableNames()");
        }
        finally
        {
            UnLock();
        }
        return retVal;
    }


    /// <summary>
    /// First step of the timer sequence: a handle and a count for GetTimerByIndex and
    /// ReleaseTimerHandle.
    /// </summary>
    public static PASSFAIL GetTimerHandle(int targetIndex, ref int timerCnt, ref uint handle)
    {
        if (Lock("GetTimerHandle") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.get_timer_handle(targetIndex, ref timerCnt, ref handle);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetTimerHandle()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    /// <summary>
    /// The name is decoded whatever the status, so after a FAIL it holds whatever the library left
    /// in the buffer.
    /// </summary>
    public static PASSFAIL GetTimerByIndex(int targetIndex, uint handle, int index, out string name)
    {
        name = "";
        if (Lock("GetTimerByIndex") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] nameByteArray = AshUtil.ConvertStringToByteArray(name, BUF_LENGTH);

            retVal = SafeNativeMethods.get_timer_by_index(targetIndex, handle, index, nameByteArray);

            name = AshUtil.ConvertByteArrayToString(nameByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetTimerByIndex()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    public static PASSFAIL ReleaseTimerHandle(int targetIndex, uint handle)
    {
        if (Lock("ReleaseTimerHandle") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            retVal = SafeNativeMethods.release_timer_handle(
                targetIndex, handle);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in ReleaseTimerHandle()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    /// <summary>
    /// This may return PASSFAIL.PASS with timerNames empty, if no timers are defined.
    /// </summary>
    public static PASSFAIL GetTimerNames(int targetIndex, out List<string> timerNames)
    {
        // Runs the timer sequence in one lock. timerNames is null when the lock fails or no handle
        // was obtained, and an empty list means the handle passed with a count of zero.
        timerNames = null;
        if (Lock("GetTimerNames") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            int timerCnt = 0;
            uint handle = 0;

            retVal = SafeNativeMethods.get_timer_handle(
                targetIndex, ref timerCnt, ref handle);

            if (PASSFAIL.PASS == retVal)
            {
                string name = "";
                timerNames = new List<string>();

                for (int i = 0; (i < timerCnt) && (PASSFAIL.PASS == retVal); ++i)
                {
                    byte[] nameByteArray = AshUtil.ConvertStringToByteArray("", BUF_LENGTH);

                    retVal = SafeNativeMethods.get_timer_by_index(
                        targetIndex, handle, i, nameByteArray);

                    name = AshUtil.ConvertByteArrayToString(nameByteArray);
                    if (!timerNames.Exists(chk => chk == name))
                    {
                        timerNames.Add(name);
                    }
                }
            }

            if (PASSFAIL.PASS == retVal)
            {
                retVal = SafeNativeMethods.release_timer_handle(targetIndex, handle);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetTimerNames()");
        }
        finally
        {
            UnLock();
        }
        return retVal;
    }



    /// <summary>
    /// Asks the library whether a script command with this index, name, target list and parameter
    /// count is valid.
    /// </summary>
    public static PASSFAIL IsScriptCommandValid(int cmdIndex, string cmdName, string scriptTargetList, int paramCnt)
    {
        if (Lock("IsScriptCommandValid") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] cmdNameByteArray = AshUtil.ConvertStringToByteArray(cmdName, BUF_LENGTH);
            byte[] scriptTargetListByteArray = AshUtil.ConvertStringToByteArray(scriptTargetList, BUF_LENGTH);

            retVal = SafeNativeMethods.is_script_command_valid(
                cmdIndex, cmdNameByteArray, scriptTargetListByteArray, paramCnt);

            AshUtil.CheckForBufferOverrun(cmdNameByteArray);
            AshUtil.CheckForBufferOverrun(scriptTargetListByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in IsScriptCommandValid()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Asks whether one parameter type fits a command's parameter slot at paramIndex.
    /// </summary>
    public static PASSFAIL IsScriptCommandParamValid(int cmdIndex, int paramIndex, string paramType)
    {
        if (Lock("IsScriptCommandParamValid") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            byte[] paramTypeByteArray = AshUtil.ConvertStringToByteArray(paramType, BUF_LENGTH);

            retVal = SafeNativeMethods.is_script_command_param_valid(cmdIndex, paramIndex, paramTypeByteArray);

            AshUtil.CheckForBufferOverrun(paramTypeByteArray);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in IsScriptCommandParamValid()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    public static PASSFAIL GetMc33816AddressMask(int targetIndex, uint address, out uint mask)
    {
        mask = 0xFFFF;   // default is 16 bits wide
        if (Lock("GetMc33816AddressMask") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // mask goes by ref, so the library receives 0xFFFF as the starting value and may keep
            // it.
            retVal = SafeNativeMethods.get_mc33816_address_mask(targetIndex, address, ref mask);
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetMc33816AddressMask()");
        }
        finally
        {
            UnLock();
        }
        return retVal;
    }




    /// <summary>
    /// Returns the function number, function name, thread name and activity text for a channel's
    /// thread start address. The three texts use 128-byte buffers whose length is also passed, and
    /// they are filled only on PASS; functionNum starts at 0xFFFFFFFF.
    /// </summary>
    public static PASSFAIL GetETpuFunctionInfo(
        int targetIndex, int channelNum, uint threadStartAddr, out uint functionNum,
        out string rtnFunctionName, out string rtnThreadName, out string rtnActivityInfo)
    {
        rtnFunctionName = "";
        rtnThreadName = "";
        rtnActivityInfo = "";
        functionNum = 0xFFFFFFFF;

        if (Lock("GetETpuFunctionInfo") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            int strLen = 128;
            byte[] rtnFunctionNameByteArray = AshUtil.ConvertStringToByteArray("", strLen);
            byte[] rtnThreadNameByteArray = AshUtil.ConvertStringToByteArray("", strLen);
            byte[] rtnActivityInfoByteArray = AshUtil.ConvertStringToByteArray("", strLen);
            retVal = SafeNativeMethods.get_etpu_function_info(
                targetIndex, channelNum, threadStartAddr, ref functionNum,
                rtnFunctionNameByteArray, rtnThreadNameByteArray, rtnActivityInfoByteArray, strLen);
            if (PASSFAIL.PASS == retVal)
            {
                rtnFunctionName = AshUtil.ConvertByteArrayToString(rtnFunctionNameByteArray);
                rtnThreadName = AshUtil.ConvertByteArrayToString(rtnThreadNameByteArray);
                rtnActivityInfo = AshUtil.ConvertByteArrayToString(rtnActivityInfoByteArray);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetLicenseInfo()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }


    // Returns PASSFAIL.FAIL if no name is available
    public static PASSFAIL GetETpuFunctionName(
        int targetIndex, uint functionNum, out string rtnFunctionName)
    {
        rtnFunctionName = "";

        if (Lock("GetETpuFunctionName") != PASSFAIL.PASS) return PASSFAIL.FAIL;     // always release in finally below

        PASSFAIL retVal = PASSFAIL.FAIL;
        try
        {
            // The buffer is 128 bytes, and that length is passed to the library with it.
            int strLen = 128;
            byte[] rtnFunctionNameByteArray = AshUtil.ConvertStringToByteArray("", strLen);

            retVal = SafeNativeMethods.get_etpu_function_name(
                targetIndex, functionNum, rtnFunctionNameByteArray, strLen);

            if (PASSFAIL.PASS == retVal)
            {
                rtnFunctionName = AshUtil.ConvertByteArrayToString(rtnFunctionNameByteArray);
            }
        }
        catch
        {
            ScreenMessageHandlerInternalBug("failure in GetLicenseInfo()");
        }
        finally
        {
            UnLock();
        }

        return retVal;
    }

    /// <summary>
    /// Builds a 32-entry list indexed by function number, with an empty string where no name is
    /// available, so list[i] lines up with function i. Each lookup takes the lock separately.
    /// </summary>
    public static List<string> GetETpuFunctionNameList(int targetIndex)
    {
        List<string> funcNameList = new List<string>();
        for (uint i = 0; i < NUM_ETPU_CHANNELS; ++i)
        {
            string funcName;
            if (PASSFAIL.PASS == GetETpuFunctionName(targetIndex, i, out funcName))
            {
                funcNameList.Add(funcName);
            }
            else
            {
                funcNameList.Add("");
            }
        }
        return funcNameList;
    }

    /// <summary>
    /// Fixed thread name lists for the Cam, Crank and Spark functions. The target name is compared
    /// against eTPUA and eTPUB ignoring case, and the function name is compared with case. Anything
    /// else gives an empty list.
    /// </summary>
    public static List<string> GetETpuThreadNameList(string targetName, string functionName)
    {
        List<string> list = new List<string>();
        if (AshUtil.StrEqualsCaseIgnore("eTPUA", targetName) || AshUtil.StrEqualsCaseIgnore("eTPUB", targetName))
        {
            if (functionName == "Cam")
            {
                list.Add("init_cam");
                list.Add("sad_cam");
                list.Add("mean_cam");
            }
            else if (functionName == "Crank")
            {
                list.Add("init_crank");
                list.Add("reconfig");
                list.Add("happy");
            }
            else if (functionName == "Spark")
            {
                list.Add("init_crank");
                list.Add("handle_start");
                list.Add("handle_end");
            }
        }
        return list;
    }
}
