namespace VELVORA.GEObüro.BL.ERechnung
{
    /// <summary>
    /// Marks the heading lines that group invoice positions in an XRechnung or ZUGFeRD file.
    /// </summary>
    public static class XRechnungZUGFerdController
    {
        public const string Überschrift = "Überschrift";
    }
}
