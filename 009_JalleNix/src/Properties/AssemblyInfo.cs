using System.Runtime.CompilerServices;

// The tests create the forms and read the settings as the program does.
[assembly: InternalsVisibleTo("Dratavex.Tests")]
