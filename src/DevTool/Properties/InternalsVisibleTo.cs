// Lets the tests in tests/ (assembly DevTool.Tests) reach the program's internal classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DevTool.Tests")]
