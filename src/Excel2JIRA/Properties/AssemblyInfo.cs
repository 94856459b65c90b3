using System.Runtime.CompilerServices;

// The tests reach the add-in's internal classes (Globals, InstanceManager, the ribbon's controls).
[assembly: InternalsVisibleTo("Excel2JIRA.Tests")]
