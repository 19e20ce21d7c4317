/*
 * Exposes a Vorgangsart id and a method that sets a Vorgang for an Auftrag id with a remark and
 * returns an int.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IVorgangsart
    {
        int ID { get; }

        int SetVorgang(int auftragsID, string bemerkung);

        /// <summary>
        /// Equals and GetHashCode are redeclared here; every implementing class already inherits
        /// them from object.
        /// </summary>
        bool Equals(object obj);
        int GetHashCode();
    }
}
