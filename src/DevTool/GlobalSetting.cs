/*
 * Holds one tool setting in a base class that covers every kind: bounded whole numbers, indexed
 * pick lists, string lists, fonts kept on MainForm, and the timer-module cluster layout. Each
 * constructor adds the object to the caller's list, and derived classes fill in the limits,
 * options and defaults for their kind. Save asks GetTagAndValList for tag/value pairs that differ
 * from the defaults and writes them as XML elements, but only during the matching save phase and
 * to the file matching the setting's storage. Restore takes the pairs read back for one tag and
 * routes them by type. The value setters mark the project dirty when a project setting changes.
 */
using System.Drawing;
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Xml;

namespace DevTool
{
	public class GlobalSetting
	{
		/// <summary>
		/// Adds itself to the list before any field is set, so the list holds every setting built
		/// with it. The storage argument decides which XML file Save writes the setting to.
		/// </summary>
		protected GlobalSetting( List<GlobalSetting> list, SettingType type, string tag, string name, SettingStorage storage )
		{
			list.Add( this );
			_settingType = type;
			_xmlTag = tag;
			_settingName = name;
			_storage = storage;
			return;
		}

		public string XmlTag
		{
			get
			{
				return _xmlTag;
			}
		}
		public string SettingName
		{
			get
			{
				return _settingName;
			}
		}
		public SettingType Type
		{
			get
			{
				return _settingType;
			}
		}
		public SettingSubType SubType
		{
			get
			{
				return _settingSubType;
			}
		}

		public bool IsEnvironmentSetting
		{
			get
			{
				return (_storage == SettingStorage.Environment);
			}
		}
		public bool IsProjectSetting
		{
			get
			{
				return (_storage == SettingStorage.Project);
			}
		}
		public bool IsRegistrySetting
		{
			get
			{
				return (_storage == SettingStorage.Registry);
			}
		}

		/// <summary>
		/// Starts at 1, and Save writes only when its phase argument equals this. SetToSavePhase0
		/// moves the setting into the pass that asks for phase 0.
		/// </summary>
		private int SavePhase
		{
			get
			{
				return _savePhase;
			}
		}
		public void SetToSavePhase0()
		{
			_savePhase = 0;
		}

		/// <summary>
		/// Register-definition file for GtmConfigDlg settings. RestoreDefault and Restore reopen
		/// it, and GetTagAndValList saves it only when its name differs from the built-in default
		/// name.
		/// </summary>
		public FileName _gtmRegDefFileName = new FileName( );

		/// <summary>
		/// Only project-stored settings dirty the project; environment and registry settings change
		/// without it.
		/// </summary>
		public void MaybeSetProjectDirty()
		{
			if (IsProjectSetting)
			{
				MainForm.SetProjectDirty( DirtyState.Strong, ForceEditMode.Yes );
			}
		}
		public int MinIntVal
		{
			get
			{
				return _minIntVal;
			}
		}
		public int MaxIntVal
		{
			get
			{
				return _maxIntVal;
			}
		}
		public int DefaultIntVal
		{
			get
			{
				return _defaultIntVal;
			}
		}
		/// <summary>
		/// The getter clamps as well, so a raw _intVal outside the limits (written directly by
		/// RestoreDefault or left at 0) still reads inside _minIntVal.._maxIntVal. The setter
		/// compares the clamped value: with range 6144..32768 and 32768 stored, setting 40000
		/// stores 32768 again and does not dirty the project.
		/// </summary>
		public int IntVal
		{
			get
			{
				return BoundInt( _intVal );
			}
			set
			{
				if (_intVal != BoundInt( value ))
				{
					MaybeSetProjectDirty( );
				}
				_intVal = BoundInt( value );
			}
		}
		public string BaseNameExt
		{
			get
			{
				return _baseNameExt;
			}
		}
		public int MinOption
		{
			get
			{
				return 0;
			}
		}
		/// <summary>
		/// Highest valid index into _options. It is 0 when there are no options, so index 0 still
		/// passes the OptionIndex range check.
		/// </summary>
		public int MaxOption
		{
			get
			{
				if (_options != null)
				{
					return (_options.Length - 1);
				}
				return 0;
			}
		}
		public string[] Options
		{
			get
			{
				return _options;
			}
		}
		public int DefaultOptionIndex
		{
			get
			{
				return _defaultOptionIndex;
			}
		}
		public int OptionIndex
		{
			get
			{
				return _optionIndex;
			}
			// Values outside MinOption..MaxOption are reported and ignored, and the old index is
			// kept. For example, with three options, 3 is rejected. The project is dirtied only
			// when the index actually changes.
			set
			{
				if (AshUtil.MinMaxInt( MinOption, value, MaxOption ) != value)
				{
					Gasket.Bug( "Out of range, OptionIndex:;set();" );
					return;
				}
				if (_optionIndex != value)
				{
					MaybeSetProjectDirty( );
					_optionIndex = value;
				}
			}
		}
		/// <summary>
		/// Changes only the default. The current OptionIndex is untouched until RestoreDefault
		/// copies the new default in.
		/// </summary>
		public void OverrideDefaultOptionIndex( int val )
		{
			if ((val < MinOption) || (val > MaxOption))
			{
				Gasket.Bug( "Default option index override out of range" );
				return;
			}
			_defaultOptionIndex = val;
		}

