using System.Runtime.CompilerServices;

// Crypt (the signatures of documents and bookings) is internal, and the business logic and the
// program sign with it.
[assembly: InternalsVisibleTo("VELVORA.GEObro.BL")]
[assembly: InternalsVisibleTo("GEObüro")]
