/*
 * Ties a master setting's chosen option to a group of slave settings. The slaves count as enabled
 * only while the master's option index is one of the listed ones. Each slave keeps a single
 * enabler.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool
{
	public class Enabler
	{
		public override string ToString( )
		{
			string result;
			try
			{
				// A null master throws here, and the method then returns "???".
				result = _master.ToString( );
			}
			catch
			{
				result = "???";
			}
			return result;
		}

		/// <summary>
		/// A slave already tied to another enabler is reported and still added to this list, but it
		/// keeps its first enabler.
		/// </summary>
		public Enabler( LocalSetting master, int[] enabledOptionIndeces, params LocalSetting[] slaves )
		{
			_master = master;
			_enabledOptionIndeces = enabledOptionIndeces;
			foreach (LocalSetting localSetting in slaves)
			{
				_slaves.Add( localSetting );
				if (localSetting._enabler == null)
				{
					localSetting._enabler = this;
				}
				else
				{
					Gasket.Bug( "A slave cannot have multiple masters, Enabler();" );
				}
			}
		}

		/// <summary>
		/// Linear scan: with enabled indexes {1,3}, a master at 3 gives true and a master at 0
		/// gives false. An empty array never enables.
		/// </summary>
		public bool IsEnabled( )
		{
			bool result = false;
			int optionIndex = _master.GetOptionIndex( );
			foreach (int num in _enabledOptionIndeces)
			{
				if (optionIndex == num)
				{
					result = true;
				}
			}
			return result;
		}

		public LocalSetting _master;
		public List<LocalSetting> _slaves = new List<LocalSetting>( );
		private int[] _enabledOptionIndeces;
	}
}