		public delegate void MessageOnChange( );
		/// <summary>
		/// Change callback. Only the build-define pick list assigns it, with
		/// ProjectFileReloadWarningDelegate.
		/// </summary>
		public MessageOnChange _onChangeDelegate;
		private int _intVal;
		protected int _minIntVal;
		protected int _maxIntVal;
		protected int _defaultIntVal;

		/// <summary>
		/// Cleared by the text, file-choice and file-name constructors.
		/// </summary>
		public bool _isGlobalCellEnableAble = true;

		public string _dialogFilter;
		protected string _baseNameExt;

		protected string[] _options;
		/// <summary>
		/// -1 means no option chosen yet. Every pick-list constructor replaces it through the
		/// OptionIndex setter.
		/// </summary>
		private int _optionIndex = -1;
		protected int _defaultOptionIndex = -1;
		/// <summary>
		/// True saves a pick list as its index number. False saves the option text, and Restore
		/// then searches the options for it, so the option order may change between runs.
		/// </summary>
		protected bool _saveRestoreDropDownUsingIndex = true;

		/// <summary>
		/// Holds MultiList entries or, for GtmConfigDlg, one hex string per cluster, in the order
		/// cluster0, cluster1 and so on.
		/// </summary>
		public List<string> _strList = new List<string>( );

		private string _xmlTag;
		private string _settingName;
		private SettingType _settingType;
		protected SettingSubType _settingSubType;
		private SettingStorage _storage;
		private int _savePhase = 1;
		/// <summary>
		/// Writes fields directly, so unlike the setters it never marks the project dirty. Text and
		/// FileName settings pass through unchanged. Font defaults go to the shared font properties
		/// on MainForm.
		/// </summary>
		public void RestoreDefault( )
		{

			if (Type == SettingType.Int)
			{
				_intVal = DefaultIntVal;
				return;
			}
			if (Type != SettingType.Text)
			{
				if (ProjectFile.IsDropDownList( Type ))
				{
					_optionIndex = DefaultOptionIndex;
					return;
				}
				if (Type != SettingType.FileName)
				{
					if (Type == SettingType.MultiList)
					{
						_strList.Clear( );
						return;
					}
					if (Type == SettingType.FontDlg)
					{
						if (SubType == SettingSubType.FontText)
						{
							MainForm.GlobalFont = MainForm._globalFontDefault;
							return;
						}
						if (SubType == SettingSubType.FontStateMachine)
						{
							MainForm.StateMachineFont = MainForm._globalFontDefault;
							return;
						}
						Gasket.Bug( "Missing SettingType.CustomDlg Support" );
						return;
					}
					else if (Type == SettingType.GtmConfigDlg)
					{
						_strList.Clear( );
						// The default layout is seven clusters: the first is "0x108" and the rest
						// "0x000". _intVal returns to DefaultIntVal, which GlobalSettingCustomDlg
						// sets to 12288.
						for (int i = 0; i < 7; i++) // GTM_CLUSTERS.
						{
							string val = (i == 0) ? "0x108" : "0x000";
							_strList.Add( val );
						}

						_gtmRegDefFileName.Open( "zzz_renesasIp305MemMap.GtmRegDef" );
						_intVal = DefaultIntVal;
						return;
					}
					else
					{
						Gasket.Bug( "Missing type support, GlobalSetting::RestoreDefault()" );
					}
				}
			}
			return;
		}

