/*
 * Decides, at startup or on request, whether to show the update dialog, and fills it with
 * support-contract status and version news. Run reads the last-check date and interval from the
 * registry, builds the support text from Gasket.GetLicenseInfo, downloads the home page, and
 * parses a single version-and-build line from it. CompareVersions then decides whether that
 * release is newer than the running suite. The dialog opens when forced, when support is expired
 * or within three months of expiry, or when a newer release exists. Closing it writes today's date
 * and the chosen interval back to the registry.
 */
namespace DevTool
{
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Text.RegularExpressions;

public class CheckForUpdatesDlg : TopDialog
{
	/// <summary>
	/// Registry value names under MostRecentlyUsed.RegistrySwKeyName; the last-check value is
	/// stored as "year.month.day" with unpadded numbers.
	/// </summary>
	private const string CHECK_FOR_UPDATE_LAST_STR = "CheckForUpdateLast";
	private const string CHECK_FOR_UPDATE_MONTHS_STR = "CheckForUpdateMonths";
	/// <summary>
	/// Passed as the default to Registry.GetValue, so a missing value comes back as this text and
	/// can be told apart from a real one.
	/// </summary>
	private const string INVALID_KEY_STR = "InvalidKeyName";
	private const string BELREZA_MAINTENANCE_STR = "sales@vendor.example";
	private const string BELREZA_RELEASE_NOTES_STR = "vendor.example/devtool-release-notes";
	private static readonly string NL = Environment.NewLine;
	/// <summary>
	/// One static instance shared by every dialog of this class, handed to the base class through
	/// GetSavedLocatonAndSize.
	/// </summary>
	private static SavedLocatonAndSize _savedLocatonAndSize = new SavedLocatonAndSize(SaveSize.No);
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button okBtn;
	private System.Windows.Forms.ToolTip toolTip1;
	private System.Windows.Forms.ImageList imageList1;
	private System.Windows.Forms.Label maintenanceInfoLabel;
	private System.Windows.Forms.Label versionInfoLabel;
	private System.Windows.Forms.Button copyMaintenanceUrlBtn;
	private System.Windows.Forms.Button copyVersionInfoUrlBtn;
	private System.Windows.Forms.TextBox maintenanceInfoTextBox;
	private System.Windows.Forms.TextBox versionInfoTextBox;
	private System.Windows.Forms.ComboBox nextCheckComboBox;
	private System.Windows.Forms.Label label1;

	public CheckForUpdatesDlg()
	{
		InitializeComponent();

		SetInitialLocation();
	}// CheckForUpdatesDlg

	protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
	{
		savedLocatonAndSize = _savedLocatonAndSize;
	}// GetSavedLocatonAndSize


	/// <summary>
	/// Clipboard access can throw when another process holds the clipboard, so failures are
	/// swallowed and the click simply does nothing.
	/// </summary>
	private void CopyMaintenanceUrlBtn_Click(object sender, EventArgs e)
	{
		try
		{
			Clipboard.SetText(BELREZA_MAINTENANCE_STR);
		}// try
		catch
		{
			// igonore exception
		}// catch
	}// CopyMaintenanceUrlBtn_Click


	private void CopyVersionInfoUrlBtn_Click(object sender, EventArgs e)
	{
		try
		{
			Clipboard.SetText(BELREZA_RELEASE_NOTES_STR);
		}// try
		catch
		{
			// igonore exception
		}// catch
	}// CopyVersionInfoUrlBtn_Click


