namespace VELVORA.GEObüro.Contracts.Data
{
    /// <summary>
    /// Represents a Konto item.
    /// </summary>
    public interface IKonto
    {
        /// <summary>
        /// Gets Kontonummer value.
        /// </summary>
        int Nummer { get; }
    }
}
