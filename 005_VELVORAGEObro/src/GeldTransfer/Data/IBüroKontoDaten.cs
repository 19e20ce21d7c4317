/*
 * Loads the bank details of an office address, then exposes the IBAN, BIC, account number and bank
 * code.
 */
namespace VELVORA.GEObüro.GeldTransfer.Data
{
    internal interface IBüroKontoDaten
    {
        void Load(int büroAdressId);

        string Iban { get; }
        string Bic { get; }
        string KontoNr { get; }
        string Blz { get; }
    }
}
