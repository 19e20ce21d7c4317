namespace VELVORA.Globals.Enums.SFibu.IO
{
    /// <summary>
    /// Document circle keys of the HH export; the export names the type but uses no key.
    /// </summary>
    public enum SFibuHHBelegkreisschluessel
    {
    }
}
