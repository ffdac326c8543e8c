/*
 * Three compile modes with rising error checking: fast 0, basic 1, complete 2.
 */
namespace DevTool
{
	public enum ETpuStateMachineCompileMode
	{
		FAST_NO_ERROR_CHECKING,
		BASIC_ERROR_CHECKING,
		COMPLETE_ERROR_CHECKING,
	}
}
