namespace VELVORA.GEObüro.Contracts.Data
{
    /// <summary>
    /// Which orders a staff member may see.
    /// </summary>
    public enum Auftragsrecht
    {
        Alle,
        EigeneAufträge,
        EigeneAbteilung
    }
}