	/// <summary>
	/// Unless forced, this returns early under automatic runs and when the check is not yet due;
	/// the network read still happens before that due-check is applied.
	/// </summary>
	public static void Run(ForceOpenDialog forceOpenDialog)
	{
		if (CmdLine.AutoRun && forceOpenDialog == ForceOpenDialog.No)
		{
			return;
		}// if

		var keyName = MostRecentlyUsed.RegistrySwKeyName;

		// Stays at now if the registry read fails, which makes the check below count as not yet
		// due.
		var checkForUpdateLastDate = DateTime.Now;

		try
		{
			var keyStr = CHECK_FOR_UPDATE_LAST_STR;
			var dateStr = Registry.GetValue(keyName, keyStr, INVALID_KEY_STR) as string;

			if (AshUtil.IsValidStr(dateStr) && dateStr != INVALID_KEY_STR)
			{
				// Split date into three parts
				String[] dateArr = dateStr.Split('.');
				// Expects exactly three dot-separated integers; a malformed value throws and is
				// swallowed, leaving the date at now.
				var lastYear = int.Parse(dateArr[0]);
				var lastMonth = int.Parse(dateArr[1]);
				var lastDay = int.Parse(dateArr[2]);
				checkForUpdateLastDate = new DateTime(lastYear, lastMonth, lastDay);
			}// if
			else
			{
				// On first use the registry is seeded with today and a one-month interval, so the
				// first automatic check comes a month later.
				SaveUpdateInfoToRegistry(1);
			}// else
		}// try
		catch
		{
			// ignore failure to read registry
		}// catch

		var checkForUpdateMonths = 1;
		try
		{
			var keyStr = CHECK_FOR_UPDATE_MONTHS_STR;
			var monthsStr = Registry.GetValue(keyName, keyStr, INVALID_KEY_STR) as string;

			if (AshUtil.IsValidStr(monthsStr) && monthsStr != INVALID_KEY_STR)
			{
				checkForUpdateMonths = int.Parse(monthsStr);
			}// if
		}// try
		catch
		{
			// ignore failure to read registry
		}// catch

		var now = DateTime.Now;
		// Due when the last check is earlier than now minus the interval, e.g. interval 1 and a
		// last check 45 days ago gives true, 20 days ago gives false.
		var checkForUpdateMonthsAgo = now.AddMonths(0 - checkForUpdateMonths);
		var isTimeToCheckForUpdates = checkForUpdateLastDate < checkForUpdateMonthsAgo;
		Gasket.GetLicenseInfo(out var isBelreZaDevTool, out var wasPurchased, out var licenseDays, out var purchaseDate, out var maintDate, out var buildDate, out var suiteVerHi, out var suiteVerLo, out var suiteVerChar, out var suiteName, out var licenseInfo, out var registeredName, out var serialNumber, out var reappLic, out var email);
		// Bare "\n" becomes Environment.NewLine, which turns an existing "\r\n" into "\r\r\n"; the
		// second replace collapses that back.
		string licenseInfo2 = licenseInfo.Replace("\n", NL);
		licenseInfo2 = licenseInfo2.Replace("\r\r\n", NL);

		var maintenanceExpired = false;
		var maintenanceExpired2 = (maintDate < DateTime.Now);
		// Also true when the date is already past, so maintenanceExpired covers both expired and
		// expiring within three months.
		var maintenanceExpired3 = (maintDate < DateTime.Now.AddMonths(3));
		maintenanceExpired = maintenanceExpired2 || maintenanceExpired3;
		// The cases are tested in order: demo, already expired, expiring within three months,
		// otherwise the expiry date is shown.
		string maintLicInfo = (!wasPurchased) ? "This is a demo version. " : (maintenanceExpired2) ? NL + "YOUR MAINTENANCE AND TECHNICAL SUPPORT HAS EXPIRED!" : (maintenanceExpired3) ? "Your maintenance and technical support has ALMOST EXPIRED." : "Your maintenance and technical support expires on " + maintDate.ToString("yyyy MMM d");
		if (maintenanceExpired3 && !maintenanceExpired2)
		{
			// Only reached when expiry lies ahead, so Days is non-negative, e.g. 40 days left
			// gives "(Expires in 40 days.)".
			var diffSpan = (maintDate - DateTime.Now);
			maintLicInfo += NL + "(Expires in " + diffSpan.Days + " days.)";
		}// if

		if (!wasPurchased)
		{
			maintLicInfo += NL + NL + "Please contact BELREZA at " + BELREZA_MAINTENANCE_STR + " to purchase this software and get software maintenance and technical support.";
		}// if
		else if (maintenanceExpired2 || maintenanceExpired3)
		{
			maintLicInfo += NL + NL + "Please contact BELREZA at "+ BELREZA_MAINTENANCE_STR + " to renew your software maintenance and technical support.";
		}// if

		// Support status goes first, then the licence text with normalised line breaks.
		licenseInfo2 = maintLicInfo + NL + NL + NL + licenseInfo2;

		// Default text, kept when the page could not be read or parsed.
		var versionInfo =
			"Unable to connect to the BELREZA website to determine the latest " + suiteName + " version most likely due to a missing internet connection.";

		bool newVersionExists = false;
		// Parsing runs even after a failed read; the read then returns an empty string, which
		// yields no match and FAIL.
		bool isBelreZaHomePageLoaded = (ReadBelreZaHomePageStr(out var belreZaHomePageStr) == PASSFAIL.PASS);
		if (ParseDevToolVersionAndDateStr(belreZaHomePageStr, out var verHi, out var verLo, out var verChar, out var year, out var month, out var day) == PASSFAIL.PASS)
		{
			var compare = CompareVersions(verHi, verLo, verChar, (int)suiteVerHi, (int)suiteVerLo, (int)suiteVerChar);
			// Only the sign of the comparison matters; positive means the published release is
			// later than the running one.
			newVersionExists = compare > 0;// versionLatest > currentVersion;

			var buildDateStr = buildDate.ToString("yyyy MMM d");
			var releaseDate = new DateTime(year, month, day);
			var releaseDateStr = releaseDate.ToString("yyyy MMM d");
			var yourVersionStr = AshUtil.MakeVersionStringVerbose((int)suiteVerHi, (int)suiteVerLo, (int)suiteVerChar);
			var latestVersionStr = AshUtil.MakeVersionStringVerbose(verHi, verLo, verChar);
			string newVer = (newVersionExists) ? "A newer version of the " + suiteName + " is available." : "You are using the latest " + suiteName + " version.";

			versionInfo =
				suiteName.ToUpper() + " VERSION INFORMATION" + NL + NL
				+ newVer + NL + NL
				+ "Your Version:" + NL + "   " + yourVersionStr + " released on " + buildDateStr + NL + NL
				+ "Latest Available Version:" + NL + "   " + latestVersionStr + " released on " + releaseDateStr + NL + NL
				+ "New features can be seen on our website at " + NL
				+ "   " + BELREZA_RELEASE_NOTES_STR + NL;
		}// if

		// Without forcing, nothing is shown if the page was unreachable or the interval has not
		// passed; the registry is then left alone.
		if (forceOpenDialog == ForceOpenDialog.No && (!isBelreZaHomePageLoaded || !isTimeToCheckForUpdates))
		{
			return;
		}// if

		// When the check is due but support is fine and no newer release exists, no dialog opens
		// and the date is not refreshed, so the check repeats on later runs.
		var openDialog = (forceOpenDialog == ForceOpenDialog.Yes || maintenanceExpired || newVersionExists);
		if (openDialog)
		{
			var dlg = new CheckForUpdatesDlg();
			dlg.maintenanceInfoTextBox.Text = licenseInfo2;
			dlg.versionInfoTextBox.Text = versionInfo;
			// Stored months map to combo index months minus one (1 month gives index 0), kept
			// within the list's bounds.
			var minMaxCheckForUpdateMonths = AshUtil.MinMaxInt(0, checkForUpdateMonths - 1, dlg.nextCheckComboBox.Items.Count);
			dlg.nextCheckComboBox.SelectedIndex = minMaxCheckForUpdateMonths;
			dlg.ShowDialog();
			// The reverse mapping; "One year" at index 11 is saved as 12 months.
			checkForUpdateMonths = dlg.nextCheckComboBox.SelectedIndex + 1;
			SaveUpdateInfoToRegistry(checkForUpdateMonths);
		}// if
	}// Run

