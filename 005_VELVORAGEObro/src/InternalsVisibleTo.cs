using System.Runtime.CompilerServices;

// The tests reach the program's internal classes (the KML writer and the like) as its own code
// does.
[assembly: InternalsVisibleTo("VELVORA.Tests")]
