// The program's classes share static state (MainForm.Form, Gasket's handlers, the simulator
// stand-in's targets), so the tests run one at a time.
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
