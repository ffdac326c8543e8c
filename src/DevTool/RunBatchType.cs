/*
 * Internal choice between pre-build (0) and post-build (1) batch runs.
 */
namespace DevTool
{
	enum RunBatchType
	{
		PreBuild,
		PostBuild
	}
}
