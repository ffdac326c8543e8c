/*
 * Builds a new file from one of the sample templates embedded in the executable, after the user
 * picks one in a modal dialog. A static table of CreateInfo entries, filled once by the static
 * constructor, decides which samples exist for each target and file type; GetFilenameFromUser
 * rejects pairs with no entry, then builds the dialog, which adds one radio button per matching
 * entry plus a "Blank" choice. On OK the chosen template is read from the resources, every
 * occurrence of its sample function name is replaced with the user's name, and the result
 * overwrites the target file. If block comments were chosen, an external utility then rewrites
 * that file on disk.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;



#pragma warning disable 114, 108

namespace DevTool
{
#region CreateSampleFile
/// <summary>
/// Support for 'Create Sample File' dialog box.
/// </summary>
public partial class CreateSampleFile : TopDialog
{
   /// <summary>
   /// Looked up in the same directory as the running executable; if it is absent the block-comment
   /// conversion is skipped with a warning.
   /// </summary>
   private const string MUNGE_UTILITY_NAME = "MungeFile.exe";
   
   /// <summary>
   /// Pixel height of one option row; the form, the options group and the running button position
   /// all grow by this amount per added button.
   /// </summary>
   private const int BTN_VERTICAL_SPACING = 23;
   
   private static readonly string VECTOR_EXPLANATION = 
      "Create a sample vector file. " + Environment.NewLine +
      "Vector files are used to generate complex waveforms on input pins.";

   private static readonly string NL = Environment.NewLine;

   private const string ASM816_EXPLANATION =
      "Create a sample MC33816 assembly file. ";

   private const string ASM_BELREZA_EXPLANATION =
      "Create a sample 'BELREZA' syntax assembly file. " +
      "'BELREZA' syntax is more verbose than 'Legacy' syntax thereby making it easier to understand, especially " +
      "for those new to the eTPU. It also matches the syntax used in mixed-source assembly mode. Your choice, but don't be stupid. ";


   private const string ASM_LEGACY_EXPLANATION =
      "Create a sample 'Legacy' syntax assembly file. " +
      "'Legacy' syntax is less verbose than 'BELREZA' syntax thereby making your $15 keyboard last longer. However, " +
      "Legacy syntax is extremely cryptic making it almost impossible to understand without a PHD in 'InOrgPhl'. " +
      "Do you like 'InOrgPhl'? Excellent, you'll love legacy mode eTPU Assembly. " ;

   private const string ASM_GTM_EXPLANATION =
      "Create a sample 'mcs' syntax assembly file. ";

   private const string PRIMARY_INPUT_SCRIPT_ETPU_EXPLANATION = 
      "Create a sample eTPU primary script file for an input function. " +
      "Primary script files are used to exercise  the the eTPU and can perform the things normally done by the host CPU. ";

   private const string PRIMARY_OUTPUT_SCRIPT_ETPU_EXPLANATION =
      "Create a sample eTPU primary script file for an output function. " +
      "Primary script files are used to exercise  the the eTPU and can perform the things normally done by the host CPU. ";

   private const string PRIMARY_SCRIPT_MC33816_EXPLANATION =
      "Create a sample MC33816 primary script file. " +
      "Primary script files are used to exercise  the MC33816 and can perform the things normally done by the host CPU. ";

   private const string PRIMARY_SCRIPT_GTM_EXPLANATION =
      "Create a sample GTM primary script file. " +
      "Primary script files are used to exercise  the GTM and can perform the things normally done by the host CPU. ";
      
   private const string STARTUP_SCRIPT_MC33816_EXPLANATION =
      "Create a sample MC33816 startup script file. " +
      "The startup script file executes to completion at reset thereby initializing the MC33816. " +
      "Note that timing script commands such as 'wait_time();', 'at_time();', etc., are not supported in startup scripts. ";
      
   /// <summary>
   /// Format placeholders: {0} is Input or Output, {1} is the entry table kind, {2} is the function
   /// name the matching sample script expects.
   /// </summary>
   private const string ETEC_EXPLANATION =
      "Create a sample ETEC style eTPU {0} function using the '{1}' entry table. " +
      "ETEC style eTPU Function that uses a 'Lookup Table' to map events (HSR, Match, Transition, link) to the threads " + 
      "that handle those events. Also includes the 'BELREZA' embedded extensions. " +
      "Note: To keep this function compatible with the Sample Input Function Script command file " +
      "the 'Function Name' (below) should be set to '" + "{2}'. ";
      
   private const string LEGACY_INPUT_STANDARD_EXPLANATION = 
      "Create a sample Legacy style eTPU input function using the standard entry table. " +
      "Legacy style eTPU Function uses if/else logic to map events (HSR, Match, Transition, link) " + 
      "to the code that handles those events. Inherent issues with Legacy mode often results in " +
      "'goto' statements so it is generally recommended to use 'ETEC style' in lieu of 'Legacy Style' " +
      "wherever possible. ";

   private const string CPU32_C_EXPLANATION =
      "Create a sample CPU32 function";
      
   private const string GTM_C_INPUT_EXPLANATION =
      "Create a sample GTM input function function";

   /// <summary>
   /// Order of entries here is the order their buttons appear in the dialog, because the
   /// constructor walks the list front to back.
   /// </summary>
   private static List<CreateInfo> _createInfoList = new List<CreateInfo>();

   private GasketTargetType _targetType;
   private UniversalFileType _fileType;
   /// <summary>
   /// Path of the file to create; OkBtn_Click overwrites it and the comment converter passes it to
   /// the utility.
   /// </summary>
   private FileName _fileName;

   /// <summary>
   /// Static so the dialog's position and size carry over between instances; handed to the base
   /// dialog through GetSavedLocatonAndSize.
   /// </summary>
   private static SavedLocatonAndSize _savedLocatonAndSize = new SavedLocatonAndSize(SaveSize.Yes);

   static CreateSampleFile()
   {
      // The same name is placed both in the explanation text and as the text to replace, so the
      // note shown to the user matches what the template contains.
      string inputFuncName = "MeasurePulse";
      string etecInputAltExplanation = string.Format(ETEC_EXPLANATION, "Input", "Alternate", inputFuncName);
      string etecInputStdExplanation = string.Format(ETEC_EXPLANATION, "Input", "Standard", inputFuncName);
      string outputFuncName = "ToggleOutput";
      string etecOutputAltExplanation = string.Format(ETEC_EXPLANATION, "Output", "Alternate", outputFuncName);
      string etecOutputStdExplanation = string.Format(ETEC_EXPLANATION, "Output", "Standard", outputFuncName);

      // Returns early if the table already holds entries, so it is never filled twice.
      if (_createInfoList.Count > 0)
      {
         return;
      }

      // An empty last argument means the template is copied unchanged and the dialog hides the
      // function name box.
      Add(BelreZaAsm.No_, UniversalFileType.PrimaryScriptETpu, GasketTargetType.GTT_SIM_ETPU, "Sample Input",
         PRIMARY_INPUT_SCRIPT_ETPU_EXPLANATION, "SampleInputScriptETpu.ETpuCommand", "");
      Add(BelreZaAsm.No_, UniversalFileType.PrimaryScriptETpu, GasketTargetType.GTT_SIM_ETPU, "Sample Output",
         PRIMARY_OUTPUT_SCRIPT_ETPU_EXPLANATION, "SampleOutputScriptETpu.ETpuCommand", "");
      Add(BelreZaAsm.No_, UniversalFileType.PrimaryScriptMc33816, GasketTargetType.GTT_MC33816, "Sample",
         PRIMARY_SCRIPT_MC33816_EXPLANATION, "SampleAsm816Test.Spd816Command", "");
      Add(BelreZaAsm.No_, UniversalFileType.PrimaryScriptGtm, GasketTargetType.GTT_GTM, "Sample",
         PRIMARY_SCRIPT_GTM_EXPLANATION, "SamplePwmTest.GtmCommand", "");
      Add(BelreZaAsm.No_, UniversalFileType.StartupScriptMc33816, GasketTargetType.GTT_MC33816, "Sample",
         STARTUP_SCRIPT_MC33816_EXPLANATION, "SampleStartupScript.Spd816Command", "");
      Add(BelreZaAsm.No_, UniversalFileType.Vector, GasketTargetType.GTT_SIM_ETPU, "Sample",
         VECTOR_EXPLANATION, "SampleVectorETpu.Vector", "");
      Add(BelreZaAsm.No_, UniversalFileType.Vector, GasketTargetType.GTT_MC33816, "Sample",
         VECTOR_EXPLANATION, "SampleVectorMc33816.Vector", "");
      Add(BelreZaAsm.No_, UniversalFileType.SourceC, GasketTargetType.GTT_SIM_ETPU, "Sample 'ETEC' style eTPU Input Function, Alternate Entry Table",
         etecInputAltExplanation, "SampleEtecInputAlt.c", inputFuncName);
      Add(BelreZaAsm.No_, UniversalFileType.SourceC, GasketTargetType.GTT_SIM_ETPU, "Sample 'ETEC' style eTPU Input Function, Standard Entry Table",
         etecInputStdExplanation, "SampleEtecInputStd.c", inputFuncName);
      Add(BelreZaAsm.No_, UniversalFileType.SourceC, GasketTargetType.GTT_SIM_ETPU, "Sample 'ETEC' style eTPU Output Function, Alternate Entry Table",
         etecOutputAltExplanation, "SampleEtecOutputAlt.c", outputFuncName);
      Add(BelreZaAsm.No_, UniversalFileType.SourceC, GasketTargetType.GTT_SIM_ETPU, "Sample 'ETEC' style eTPU Output Function, Standard Entry Table",
         etecOutputStdExplanation, "SampleEtecOutputStd.c", outputFuncName);
      Add(BelreZaAsm.No_, UniversalFileType.SourceC, GasketTargetType.GTT_SIM_ETPU, "Sample 'Legacy' style eTPU Function",
         LEGACY_INPUT_STANDARD_EXPLANATION, "SampleLegacy.c", inputFuncName);
      Add(BelreZaAsm.No_, UniversalFileType.SourceC, GasketTargetType.GTT_SIM32, "Sample 'C' Function",
         CPU32_C_EXPLANATION, "SampleCpu32C.c", "MyFunc");
      Add(BelreZaAsm.No_, UniversalFileType.SourceC, GasketTargetType.GTT_GTM, "Sample 'C' Input Detect Function",
         GTM_C_INPUT_EXPLANATION, "SampleInputDetect.c", "mcs_main_ch1");
      Add(BelreZaAsm.No_, UniversalFileType.SourceAsm816, GasketTargetType.GTT_MC33816, "Sample",
         ASM816_EXPLANATION, "SampleAsm816.psc", "");
      // The only entry flagged as BELREZA syntax; callers learn of it through the isBelreZaAsm
      // out value.
      Add(BelreZaAsm.Yes, UniversalFileType.SourceAsmETpu, GasketTargetType.GTT_SIM_ETPU, "BELREZA Syntax",
         ASM_BELREZA_EXPLANATION, "SampleAsmBelreZa.sta", "ToggleOutput");
      Add(BelreZaAsm.No_, UniversalFileType.SourceAsmETpu, GasketTargetType.GTT_SIM_ETPU, "Legacy Syntax",
         ASM_LEGACY_EXPLANATION, "SampleAsmLegacy.sta", "ToggleOutput");
      Add(BelreZaAsm.No_, UniversalFileType.SourceAsmGtm, GasketTargetType.GTT_GTM, "Sample",
         ASM_GTM_EXPLANATION, "SamplePwm.mcs", "");
   }

   /// <summary>
   /// The dialog has been constructed and initialized. Show the dialog as a modal dialog 
   /// return PASS for OK (don't unminimize main form), FAIL for cancel
   /// </summary>
   /// <param name="targetType"> Required to determine available samples.</param>
   /// <param name="fileType"> Universal file type see UniversalFileType</param>
   /// <param name="fileNameStr"> If name is invalid, an appropriate one will be created</param>
   public static PASSFAIL GetFilenameFromUser(GasketTargetType targetType, UniversalFileType fileType, string fileNameStr, out bool isBelreZaAsm)
   {
      // Set before any early return so the out value is defined on every path.
      isBelreZaAsm = false;

      // Reports and returns FAIL without showing anything when no template exists for this target
      // and file type.
      if (!IsSampleFileAvailable(targetType, fileType))
      {
         Gasket.Bug("Unable to create a file of this type, sorry");
         return PASSFAIL.FAIL;
      }

      CreateSampleFile createSampleFile = new CreateSampleFile(targetType, fileType, fileNameStr);

      // don't unminimize
      PASSFAIL PassFail = createSampleFile.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.Cancel ? PASSFAIL.FAIL : PASSFAIL.PASS;   
      
      // Get this function result before killing the instance, and is not meant to be a static var
      isBelreZaAsm = createSampleFile.IsBelreZaAsm();

      return PassFail;
   }

   private CreateSampleFile(GasketTargetType targetType, UniversalFileType fileType, string fileNameStr)
   {
      _targetType = targetType;
      _fileType = fileType;
      _fileName = new FileName(fileNameStr);
 
      InitializeComponent();

      SetInitialLocation();

      // Assigning the text raises FunctionNameTextBox_TextChanged, which strips illegal characters
      // and sets the OK button's enabled state.
      this.functionNameTextBox.Text = _fileName.RawName;
      this.Text = "Create a New " + LookupFileInfo.Description(fileType) + " File";

      // save template btn location and remove
      int btnLeft = this.optionTemplateBtn.Left;
      int btnTop = this.optionTemplateBtn.Top;
      // The designer's template button only supplies the position of the first row; it is removed
      // so the group holds only generated buttons.
      this.optionsGroupBox.Controls.Remove(this.optionTemplateBtn);
      // Gives back the row the removed template took, since each AddOneOptionButton call adds one
      // row height again.
      this.optionsGroupBox.Height -= BTN_VERTICAL_SPACING;

      // start with 'Blank'
      int minHeight = this.Height - BTN_VERTICAL_SPACING;

      // With N matching entries plus Blank, the group ends N rows taller than in the designer and
      // minHeight ends N rows above the form's height; for N = 2 that is 46 pixels.
      foreach (CreateInfo createInfo in _createInfoList)
      {
         if (createInfo.TargetType == targetType && createInfo.FileType == fileType)
         {
            AddOneOptionButton(createInfo, btnLeft, ref btnTop, ref minHeight); 
            // If any matching entry has no name to replace, the function name box is removed;
            // OkBtn_Click then passes an empty name, which GetFileText requires for such entries.
            if (!createInfo.IsReplaceName)
            {   // remove function name box because there is no need
               if (this.Controls.IndexOf(this.functionNameGroupBox) >= 0)
               {
                  this.Controls.Remove(this.functionNameGroupBox);
               }
            }
         }
      }

      AddOneOptionButton(null, btnLeft, ref btnTop, ref minHeight); // Always have a "blank" sample
      // Controls below the options group are anchored to the bottom, so growing the form moves
      // them down clear of the added buttons.
      this.Height = Math.Max(this.Height, minHeight);
   }

   protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
   {
      savedLocatonAndSize = _savedLocatonAndSize;
   }

   /// <summary>
   /// True if the selected sample uses 'BELREZA' assembly syntax, otherwise false
   /// </summary>
   private bool IsBelreZaAsm()
   {
      bool isBelreZaAsm = false;
      // Every control left in the options group is a generated radio button, so the cast in the
      // loop holds; Blank has no Tag and yields false.
      foreach (RadioButton button in this.optionsGroupBox.Controls)
      {
         if (button.Checked)
         {
            CreateInfo createInfo = button.Tag as CreateInfo;
            if (createInfo != null)
            {
               isBelreZaAsm = createInfo.IsBelreZaAsm;
            }
         }
      }

      return isBelreZaAsm;
   }

   private void AddOneOptionButton(CreateInfo createInfo, int btnLeft, ref int btnTop, ref int minHeight)
   {
       // Tag carries the CreateInfo so handlers can find the template; a null Tag marks the Blank
       // choice.
       RadioButton addedButton = new RadioButton
       {
          AutoSize = true,
          Location = new System.Drawing.Point( btnLeft, btnTop),
          Name = "option0Btn",
          Size = new System.Drawing.Size(60, 17),
          TabIndex = 1,
          Text = (createInfo == null) ? "Blank" : createInfo.Description,
          UseVisualStyleBackColor = true,
          Tag = createInfo
       };

       addedButton.Click += new System.EventHandler(this.OptionTemplateBtn_Click);

       btnTop += BTN_VERTICAL_SPACING;
       this.optionsGroupBox.Height += BTN_VERTICAL_SPACING;
       minHeight += BTN_VERTICAL_SPACING;
       
       // Only the first button added is checked, and its click is performed so the explanation box
       // and the function name box start out matching it.
       if (this.optionsGroupBox.Controls.Count <= 0)
       {  // Check a default option and get explanation
          addedButton.Checked = true;
          addedButton.PerformClick();
       }

       this.optionsGroupBox.Controls.Add(addedButton);
   }

   private void OkBtn_Click(object sender, EventArgs e)
   {
      try
      {
         RadioButton selectedRadioBtn = null;

         // Radio buttons in one group allow a single checked button, so at most one is found.
         foreach (RadioButton thisRadioBtn in this.optionsGroupBox.Controls)
         {
            if (thisRadioBtn.Checked)
            {
               selectedRadioBtn = thisRadioBtn;
            }
         }

         // Forcing Cancel here overrides the OK button's own DialogResult, making
         // GetFilenameFromUser return FAIL.
         if (selectedRadioBtn == null)
         {
            Gasket.Bug("No option button was checked in 'Create Sample File' dialog: ");
            this.DialogResult = DialogResult.Cancel;
            return;
         }

         string fileText;

         if (selectedRadioBtn.Tag == null)
         {  // mimics 'Blank' button
            // Blank choice: script types get a single print command, other types get a line
            // comment holding the file name.
            if (LookupFileInfo.IsAnyScriptFile(_fileType))
            {
               fileText = "\n\nprint(\"Place script commands in this file\");\n";
            }
            else
            {
               fileText = "// File: " + _fileName.Name + Environment.NewLine;
            }
         }
         else
         {  // Normal file
            CreateInfo createInfo = selectedRadioBtn.Tag as CreateInfo;
            // Parent is null when the constructor removed the function name box; the empty name
            // then satisfies GetFileText's check for entries that rename nothing.
            string replacementName = this.functionNameGroupBox.Parent == null ? "" : this.functionNameTextBox.Text;
            fileText = GetFileText(createInfo, replacementName);
         }

         FileInfo fi = new FileInfo(_fileName.Read());
         // Deleting first makes the append below write into an empty file, so the template
         // replaces any earlier contents.
         fi.Delete();
         StreamWriter fileWriter = fi.AppendText();
         fileWriter.Write(fileText);
         fileWriter.Close();

         // Conversion runs on the file already written to disk, so it must follow the Close above.
         if (this.useBlockCommentsBtn.Checked)
         {
            ConvertLineCommentsToBlockComments();
         }
      }
      catch (Exception exc)
      {
         // Any failure while building or writing the file ends the dialog as Cancel.
         System.Windows.Forms.MessageBox.Show("Error accessing resources! " + exc.ToString());
         this.DialogResult = DialogResult.Cancel;
      }
   }

   public void ConvertLineCommentsToBlockComments()
   {
      // Builds the utility's path from the executable's directory plus MUNGE_UTILITY_NAME.
      FileName fileName = new FileName(Application.ExecutablePath);
      fileName.StripToDir();
      fileName.MakeNewFilename(fileName, MUNGE_UTILITY_NAME);

      if (!fileName.IsExist)
      {
         Gasket.Warning("Unable to find the 'Translate File' utility, " + MUNGE_UTILITY_NAME);
         return;
      }

      ProcessStartInfo startInfo = new ProcessStartInfo();
      startInfo.RedirectStandardOutput = true;
      startInfo.UseShellExecute = false;
      startInfo.CreateNoWindow = true;
      startInfo.FileName = fileName.Read();
      startInfo.WindowStyle = ProcessWindowStyle.Hidden;
      // The target path is quoted so paths with spaces arrive as one argument.
      startInfo.Arguments = "\"" + _fileName.Read() + "\" -ToBlockComment";

      try
      {
         using (Process proc = Process.Start(startInfo))
         {
            // Standard output is read to the end before waiting, so the child cannot block on a
            // full output pipe while this process waits for it.
            string output = proc.StandardOutput.ReadToEnd();
            int timeoutMSec = 2;
            proc.WaitForExit(timeoutMSec);

            // A non-zero exit code only prints the utility's output to the output window; the file
            // stays as the utility left it and the dialog still ends as OK.
            if (proc.ExitCode != 0)
            {
               OutputWindow.OutputLines("Unexpected error(s) encountered translating line-style comments to block style comments" +
                  "  in file '" + _fileName.Name + "' " + NL + output);
            }
         }
      }
      catch (Exception e)
      {
         // Failure to start or run the utility is turned into a warning and does not change the
         // dialog result.
         Gasket.Warning("Error encountered translating file to Block-Style comments, " + NL + "   " + e.ToString());
      }
   }

   /// <summary>
   /// Checks every table entry: its template must load and rename through GetFileText, and all
   /// entries of one file type must agree on whether they rename a function.
   /// </summary>
   public static void RunInternalDiagnostics()
   {
      foreach (CreateInfo thisCreateInfo in CreateSampleFile._createInfoList)
      {  // Get every single file and make sure it exists
         string fileName = thisCreateInfo.FileNameStr;

         try
         {
            // Supplies a non-empty name only for renaming entries, matching the precondition
            // GetFileText enforces.
            string replacement = thisCreateInfo.IsReplaceName ? "MyTextFunc" : "";
            CreateSampleFile.GetFileText(thisCreateInfo, replacement);
         }
         catch
         {
            Gasket.FatalBug("File name fails exception, CreateSampleFile.RunInternalDiagnostics()" + fileName);
         }

         // Compares each entry with every other; the constructor hides the function name box per
         // target and type, so mixed entries would break GetFileText's check.
         foreach (CreateInfo createInfo in CreateSampleFile._createInfoList)
         {
            if (createInfo.FileType == thisCreateInfo.FileType)
            {
               if (createInfo.IsReplaceName != thisCreateInfo.IsReplaceName)
               {
                  string fileName2 = createInfo.FileNameStr;
                  Gasket.FatalBug("Inconsistent 'IsReplaceName' CreateSampleFile.RunInternalDiagnostics() " + fileName2);
               }
            }
         }
      }
   }

   public static bool IsSampleFileAvailable(GasketTargetType targetType, UniversalFileType  fileType)
   {
      bool isSampleFileAvailable = false;

      // Linear scan that stops at the first entry matching both target and file type.
      foreach (CreateInfo createInfo in _createInfoList)
      {
         if (createInfo.TargetType == targetType && createInfo.FileType == fileType)
         {
            return true;
         }
      }

      return isSampleFileAvailable;
   }

   /// <summary>
   /// Return "" if error
   /// </summary>
   private static string GetFileText(CreateInfo createInfo, string replacementNameStr)
   {
      string fileText = "";
      string fileName = createInfo.FileNameStr;
      Stream myStream = null;
      
      try
      {
         // Precondition: a name is supplied exactly when the entry has text to replace; any
         // mismatch is reported as a fatal bug.
         if (createInfo.IsReplaceName != AshUtil.IsValidStr(replacementNameStr))
         {
            Gasket.FatalBug("createInfo.IsReplaceName != AshUtil.IsValidStr(replacementNameStr), CreateSampleFile.GetFileText()" + fileName);
         }
         
         Assembly assembly = Assembly.GetExecutingAssembly();
         // Resource name is the fixed prefix plus the entry's file name, for example
         // "DevTool.Samples.SamplePwm.mcs".
         myStream = assembly.GetManifestResourceStream("DevTool.Samples." + fileName);
         // If the resource is missing the stream is null and the StreamReader constructor throws,
         // landing in the catch below.
         using (StreamReader reader = new StreamReader(myStream))
         {
            // transfer stream ownership
            myStream = null;

            string tmpFileText = reader.ReadToEnd();
            if (createInfo.IsReplaceName)
            {
               // A template lacking its own sample name is reported, since renaming would silently
               // change nothing.
               if (!tmpFileText.Contains(createInfo.NameToReplaceStr))
               {
                  Gasket.FatalBug("File does not contain the replacement text, CreateSampleFile.GetFileText() " + fileName);
               }

               // Replaces every occurrence, so with name "MyPulse" each "MeasurePulse" in the
               // template, including references in comments, becomes "MyPulse".
               fileText = tmpFileText.Replace(createInfo.NameToReplaceStr, replacementNameStr);
            }
            else
            {
               fileText = tmpFileText;
            }
         }

         // An empty result is reported whether it came from an empty resource or from the
         // replacement.
         if (!AshUtil.IsValidStr(fileText))
         {
            Gasket.FatalBug("Replacement string empty, CreateSampleFile.GetFileText() " + fileName);
         }
      }
      catch (Exception  e)
      {
         Gasket.FatalBug("ExceptionGetFileText, CreateSampleFile.GetFileText() " + fileName + " " + e.ToString());
      }
      finally
      {
        // Reached with a non-null stream only when the reader was never built around it.
        if (myStream != null)
        {
            myStream.Dispose();
        }
      }
      
      return fileText;
   }
   
   /// <summary>
   /// Takes the BELREZA flag first while CreateInfo takes it third; the call below reorders the
   /// arguments.
   /// </summary>
   private static void Add(BelreZaAsm belreZaAsm, 
      UniversalFileType fileType, GasketTargetType targetType, 
      string descriptionStr, string explanation, string fileNameStr, string nameToReplace)
   {
      _createInfoList.Add(new CreateInfo(fileType, targetType,
         belreZaAsm, descriptionStr, explanation, fileNameStr, nameToReplace));
   }

   #region Implementation
   
   private void OptionTemplateBtn_Click(object sender, EventArgs e)
   {
      RadioButton radbutton = sender as RadioButton;
      if (radbutton != null)
      {
         bool isBlank = radbutton.Tag == null;

         // The function name box is enabled only for template choices; Blank uses no name.
         this.functionNameGroupBox.Enabled = !isBlank;

         CreateInfo createInfo = radbutton.Tag as CreateInfo;
         if (createInfo != null)
         {
            this.explanationTextBox.Text = createInfo.Explanation;
         }
         else
         {
            this.explanationTextBox.Text = "Create an empty file";
         }
      }
   }

   private void FunctionNameTextBox_TextChanged(object sender, EventArgs e)
   {
       string originalStr = this.functionNameTextBox.Text;

       string cleanedStr = originalStr;
       // Removes every character that is not a letter, digit or underscore, so "my-func 1" becomes
       // "myfunc1".
       foreach (char illegalChar in originalStr)
       {
           if (!char.IsLetterOrDigit(illegalChar) && illegalChar != '_')
           {
               cleanedStr = cleanedStr.Replace(illegalChar.ToString(), "");
           }
       }

       // Writing back only on change matters because the assignment raises this handler again; the
       // second pass finds nothing to strip and stops.
       if (originalStr != cleanedStr)
       {
          this.functionNameTextBox.Text = cleanedStr;
       }

       // OK stays disabled while the cleaned name is not a valid string, so an emptied box blocks
       // creating the file.
       this.okBtn.Enabled = AshUtil.IsValidStr(this.functionNameTextBox.Text);
   }

   #endregion

   private enum BelreZaAsm
   {
      Yes,
      No_,
   }

   /// <summary>
   /// Immutable description of one sample template: which target and file type it serves, its
   /// button text, explanation, resource file name and the function name inside it that gets
   /// replaced.
   /// </summary>
   private class CreateInfo
   {  
      private readonly UniversalFileType _universalType;
      private readonly GasketTargetType _targetType;
      private readonly BelreZaAsm _belreZaAsm;
      private readonly string _description;
      private readonly string _explanation;
      private readonly string _fileNameStr;
      private readonly string _nameToReplace;

      public UniversalFileType FileType
      {
         get { return _universalType; }
      }

      public GasketTargetType TargetType
      {
         get { return _targetType; }
      }

      public bool IsBelreZaAsm
      {
          get { return _belreZaAsm == BelreZaAsm.Yes; }
      }

      public string Description
      {
         get { return _description; }
      }

      public string Explanation
      {
         get { return _explanation; }
      }

      public string FileNameStr
      {
         get { return _fileNameStr; }
      }

      public string NameToReplaceStr
      {
         get { return _nameToReplace; }
      }

      public bool IsReplaceName
      {
         // An empty name to replace means the template is copied as is and no function name is
         // asked for.
         get { return AshUtil.IsValidStr(_nameToReplace); }
      }

      public CreateInfo(UniversalFileType universalType, GasketTargetType targetType, 
         BelreZaAsm belreZaAsm, string description, string explanation, string fileNameStr, string nameToReplace)
      {
         _universalType = universalType;
         _targetType = targetType;
         _belreZaAsm = belreZaAsm;
         _description = description;
         _explanation = explanation;
         _fileNameStr = fileNameStr;
         _nameToReplace = nameToReplace;
      }
   }
}
#endregion
}