		public void Save( XmlTextWriter writer, XmlType xmlType, int phase )
		{
			// GtmConfigDlg settings are left out of project files when ProjectFile.IsAnyGtmTarget
			// is false.
			if ((xmlType == XmlType.Proj) && (Type == SettingType.GtmConfigDlg) && !ProjectFile.IsAnyGtmTarget( ))
			{
				//no-op
			}
			else if (phase == SavePhase)
			{
				// Save only project settings to a project file
				// Save only registry settings to the registry file
				if (((xmlType == XmlType.Proj) && IsProjectSetting) || ((xmlType == XmlType.Reg) && IsEnvironmentSetting))
				{
					// The pairs hold only non-default values, so an empty list writes nothing and
					// the setting keeps its default when read back.
					List<TagAndVal> list = GetTagAndValList( false, out TagAndVal.Symmetry symmetry );
					if (list.Count > 0)
					{
						// Identical tags give one element per pair, so MultiList entries "a" and
						// "b" become two tag elements with val="a" and val="b". Unique tags give
						// one element carrying every pair as an attribute, such as font name,
						// style and size. A single pair counts as unique.
						if (symmetry == TagAndVal.Symmetry.AllSame)
						{
							foreach (TagAndVal tagAndVal2 in list)
							{
								writer.WriteStartElement( XmlTag );
								writer.WriteAttributeString( tagAndVal2._tag, tagAndVal2._val );
								writer.WriteEndElement( );
							}
						}
						else if (symmetry == TagAndVal.Symmetry.AllUnique)
						{
							writer.WriteStartElement( XmlTag );
							foreach (TagAndVal tagAndVal3 in list)
							{
								writer.WriteAttributeString( tagAndVal3._tag, tagAndVal3._val );
							}
							writer.WriteEndElement( );
						}
						else
						{
							Gasket.Bug( "A Tag/Value list is a mix of unique and duplicate tags" );
						}
					}
				}
			}
			return;
		}

		/// <summary>
		/// Counts each tag's matches across the whole list without regard to case. A count of 1
		/// gives AllUnique, a count equal to the list size gives AllSame, and anything else gives
		/// Mixed and stops. For tags a, a, b, the first tag counts 2 of 3 and the result is Mixed.
		/// An empty list stays UnknownOrEmpty and passes.
		/// </summary>
		public PASSFAIL CheckTagAndValList( List<TagAndVal> list, out TagAndVal.Symmetry symmetry )
		{
			symmetry = TagAndVal.Symmetry.UnknownOrEmpty;
			foreach (TagAndVal tagAndVal in list)
			{
				int num = 0;
				foreach (TagAndVal tagAndVal2 in list)
				{
					if (AshUtil.StrEqualsCaseIgnore( tagAndVal._tag, tagAndVal2._tag ))
					{
						num++;
					}
				}
				symmetry = ((num == 1) ? TagAndVal.Symmetry.AllUnique : ((num == list.Count) ? TagAndVal.Symmetry.AllSame : TagAndVal.Symmetry.Mixed));
				if (symmetry == TagAndVal.Symmetry.Mixed)
				{
					break;
				}
			}
			if (symmetry == TagAndVal.Symmetry.Mixed)
			{
				return PASSFAIL.FAIL;
			}
			return PASSFAIL.PASS;
		}