	/// <summary>
	/// Stamps today as the last check and stores the interval as text, matching the format Run
	/// parses.
	/// </summary>
	private static PASSFAIL SaveUpdateInfoToRegistry(int checkForUpdateMonths)
	{
		PASSFAIL status = PASSFAIL.FAIL;

		try
		{
			var keyName = MostRecentlyUsed.RegistrySwKeyName;
			var year = DateTime.Now.Year;
			var month = DateTime.Now.Month;
			var day = DateTime.Now.Day;
			string dateStr = year + "." + month + "." + day;
			Registry.SetValue(keyName, CHECK_FOR_UPDATE_LAST_STR, dateStr);
			string monthsStr = checkForUpdateMonths.ToString();
			Registry.SetValue(keyName, CHECK_FOR_UPDATE_MONTHS_STR, monthsStr);
		}// try
		catch
		{
			// ignore failure to write registry
		}// catch

		return status;
	}// SaveUpdateInfoToRegistry

	// This is used for comparing builds, not for incrementing builds.
	private static int CompareVersions(int verHiA, int verLoA, int verCharA, int verHiB, int verLoB, int verCharB)
	{
		// Each part is compared only when all higher parts are equal; shifting keeps the sign,
		// e.g. (2,73,'Z') against (3,71,'A') gives (2-3)<<16 = -65536.
		int compare;

		if (verHiA != verHiB)
		{
			compare = (verHiA - verHiB) << 16;
		}// if
		else if (verLoA != verLoB)
		{
			compare = (verLoA - verLoB) << 8;
		}// elseif
		else if (verCharA != verCharB)
		{
			compare = (verCharA - verCharB);
		}// elseif
		else
		{
			compare = 0;
		}// else

		return compare;
	}// CompareVersions

