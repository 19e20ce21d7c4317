/*
 * Loads all account data records through a repository. Each account number the converter
 * recognises as an old-style number is replaced with an IBAN built from that number and the bank
 * code; all other records are left unchanged. The repository is saved once, at the end.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.Models;

namespace VELVORA.GEObüro.Data
{
    class MigrateKontonummerToIban
    {
        private readonly IDbConnector connector;
        private readonly KontonummerConverter kontonummerConverter;

        public MigrateKontonummerToIban(IDbConnector connector, KontonummerConverter kontonummerConverter)
        {
            this.kontonummerConverter = kontonummerConverter;
            this.connector = connector;
        }

        public void Process()
        {
            DataRowItemRepository<AdressKontoDaten, AdressKontoDaten> repository =
                new DataRowItemRepository<AdressKontoDaten, AdressKontoDaten>(this.connector, new AdressKontoDatenQuery());
            foreach (var item in repository.ToBindingList())
            {
                if (kontonummerConverter.IsKontonummer(item.Kontonummer))
                {
                    item.Kontonummer = kontonummerConverter.ConvertToIban(item.Kontonummer, item.Blz);
                }
            }
            // A single Save follows the loop, so an exception inside the loop leaves no
            // conversions stored.
            repository.Save();
        }
    }
}
