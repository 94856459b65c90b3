using System.Runtime.CompilerServices;

// The tests reach the add-in's generated parts (Globals, the ribbon's controls), which are internal.
[assembly: InternalsVisibleTo("ExcelConnector.Tests")]
