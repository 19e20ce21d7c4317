/*
 * Link row that pairs an Adressliste id with an Adresse id captioned Adresse.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IAdresseAdresslisteItem : IDataRow
    {
        int AdresslisteId { get; set; }

        [DisplayName("Adresse")]
        int AdresseId { get; set; }
    }
}