		/// <summary>
		/// Builds the pairs Save writes. When wantDefault is true, int, pick-list and state-machine
		/// font values are included even if they equal the default. Symmetry comes from the final
		/// check over the whole list.
		/// </summary>
		public List<TagAndVal> GetTagAndValList( bool wantDefault, out TagAndVal.Symmetry symmetry )
		{
			symmetry = TagAndVal.Symmetry.UnknownOrEmpty;

			List<TagAndVal> list = new List<TagAndVal>( );
			if (Type == SettingType.Int)
			{
				if ((IntVal != _defaultIntVal) || wantDefault)
				{
					list.Add( new TagAndVal( "val", IntVal.ToString( ) ) );
				}
			}
			else if (Type != SettingType.Text)
			{
				if (ProjectFile.IsDropDownList( Type ))
				{
					// Example: options {"A","B","C"} at index 2 save val="2" in index mode and
					// val="C" in text mode.
					if ((OptionIndex != _defaultOptionIndex) || wantDefault)
					{
						// This way is OK, as long as we have a static list of options
						// available in the future (we do).
						if (_saveRestoreDropDownUsingIndex)
						{
							list.Add( new TagAndVal( "val", OptionIndex.ToString( ) ) );
						}
						else
						{
							list.Add( new TagAndVal( "val", _options[OptionIndex] ) );
						}
					}
				}
				else if (Type != SettingType.FileName)
				{
					if (Type == SettingType.MultiList)
					{
						// MultiList entries are always written, all under tag "val", whatever
						// wantDefault is. An empty list gives no pairs.
						foreach (string str in _strList)
						{
							list.Add( new TagAndVal( "val", str ) );
						}
						var testResult = CheckTagAndValList( list, out symmetry );
						if (testResult != PASSFAIL.PASS)
						{
							Gasket.Bug( "Bad Tag and Val List, 'Type == SettingType.MultiList'" );
						}
					}
					else if (Type == SettingType.FontDlg)
					{
						if (SubType == SettingSubType.FontText)
						{
							if (((MainForm.GlobalFont.Name != MainForm._globalFontDefault.Name) || (MainForm.GlobalFont.Style != MainForm._globalFontDefault.Style)) || (MainForm.GlobalFont.Size != MainForm._globalFontDefault.Size))
							{
								list.Add( new TagAndVal( "name", MainForm.GlobalFont.Name ) );
								list.Add( new TagAndVal( "style", MainForm.GlobalFont.Style.ToString( ) ) );
								list.Add( new TagAndVal( "size", MainForm.GlobalFont.Size.ToString( ) ) );
							}
						}
						else if (SubType == SettingSubType.FontStateMachine)
						{
							if (((((MainForm.StateMachineFont.Name != MainForm._globalFontDefault.Name) || (MainForm.StateMachineFont.Style != MainForm._globalFontDefault.Style)) || (MainForm.StateMachineFont.Size != MainForm._globalFontDefault.Size)) || wantDefault))
							{
								list.Add( new TagAndVal( "name", MainForm.StateMachineFont.Name ) );
								list.Add( new TagAndVal( "style", MainForm.StateMachineFont.Style.ToString( ) ) );
								list.Add( new TagAndVal( "size", MainForm.StateMachineFont.Size.ToString( ) ) );
							}
						}
						else
						{
							Gasket.Bug( "Missing font support" );
						}
					}
					else if (Type == SettingType.GtmConfigDlg)
					{

						#region save global setting for g.reg_def_file
						// Cluster tags are numbered from 0 in list order.
						int i = 0;
						foreach (string val in _strList)
						{
							string valStr = "cluster" + i.ToString( );
							list.Add( new TagAndVal( valStr, val ) );
							i++;
						}
						// ram_size is saved only when it is not 12288, the value Restore falls
						// back to.
						if (12288 != IntVal)
						{
							list.Add( new TagAndVal( "ram_size", IntVal.ToString( ) ) );
						}

						{
							// Saved relative to the build script. The path is left out whenever
							// the file name matches the built-in default, whatever its folder.
							FileName tempFileName = new FileName( _gtmRegDefFileName.Read( ) );
							if (!AshUtil.StrEqualsCaseIgnore( tempFileName.Name, "zzz_renesasIp305MemMap.GtmRegDef" ))
							{
								string str3 = ProjectFile.MakeBuildScriptRelativeFileName( tempFileName );
								list.Add( new TagAndVal( "reg_def_file", str3 ) );
							}
						}
						#endregion save global setting for g.reg_def_file
					}
					else
					{
						Gasket.Bug( "Missing type support, GlobalSetting::Save()" );
					}
				}
			}

			{
				var testResult = CheckTagAndValList( list, out symmetry );
				if (testResult != PASSFAIL.PASS)
				{
					Gasket.Bug( "Bad Tag and Val List, 'Type == SettingType.MultiList'" );
				}
			}
			return list;
		}

		/// <summary>
		/// Case-insensitive lookup. When a tag repeats, the last match wins, and null is returned
		/// when the tag is absent.
		/// </summary>
		private string GetAttribute( List<TagAndVal> list, string name )
		{
			string result = null;
			foreach (TagAndVal tagAndVal in list)
			{
				if (AshUtil.StrEqualsCaseIgnore( name, tagAndVal._tag ))
				{
					result = tagAndVal._val;
				}
			}
			return result;
		}

		/// <summary>
		/// Falls back to defaultValueStr whenever AshUtil.IsValidStr rejects the value found.
		/// </summary>
		private string GetAttributeStrWithDefault( List<TagAndVal> list, string name, string defaultValueStr)
		{
			string result = GetAttribute(list, name);
			if (!AshUtil.IsValidStr(result))
			{
				result = defaultValueStr;
			}
			return result;
		}

