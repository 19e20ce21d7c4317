using System.Runtime.CompilerServices;

// MainModule, built into the program AuftragsexportSN, registers the internal controllers,
// builders and view models.
[assembly: InternalsVisibleTo("AuftragsexportSN")]
[assembly: InternalsVisibleTo("VELVORA.Tests")]
