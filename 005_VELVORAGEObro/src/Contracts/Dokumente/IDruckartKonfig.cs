namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// The stored configuration of a print type (printers, mail and fax options), as the print
    /// type editor (GBDruckart.DruckartKonfig) serializes it; no caller reads it through this type.
    /// </summary>
    public interface IDruckartKonfig
    {
    }
}
