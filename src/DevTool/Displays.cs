/*
 * Yes/No display defaults, one enum per option. In each, Yes is 0 and No is 1, and Default aliases
 * one of them: Yes for DisplayChan and DisplayDisAsm, No for the other six. Because Default shares
 * a value, ToString may print either name.
 */
namespace DevTool
{
	#region Individual Defaults

	public enum DisplayChan
	{
		Yes,
		No,

		Default = Yes
	}

	public enum DisplayClass // inline,subroutine, functionMain
	{
		Yes,
		No,

		Default = No
	}

	public enum DisplayCodeAddr
	{
		Yes,
		No,

		Default = No
		//YES-{Sys, CoProc, Software}  NO-{ETPU} 
	}

	public enum DisplayDisAsm
	{
		Yes,
		No,

		Default = Yes
		//YES-{Sys, CoProc}, NO-{Software}
	}


	public enum DisplayLogNum
	{
		Yes,
		No,

		Default = No
		//YES-{Sys, CoProc, ETPU? SYSTEM?  Combine these and be done, we select them one at a time or when group is built SMC will write}, NO-{Software}
	}

	public enum DisplayRdWrAddr
	{
		Yes,
		No,

		Default = No
		//YES-{Sys, CoProc}, NO-{ETPU, Software}
	}

	public enum DisplaySrlSgl
	{
		Yes,
		No,

		Default = No
		//YES-{Sys, CoProc}  NO-{ETPU, Software}
	}

	public enum DisplayThread
	{
		Yes,
		No,

		Default = No
		//YES-{ETPU, Sys ??? ETPU has threads /channel, CoProc has threads/thread group}, NO-{Software}
	}

	#endregion
}
