namespace VELVORA.GEObüro.Forms.Editors
{
    /// <summary>
    /// The text colour codes of the address lookups, in the numbering that
    /// GBAdresseLookUpEditConfigurator.TextFarbe turns into colours: active top-level 0, archived
    /// top-level 1, archived subordinate 2, active subordinate 3.
    /// </summary>
    public enum ColoredLookUpTextFarben
    {
        Aktiv = (int)GBAdresseLookUpEditConfigurator.TextFarbe.StammAdresse,
        Gesperrt = (int)GBAdresseLookUpEditConfigurator.TextFarbe.ArchivierteStammAdresse,
        GesperrtUntergeordnet = (int)GBAdresseLookUpEditConfigurator.TextFarbe.ArchivierteUnterAdresse,
        AktivhUntergeordnet = (int)GBAdresseLookUpEditConfigurator.TextFarbe.UnterAdresse
    }
}
