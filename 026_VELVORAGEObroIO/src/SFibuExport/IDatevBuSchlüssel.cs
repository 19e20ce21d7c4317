namespace VELVORA.GEObüro.IO.SFibuExport {
    /// <summary>
    /// Both lookups take the same bool-and-int pair and return a string.
    /// </summary>
    public interface IDatevBuSchlüssel {
        string GetSchlüsselForAusgangsRechnung(bool isStorno, int ustSatz);
        string GetSchlüsselForEingangsRechnung(bool isStorno, int ustSatz);
    }
}
