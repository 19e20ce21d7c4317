namespace VELVORA.Globals.Enums.SFibu.IO
{
    /// <summary>
    /// Column names of the rows the SFibu exports book.
    /// </summary>
    public static class SFibuFeldname
    {
        /// <summary>The address id (gbadresse.ID).</summary>
        public const string ID = "ID";
        public const string Kundennummer = "Kundennummer";
    }
}