		/// <summary>
		/// Also falls back when the text is not a plain decimal integer. For example, "0x10" gives
		/// the default, because int.TryParse with default styles does not accept a hex prefix.
		/// </summary>
		private int GetAttributeIntWithDefault(List<TagAndVal> list, string name, int defaultValueInt)
		{
			int result = defaultValueInt;
			string val = GetAttribute(list, name);
			if (AshUtil.IsValidStr(val) && int.TryParse(val, out int valInt))
			{
				result = valInt;
			}
			return result;
		}

		/// <summary>
		/// Applies the pairs read from one XML element. Returns FAIL when the tag does not match,
		/// for Text and unsupported types, and after a caught exception. Returns PASS otherwise,
		/// including when "val" is missing and the value stays as it was.
		/// </summary>
		public PASSFAIL Restore( string tagName, List<TagAndVal> list )
		{
			try
			{
				if (AshUtil.StrEqualsCaseIgnore( tagName, XmlTag ))
				{
					string attribute = GetAttribute( list, "val" );
					if (Type == SettingType.Int)
					{
						if (attribute != null)
						{
							try
							{
								// Goes through the setter, so the value is clamped and may dirty
								// the project. Text that Convert.ToInt32 rejects resets the value
								// to the default.
								IntVal = Convert.ToInt32( attribute );
							}
							catch
							{
								IntVal = DefaultIntVal;
							}
						}
						return PASSFAIL.PASS;
					}
					if (Type == SettingType.Text)
					{
						Gasket.Bug( "No global setting using Text, but restore(); ???" );
					}
					else
					{
						if (ProjectFile.IsDropDownList( Type ))
						{
							if (attribute != null)
							{
								if (_saveRestoreDropDownUsingIndex)
								{
									try
									{
										// An out-of-range index does not throw; the setter reports
										// it and keeps the current index.
										OptionIndex = Convert.ToInt32( attribute );
									}
									catch
									{
										OptionIndex = DefaultOptionIndex;
									}
								}
								else
								{
									bool flag = false;
									int num = 0;
									// Text mode looks for the saved option text without regard to
									// case.
									foreach (string text in _options)
									{
										if (AshUtil.StrEqualsCaseIgnore( text, attribute ))
										{
											flag = true;
											OptionIndex = num;
											break;
										}
										num++;
									}
									// For etec_dir, an unmatched name falls back to the first
									// option, and a saved "Development" counts as found so no
									// warning is given. For ausy_dir, an unmatched name keeps the
									// current index silently.
									if (AshUtil.StrEqualsCaseIgnore( "etec_dir", XmlTag ) && !flag)
									{
										OptionIndex = 0;
										if (AshUtil.StrEqualsCaseIgnore( attribute, "Development" ))
										{
											flag = true;
										}
									}
									if (AshUtil.StrEqualsCaseIgnore( "ausy_dir", XmlTag ) && !flag)
									{
										flag = true;
									}
									if (!flag)
									{
										Gasket.Warning( string.Concat( new string[]
										{
											"Unable to restore the following setting:",
											Environment.NewLine,
											SettingName,
											",  ",
											attribute
										} ) );
									}
								}
							}
							return PASSFAIL.PASS;
						}
						else if (Type != SettingType.FileName)
						{
							if (Type == SettingType.MultiList)
							{
								// Each call appends one entry, because Save writes one element per
								// entry. Restore never clears _strList, so entries add to whatever
								// it already holds. For MultiIntList, values that Convert.ToInt32
								// rejects are dropped.
								bool flag2 = true;
								if (SubType == SettingSubType.MultiIntList)
								{
									try
									{
										Convert.ToInt32( attribute );
									}
									catch
									{
										flag2 = false;
									}
								}
								if (flag2)
								{
									_strList.Add( attribute );
								}
								return PASSFAIL.PASS;
							}
							else if (Type == SettingType.FontDlg)
							{
								bool flag3 = SubType == SettingSubType.FontText;
								bool flag4 = SubType == SettingSubType.FontStateMachine;
								if (flag3 || flag4)
								{
									// Nothing happens without a saved name. Style must match one
									// FontStyle name exactly, else Regular is used, and an
									// unparsable size gives 10 points. The font is applied only
									// when the created font reports the saved name, so a
									// substituted font leaves the current one. Constructor
									// exceptions are swallowed.
									string attribute2 = GetAttribute( list, "name" );
									string attribute3 = GetAttribute( list, "style" );
									string attribute4 = GetAttribute( list, "size" );
									if (attribute2 != null)
									{
										FontStyle style = FontStyle.Regular;
										float num2 = 10f;
										foreach (object obj in Enum.GetValues( typeof( FontStyle ) ))
										{
											FontStyle fontStyle = (FontStyle) obj;
											if (fontStyle.ToString( ) == attribute3)
											{
												style = fontStyle;
												break;
											}
										}
										float num3;
										if (float.TryParse( attribute4, out num3 ))
										{
											num2 = num3;
										}
										try
										{
											Font font = new Font( attribute2, num2, style, GraphicsUnit.Point, 0 );
											if (((font != null) && (font.Name == attribute2)) && flag3)
											{
												MainForm.GlobalFont = font;
											}
											else if (((font != null) && (font.Name == attribute2)) && flag4)
											{
												MainForm.StateMachineFont = font;
											}
										}
										catch
										{
										}
									}
								}
								return PASSFAIL.PASS;
							}
							else if (Type == SettingType.GtmConfigDlg)
							{
								#region restore global setting for g.reg_def_file

								// A missing reg_def_file means the built-in default name. The name
								// is resolved against the build script folder, and a missing file
								// is reported as an error, but the restore goes on with that path.
								// Gasket.GetGtmRegDefFileInfo then supplies the cluster count.
								string regDefFileNameStr = GetAttributeStrWithDefault(list, "reg_def_file", "zzz_renesasIp305MemMap.GtmRegDef" );
								_gtmRegDefFileName.Open( regDefFileNameStr );

								FileName regDefFileName = ProjectFile.MakeFullyQualifiedBuildScriptFileName( regDefFileNameStr );
								if (!regDefFileName.IsExist)
								{
									Gasket.Error( "The following GTM Register Definition file referenced in the project does not exist. " + Environment.NewLine + Environment.NewLine + "   "
									+ regDefFileName.Read( ) );
								}
								_gtmRegDefFileName.Open( regDefFileName.Read( ) );
								Gasket.GetGtmRegDefFileInfo( _gtmRegDefFileName, out int numGtmClusters );

								_strList.Clear( );
								// Reads cluster0 to cluster9. A missing cluster0 becomes "0x108".
								// A later missing cluster becomes "0x000" while its index is below
								// numGtmClusters and ends the loop otherwise. With numGtmClusters
								// 4 and only cluster0 saved, the list is
								// "0x108","0x000","0x000","0x000", and the loop stops at index 4.
								for (int clusterInd = 0; clusterInd < 10; clusterInd++)
								{
									string str2 = "cluster" + clusterInd.ToString( );
									string val = GetAttribute( list, str2 );
									if (!AshUtil.IsValidStr( val ))
									{
										if (clusterInd == 0)
										{
											val = "0x108";
										}
										else
										{
											// If the user has specified a configuration file with fewer clusters
											// and the project configuration was not updated then do NOT force
											// on clusters which do not exist in the configuration file.
											if (clusterInd >= numGtmClusters)
											{
												break;
											}
											val = "0x000";
										}
									}
									_strList.Add( val );
								}

								// An absent or non-decimal ram_size gives 12288, which the setter
								// then clamps to the range.
								IntVal = GetAttributeIntWithDefault(list, "ram_size", 12288);
								#endregion restore global setting for g.reg_def_file
								return PASSFAIL.PASS;
							}
							else
							{
								Gasket.Bug( "Missing type support, GlobalSetting::Restore()" );
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any exception is reported, and the method falls through to FAIL.
				Gasket.Bug( e, 0xA912DA9EU );
			}
			return PASSFAIL.FAIL;
		}

		/// <summary>
		/// Limits val to _minIntVal.._maxIntVal through AshUtil.MinMaxInt. Both IntVal accessors
		/// rely on it.
		/// </summary>
		public int BoundInt( int val )
		{
			return AshUtil.MinMaxInt( _minIntVal, val, _maxIntVal );
		}

		/// <summary>
		/// Installed as the build-define pick list's change callback.
		/// </summary>
		public void ProjectFileReloadWarningDelegate( )
		{
			Gasket.Info( "The project file must be closed and re-opened " + Environment.NewLine + "for this setting to take affect" );
		}

		public override string ToString( )
		{
			return SettingName;
		}
	}
}
