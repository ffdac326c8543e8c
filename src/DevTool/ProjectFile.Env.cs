/*
 * Writes the environment data and, on a full save, the project data, then records the most recent
 * project and saves registry-held settings.
 */
using Microsoft.Win32;

namespace DevTool
{
	internal partial class ProjectFile
	{
		public override PASSFAIL Save()
		{
			return Save(_projFileName, true);
		}

		public PASSFAIL Save(FileName fileName, bool isFullSave)
		{
			PASSFAIL rtnVal = PASSFAIL.PASS;

			// When the check fails nothing is written, and PASS is still returned.
			if (LookupProductsInfo.CheckSimEnvironment("save the project") == PASSFAIL.PASS)
			{
				SetProjectFileName(fileName.Read());

				SaveOneFile(XmlType.Env);

				if (isFullSave)
				{
					SaveOneFile(XmlType.Proj);
					ChangeDirty(DirtyState.Clean);
				}

				MostRecentlyUsed mostrecent = new MostRecentlyUsed();

				mostrecent.SetLastProjectName(fileName, false);
				_form.UpdateIde();

				string prefix = MostRecentlyUsed.RegistrySwKeyName;

				foreach (GlobalSetting gs in _globalSettings)
				{
					if (gs.IsRegistrySetting)
					{
						TagAndVal.Symmetry symmetry;

						foreach (TagAndVal tav in gs.GetTagAndValList(true, out symmetry))
						{
							try
							{
								// Each failed write is reported, and the remaining values are
								// still written.
								Registry.SetValue(prefix + gs.XmlTag, tav._tag, tav._val);
							}
							catch (System.Exception e)
							{
								Gasket.Bug(e, 0xF69845E9);
							}
						}
					}
				}
			}

			return rtnVal;
		}
	}
}
