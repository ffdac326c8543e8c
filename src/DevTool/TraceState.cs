/*
 * Internal trace handling states numbered Display 0, StoreHide 1, DontStore 2, Invalid 3.
 */
namespace DevTool
{
	// Note that this is a bit field, defined in SystemOverview.cs
	enum TraceState
	{
		Display,
		StoreHide,
		DontStore,
		Invalid,
		// The state of nodes other than channel and type settings.
		NoState = Invalid
	}
}
