/*
 * Classifies the files the environment handles: projects per target, build and console batch
 * files, scripts, vector and state machine files, sources, build executables, text, reports,
 * images, HTML and circuits. Invalid is explicitly 0, and every other member counts upward from
 * ProjectETpu at 1 to Circuit at 39, so inserting a member shifts every later value.
 */
namespace DevTool
{
	public enum UniversalFileType
	{
		Invalid = 0,

		ProjectETpu,
		ProjectCpu32,
		ProjectMc33816,
		ProjectGtm,
		ProjectFullSys,
		ProjectLegacy,

		MtdtBuild, // BAT file created from .mtdt, not stored in source database

		ConsoleBat, // All apps launch console applications

		PrimaryScriptETpu,
		PrimaryScriptCpu32,
		PrimaryScriptMc33816,
		PrimaryScriptGtm,

		StartupScriptETpu,
		StartupScriptCpu32,
		StartupScriptMc33816,
		StartupScriptGtm,

		Vector,

		StateMachineETpu,
		StateMachineSpd816,

		SourceC,
		SourceAsmETpu, // ASM_ETPU, // ETEC I and ETEC II, same extension registered in TPU II
		SourceAsmCpu32,
		SourceAsm816,
		SourceAsmGtm,
		SourceH,

		InternalBuildExe,
		ExternalBuildExe,

		Text,

		CodeCoverageStatsReport,
		CodeLoadReport,
		SymbolTableReport,
		TraceLog,

		ImagePng,
		ImageBmp,
		ImageJpg,
		ImageGif,
		ImageEmf,

		Html, // GTM Atom Outputs files begin with "CHANNEL".  Ends in .html.  User has option to view in Firefox, not supported by us

		Circuit,
	}
}
