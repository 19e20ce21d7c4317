/*
 * Read-only account number, bank code and recipient name.
 */
namespace VELVORA.GEObüro.GeldTransfer.Data
{
    public interface IKontoInfo
    {
        string Konto { get; }
        string Blz { get; }
        string Empfänger { get;}
    }
}