	/// <summary>
	/// Returns PASS with the page text only for an HTTP 200 response; any other status or exception
	/// leaves an empty string and FAIL.
	/// </summary>
	static PASSFAIL ReadBelreZaHomePageStr(out string webpageStr)
	{
		PASSFAIL status = PASSFAIL.FAIL;
		webpageStr = "";

		try
		{
			// SecurityProtocol is process-wide, so this choice applies to every later
			// ServicePointManager connection in the program.
			var url = "https://www.vendor.example";
		// tls fix: https://stackoverflow.com/questions/28286086/default-securityprotocol-in-net-4-5
		ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

		System.Net.HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
		// Five-second limit, so a missing connection delays startup by at most about that long
		// before the fallback text is used.
		request.Timeout = 5000;
		request.UserAgent = "DevTool Version Checker";
		var response = request.GetResponse() as HttpWebResponse;

		if (response.StatusCode == HttpStatusCode.OK)
		{
			// Get the stream containing content returned by the server. 
            System.IO.Stream dataStream = response.GetResponseStream();
            // Open the stream using a StreamReader for easy access.
            System.IO.StreamReader reader = null;
			// Without a declared charset the reader's default encoding is used; an unknown charset
			// name throws and ends in FAIL.
			if (string.IsNullOrWhiteSpace(response.CharacterSet))
			{
				reader = new System.IO.StreamReader(dataStream);
			}// if
			else
			{
				var encode = System.Text.Encoding.GetEncoding (response.CharacterSet);
				reader = new System.IO.StreamReader(dataStream, encode);
			}// else
	
	            // Read the content.
	            webpageStr = reader.ReadToEnd();
	            // Cleanup the streams and the response.
	            response.Close();
	            reader.Close();

	            status = PASSFAIL.PASS;
	        }// if
	    }// try
	    catch (System.Exception)
	    {
			webpageStr = "";
		}// catch

		return status;
	}// ReadBelreZaHomePageStr

