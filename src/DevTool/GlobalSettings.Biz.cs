/*
 * Concrete setting kinds: each constructor passes its type to the base class and sets the limits,
 * options and defaults that kind needs. Pick-list-style kinds assign the default index through the
 * OptionIndex setter. Because the index moves from -1, this runs MaybeSetProjectDirty, and an
 * index outside the options is reported and leaves -1. Tool-folder and build-define lists save the
 * option text rather than the index.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Management;

namespace DevTool
{
	public class GlobalSettingInt : GlobalSetting
	{
		public GlobalSettingInt( List<GlobalSetting> list, SettingSubType subType, string xmlTag, string settingName, SettingStorage storage, int defaultVal, int minVal, int maxVal ) :
			base( list, SettingType.Int, xmlTag, settingName, storage )
		{
			_settingSubType = subType;
			_minIntVal = minVal;
			_maxIntVal = maxVal;
			// _defaultIntVal takes defaultVal unclamped, while the setter clamps IntVal. With
			// default 100 and range 0..50, IntVal becomes 50, never equals the default, and is
			// always saved. Since _intVal starts at 0, a nonzero default also dirties a project
			// setting.
			IntVal = (_defaultIntVal = defaultVal);
		}
	}

	public class GlobalSettingText : GlobalSetting
	{
		public GlobalSettingText( List<GlobalSetting> list, string xmlTag, string settingName, SettingStorage storage ) :
			base( list, SettingType.Text, xmlTag, settingName, storage )
		{
			_isGlobalCellEnableAble = false;
		}
	}

	public class GlobalSettingPickList : GlobalSetting
	{
		public GlobalSettingPickList( List<GlobalSetting> list, string xmlTag, string settingName, SettingStorage storage, int defaultVal, string[] options ) :
			base( list, SettingType.PickList, xmlTag, settingName, storage )
		{
			_options = options;
			OptionIndex = _defaultOptionIndex = defaultVal;
		}
	}

	public class GlobalBuildToolDirPickList : GlobalSetting
	{
		public GlobalBuildToolDirPickList( List<GlobalSetting> list, string xmlTag, string settingName, SettingStorage storage, bool isEtecTools ) :
			base( list, SettingType.PickList, xmlTag, settingName, storage )
		{
			// Options are the version names found, in the order returned. When none are found, a
			// single "not installed" entry keeps index 0 valid.
			List<string> etecVersionList = ETecDirectory.GetVersionNameList( isEtecTools );
			if (etecVersionList.Count > 0)
			{
				_options = new string[etecVersionList.Count];
				for (int i = 0; i < etecVersionList.Count; i++)
				{
					_options[i] = etecVersionList[i];
				}
			}
			else
			{
				string toolChainStr = isEtecTools ? "ETEC" : "Legacy Assembler ('AUSY')";
				_options = new string[] { toolChainStr + " is not installed!" };
			}
			// Saved by option text, so a changed version list still restores by name. The default
			// is the first version found.
			_saveRestoreDropDownUsingIndex = false;
			OptionIndex = (_defaultOptionIndex = 0);
		}
	}

	public class GlobalBuildScriptDefinePickList : GlobalSetting
	{
		public GlobalBuildScriptDefinePickList( List<GlobalSetting> list, string xmlTag, string settingName, SettingStorage storage, GasketTargetType type ) :
			base( list, SettingType.PickList, xmlTag, settingName, storage )
		{
			// Any change warns that the project must be reopened.
			_onChangeDelegate = new MessageOnChange( ProjectFileReloadWarningDelegate );

			int num = 0;
			if (type == GasketTargetType.GTT_SIM_ETPU)
			{
				_options = new string[]
				{
					"<None>",

					"MPC5743R_0",
					"MPC5745R_0",
					"MPC5746R_0",
					"MPC5775E__0",
					"MPC5775E__0_C",
					"MPC5777C__0",
					"MPC5777C__0_C",
					"S32K394_0",
					"S32K396_0",

					"JPC563M60_1",
					"MPC5632M_0",
					"MPC5633M_0",
					"MPC5634M_0",
					"SPC563M54_0",
					"SPC563M64_0",
					"MPC5642A_0",
					"MPC5643A_0",
					"MPC5644A_0",
					"MPC5673F_2",
					"MPC5674_0",
					"MPC5674F_0",
					"MPC5674_2",
					"MPC5674F_2",
					"MPC5676R_0",
					"MPC5534_0",
					"MPC5553_A",
					"MPC5554_B",
					"MPC5534_A",
					"MPC5565_0",
					"MPC5566_0",
					"MPC5567_0",
					"MCF5232_0",
					"MCF5233_0",
					"MCF5234_0",
					"MCF5235_0",
					"MCF5271_0",
					"SIM_ONLY",
					"ETPU1_SIM",
					"ETPU2_SIM"
				};
				// The default is the position of this entry in the list above. The other target
				// types default to index 0, which is "<None>" where that entry exists.
				num = Array.IndexOf<string>( _options, "MPC5554_B" );
			}
			else if (type == GasketTargetType.GTT_MC33816)
			{
				_options = new string[]
				{
					"<None>",

					"SIM_CHANNEL_1_CORE_0",
					"SIM_CHANNEL_1_CORE_1",
					"SIM_CHANNEL_2_CORE_0",
					"SIM_CHANNEL_2_CORE_1",
					"SIM_CHANNEL_1_BOTH_CORES",
					"SIM_CHANNEL_2_BOTH_CORES",
					"SIM_BOTH_CHANNELS_ONE_CORE",
				};
			}
			else if (type == GasketTargetType.GTT_SIM32)
			{
				_options = new string[]
				{
					"DEFAULT_CPU32_BUILD_DEFINE",
				};
			}
			else if (type == GasketTargetType.GTT_GTM)
			{
				_options = new string[]
				{
					"DEFAULT_GTM_BUILD_DEFINE",
				};
			}
			else
			{
				// Any other target leaves _options null, so MaxOption is 0 and the setter still
				// accepts index 0.
				Gasket.FatalBug( "Missing build define type" );
			}
			_saveRestoreDropDownUsingIndex = false;
			OptionIndex = (_defaultOptionIndex = num);
		}

		/// <summary>
		/// An unknown name gives -1 from Array.IndexOf, which fails the range check and leaves the
		/// index unchanged.
		/// </summary>
		public void SetOption( string val )
		{
			int num = Array.IndexOf<string>( _options, val );
			if (num == AshUtil.MinMaxInt( 0, num, _options.Length - 1 ))
			{
				OptionIndex = num;
			}
		}

		/// <summary>
		/// Returns "???" when there are no options or the index is outside them, such as -1.
		/// </summary>
		public override string ToString( )
		{
			string result = "???";
			int optionIndex = OptionIndex;
			if (((_options.Length != 0) && (OptionIndex == AshUtil.MinMaxInt( 0, optionIndex, _options.Length - 1 ))))
			{
				result = _options[OptionIndex];
			}
			return result;
		}
	}

	public class GlobalSettingBool : GlobalSetting
	{
		public GlobalSettingBool( List<GlobalSetting> list, string xmlTag, string settingName, SettingStorage storage, bool b, string[] options ) :
			base( list, SettingType.Bool, xmlTag, settingName, storage )
		{
			_options = options;
			// True maps to index 1 and false to index 0, so options[0] is the false choice and
			// options[1] the true one.
			OptionIndex = (_defaultOptionIndex = b ? 1 : 0);
		}
	}

	public class GlobalSettingFileChoices : GlobalSetting
	{
		public GlobalSettingFileChoices( List<GlobalSetting> list, string xmlTag, string settingName, SettingStorage storage, int defaultOptionIndex, string[] options ) :
			base( list, SettingType.FileChoices, xmlTag, settingName, storage )
		{
			_options = options;
			OptionIndex = (_defaultOptionIndex = defaultOptionIndex);
			_isGlobalCellEnableAble = false;
		}
	}

	// SettingType is SettingType.FileName
	// NOT be confused with the run-time FileName class!
	public class GlobalSettingFileName : GlobalSetting
	{
		public GlobalSettingFileName( List<GlobalSetting> list, SettingSubType subType, string xmlTag, string settingName, SettingStorage storage, string dialogFilter, string baseNameExtension ) :
			base( list, SettingType.FileName, xmlTag, settingName, storage )
		{
			_dialogFilter = dialogFilter;
			_baseNameExt = baseNameExtension;
			_isGlobalCellEnableAble = false;
			_settingSubType = subType;
		}
	}

	public class GlobalSettingMulti : GlobalSetting
	{
		public GlobalSettingMulti( List<GlobalSetting> list, SettingSubType subType, string xmlTag, string settingName, SettingStorage storage ) :
			base( list, SettingType.MultiList, xmlTag, settingName, storage )
		{
			_settingSubType = subType;
		}
	}

	public class GlobalSettingCustomDlg : GlobalSetting
	{
		public GlobalSettingCustomDlg( List<GlobalSetting> list, SettingType settingType, SettingSubType subType, string xmlTag, string settingName, SettingStorage storage ) :
			base( list, settingType, xmlTag, settingName, storage )
		{
			_settingSubType = subType;
			if (settingType == SettingType.GtmConfigDlg)
			{
				// Sets the RAM size range to 6144..32768 with default 12288, the same literal that
				// GetTagAndValList and Restore use. _intVal stays 0 until RestoreDefault or
				// Restore runs, so IntVal reads 6144 until then.
				_minIntVal = 6144;
				_defaultIntVal = 12288;
				_maxIntVal = 32768;
			}
		}
	}
}
