namespace VELVORA.GEObüro.Contracts.Data
{
    /// <summary>
    /// Looks up location and name text used for map display.
    /// </summary>
    public interface IGeoMapDatenRepository
    {
        /// <summary>
        /// Gets the Location from Selected Firma
        /// </summary>
        /// <returns chref="string" />
        string GetLageFromBüroAdresse();

        /// <summary>
        /// Return the location of the AuftragId
        /// </summary>
        /// <returns chref="string"></returns>
        /// <param name="auftragsID"></param>
        string GetOrtFrom(int auftragsID);

        /// <summary>
        /// Takes an order id, as GetOrtFrom does.
        /// </summary>
        string GetNameFrom(int auftragsId);
    }
}