	/// <summary>
	/// All outputs start at -1 and are returned that way on failure.
	/// </summary>
	private static PASSFAIL ParseDevToolVersionAndDateStr(string webpageStr, out int verHi, out int verLo,
		out int buildChar, out int year, out int month, out int day)
	{
		PASSFAIL status = PASSFAIL.FAIL;

		verHi = verLo = buildChar = -1;
		year = month = day = -1;

		try
		{
			// Matches text such as "DevTool Version 2.72 Build A (2020-Jan-16)": hi=2, lo=72,
			// build starts with 'A', year 2020, month "Jan", day 16.
			string verRegex3 = "\\s*DevTool\\s+Version\\s+(?<hi>[0-9]+)\\.(?<lo>[0-9]+)\\s+Build\\s+(?<build>[a-zA-Z]\\s\\((?<year>[0-9]+)-(?<month>[a-zA-Z]+)-(?<day>[0-9]+))";

			Regex r = new Regex(verRegex3, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

			MatchCollection matches = r.Matches(webpageStr);


			// Zero or several matches both fail, so the page must carry exactly one such line.
			if (matches.Count == 1)
			{
				Match m = matches[0];
				Group hi = m.Groups["hi"];
				Group lo = m.Groups["lo"];
				Group build = m.Groups["build"];
				Group y = m.Groups["year"];
				Group mo = m.Groups["month"];
				Group d = m.Groups["day"];

				verHi = int.Parse(hi.ToString());
				verLo = int.Parse(lo.ToString());
				// The build letter is kept as its character code, which is how callers pass and
				// compare it.
				buildChar = build.ToString()[0];
				year = int.Parse(y.ToString());

				var monthStr = mo.ToString();
				// The placeholder at index 0 keeps real months 1-based; "Jan" is contained in
				// "January", giving 1, and a name found nowhere gives -1, which the month check
				// rejects.
				var mArr = new string[] { "invalid", "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
				month = Array.FindIndex(mArr, x => { return x.Contains(monthStr); });
				day = int.Parse(d.ToString());

				var hiOk = (verHi == AshUtil.MinMaxInt(0, verHi, 100));
				var loOk = (verLo == AshUtil.MinMaxInt(0, verLo, 100));
				var buildOk = (buildChar == AshUtil.MinMaxInt('A', buildChar, 'Z'));
				// Years before 2020 are rejected as well as values out of the other ranges.
				var yearOk = (year == AshUtil.MinMaxInt(2020, year, 9999));
				var monthOk = (month == AshUtil.MinMaxInt(1, month, 12));
				var dayOk = (day == AshUtil.MinMaxInt(1, day, 31));

				if (hiOk && loOk && buildOk && yearOk && monthOk && dayOk)
				{
					status = PASSFAIL.PASS;
				}// if
			}// if
		}// try
		catch (Exception e)
		{
			// Parse failures are reported through Gasket.Bug and the method still returns FAIL.
			Gasket.Bug(e, 3936891590);
		}// catch

		return status;
	}// ParseDevToolVersionAndDateStr

	PASSFAIL GetUsingObsoleteVersionStr(out string msg)
	{
		int passFail = (int)PASSFAIL.FAIL;
		msg = "";

		return (PASSFAIL)passFail;
	}// GetUsingObsoleteVersionStr

	/// <summary>
	/// Self-test that calls Environment.Exit with a distinct code on the first failing check and
	/// returns normally if all pass.
	/// </summary>
	public static void TestCheckUpdate()
	{
		if (ParseDevToolVersionAndDateStr("", out var verHi0, out var verLo0, out var verChar0, out var year0, out var month0, out var day0) != PASSFAIL.FAIL)
		{
			Environment.Exit(400);
		} // if
		if (ParseDevToolVersionAndDateStr("DevTool Version 2.72 Build A (2020-Jan-16)", out var verHi, out var verLo, out var verChar, out var year, out var month, out var day) != PASSFAIL.PASS ||
			verHi != 2 || verLo != 72 || verChar != 'A' || year != 2020 || month != 1 || day != 16)
		{
			Environment.Exit(401);
		}// if

		// Reads a saved page from the working directory, so it must run where that file exists.
		if (ParseDevToolVersionAndDateStr(File.ReadAllText("BelreZaDevToolV272A.html"), out var verHi2, out var verLo2, out var verChar2, out var year2, out var month2, out var day2) != PASSFAIL.PASS ||
			verHi2 != 2 || verLo2 != 72 || verChar2 != 'A' || year2 != 2020 || month2 != 1 || day2 != 16)
		{
			Environment.Exit(402);
		}// if

		string content;
		// Needs network access; an unreachable page gives empty content and exit code 100.
		ReadBelreZaHomePageStr(out content);

		if (ParseDevToolVersionAndDateStr(content, out var ashVerHi, out var ashVerLo, out var ashVerChar, out var ashYear, out var ashMonth, out var ashDay) != PASSFAIL.PASS)
		{
			Environment.Exit(100);
		}// if
		else
		{
			var a = ashVerHi == AshUtil.MinMaxInt(2, ashVerHi, 99);
			var b = ashVerLo == AshUtil.MinMaxInt(0, ashVerLo, 99);
			var c = ashVerChar == AshUtil.MinMaxInt('A', ashVerChar, 'Z');
			var d = ashYear == AshUtil.MinMaxInt(2020, ashYear, 3000);
			var e = ashMonth == AshUtil.MinMaxInt(1, ashMonth, 12);
			var f = ashDay == AshUtil.MinMaxInt(1, ashDay, 31);
			if (!a || !b || !d || !e || !f)
			{
				Environment.Exit(101);
			}// if
		}// else

		// Checks the sign of CompareVersions for equal, higher-part and build-letter differences
		// in both directions.
		if (CompareVersions(2, 72, 'A', 2, 72, 'A') != 0)
		{
			Environment.Exit(101);
		}// if
		if (CompareVersions(2, 73, 'Z', 3, 71, 'A') >= 0)
		{
			Environment.Exit(101);
		}// if
		if (CompareVersions(3, 71, 'A', 2, 73, 'Z') <= 0)
		{
			Environment.Exit(101);
		}// if
		if (CompareVersions(2, 71, 'Z', 2, 73, 'A') >= 0)
		{
			Environment.Exit(101);
		}// if
		if (CompareVersions(2, 73, 'A', 2, 71, 'Z') <= 0)
		{
			Environment.Exit(101);
		}// if
		if (CompareVersions(2, 72, 'A', 2, 72, 'B') >= 0)
		{
			Environment.Exit(101);
		}// if
		if (CompareVersions(2, 72, 'B', 2, 72, 'A') <= 0)
		{
			Environment.Exit(101);
		}// if
	}// TestCheckUpdate

	/**************************************************************************************
	* \fn
	* \brief Clean up any resources being used.
	* \details These fields are disposed: components
	* \return nothing
	*/
	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null))
		{
			this.components.Dispose();
		}// if
		base.Dispose(disposing);
	}// Dispose

	/// <summary>
	/// The combo list holds twelve entries in month order; Run relies on index i meaning i+1
	/// months.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckForUpdatesDlg));
		this.imageList1 = new System.Windows.Forms.ImageList(this.components);
		this.okBtn = new System.Windows.Forms.Button();
		this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
		this.maintenanceInfoLabel = new System.Windows.Forms.Label();
		this.versionInfoLabel = new System.Windows.Forms.Label();
		this.copyMaintenanceUrlBtn = new System.Windows.Forms.Button();
		this.copyVersionInfoUrlBtn = new System.Windows.Forms.Button();
		this.maintenanceInfoTextBox = new System.Windows.Forms.TextBox();
		this.versionInfoTextBox = new System.Windows.Forms.TextBox();
		this.nextCheckComboBox = new System.Windows.Forms.ComboBox();
		this.label1 = new System.Windows.Forms.Label();
		this.SuspendLayout();
		//
		// imageList1
		// 
		this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
		this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList1.Images.SetKeyName(0, "ProjImageCluster.png");
		this.imageList1.Images.SetKeyName(1, "ProjImageChild.png");
		//
		// okBtn
		// 
		this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.okBtn.Location = new System.Drawing.Point(429, 568);
		this.okBtn.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.okBtn.Name = "okBtn";
		this.okBtn.Size = new System.Drawing.Size(147, 35);
		this.okBtn.TabIndex = 40;
		this.okBtn.Text = "&Ok";
		this.okBtn.UseVisualStyleBackColor = true;
		// 
		// maintenanceInfoLabel
		// 
        this.maintenanceInfoLabel.AutoSize = true;
        this.maintenanceInfoLabel.Location = new System.Drawing.Point(13, 19);
		this.maintenanceInfoLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.maintenanceInfoLabel.Name = "maintenanceInfoLabel";
        this.maintenanceInfoLabel.Size = new System.Drawing.Size(296, 20);
        this.maintenanceInfoLabel.TabIndex = 43;
        this.maintenanceInfoLabel.Text = "Maintenance and Technical Support Info";
		// 
		// versionInfoLabel
		// 
		this.versionInfoLabel.AutoSize = true;
		this.versionInfoLabel.Location = new System.Drawing.Point(551, 19);
		this.versionInfoLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.versionInfoLabel.Name = "versionInfoLabel";
		this.versionInfoLabel.Size = new System.Drawing.Size(95, 20);
		this.versionInfoLabel.TabIndex = 44;
		this.versionInfoLabel.Text = "Version Info";
		// 
		// copyMaintenanceUrlBtn
		// 
		this.copyMaintenanceUrlBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.copyMaintenanceUrlBtn.Location = new System.Drawing.Point(15, 502);
		this.copyMaintenanceUrlBtn.Name = "copyMaintenanceUrlBtn";
		this.copyMaintenanceUrlBtn.Size = new System.Drawing.Size(288, 35);
		this.copyMaintenanceUrlBtn.TabIndex = 45;
		this.copyMaintenanceUrlBtn.Text = "Copy Maintenance Email Address";
		this.copyMaintenanceUrlBtn.UseVisualStyleBackColor = true;
		this.copyMaintenanceUrlBtn.Click += new System.EventHandler(this.CopyMaintenanceUrlBtn_Click);
		// 
		// copyVersionInfoUrlBtn
		// 
		this.copyVersionInfoUrlBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.copyVersionInfoUrlBtn.Location = new System.Drawing.Point(555, 502);
		this.copyVersionInfoUrlBtn.Name = "copyVersionInfoUrlBtn";
		this.copyVersionInfoUrlBtn.Size = new System.Drawing.Size(288, 35);
		this.copyVersionInfoUrlBtn.TabIndex = 46;
		this.copyVersionInfoUrlBtn.Text = "Copy Release Notes URL";
		this.copyVersionInfoUrlBtn.UseVisualStyleBackColor = true;
		this.copyVersionInfoUrlBtn.Click += new System.EventHandler(this.CopyVersionInfoUrlBtn_Click);
		// 
		// maintenanceInfoTextBox
		// 
		this.maintenanceInfoTextBox.AcceptsReturn = true;
		this.maintenanceInfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.maintenanceInfoTextBox.Location = new System.Drawing.Point(17, 44);
		this.maintenanceInfoTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.maintenanceInfoTextBox.Multiline = true;
		this.maintenanceInfoTextBox.Name = "maintenanceInfoTextBox";
		this.maintenanceInfoTextBox.Size = new System.Drawing.Size(500, 450);
		this.maintenanceInfoTextBox.TabIndex = 47;
		// 
		// versionInfoTextBox
		// 
		this.versionInfoTextBox.AcceptsReturn = true;
		this.versionInfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.versionInfoTextBox.Location = new System.Drawing.Point(555, 44);
		this.versionInfoTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.versionInfoTextBox.Multiline = true;
		this.versionInfoTextBox.Name = "versionInfoTextBox";
		this.versionInfoTextBox.Size = new System.Drawing.Size(500, 450);
		this.versionInfoTextBox.TabIndex = 48;
		// 
		// nextCheckComboBox
		// 
		this.nextCheckComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.nextCheckComboBox.FormattingEnabled = true;
		this.nextCheckComboBox.Items.AddRange(new object[] {
            "1 Month",	"2 Months",	"3 Months",	"4 Months",	"5 Month",	"6 Months",	"7 Months",	"8 Months",	"9 Month",	"10 Months",	"11 Months", "One year"});
		this.nextCheckComboBox.Location = new System.Drawing.Point(182, 568);
		this.nextCheckComboBox.MaxDropDownItems = 12;
		this.nextCheckComboBox.Name = "nextCheckComboBox";
		this.nextCheckComboBox.Size = new System.Drawing.Size(121, 28);
		this.nextCheckComboBox.TabIndex = 51;
		// 
		// label1
		// 
		this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(87, 572);
		this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(90, 20);
		this.label1.TabIndex = 52;
		this.label1.Text = "Next Check";
		this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// CheckForUpdatesDlg
		// 
		this.AcceptButton = this.okBtn;
		this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(1078, 617);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.nextCheckComboBox);
		this.Controls.Add(this.copyVersionInfoUrlBtn);
		this.Controls.Add(this.copyMaintenanceUrlBtn);
		this.Controls.Add(this.versionInfoLabel);
		this.Controls.Add(this.maintenanceInfoLabel);
		this.Controls.Add(this.okBtn);
		this.Controls.Add(this.maintenanceInfoTextBox);
		this.Controls.Add(this.versionInfoTextBox);
		this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "CheckForUpdatesDlg";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "Check for Updates, ...";
		this.ResumeLayout(false);
		this.PerformLayout();
	}// InitializeComponent

}// CheckForUpdatesDlg
}// DevTool
