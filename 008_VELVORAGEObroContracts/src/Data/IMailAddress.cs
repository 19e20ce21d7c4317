using System.ComponentModel;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    /// <summary>
    /// Represends a IMailAddress
    /// </summary>
    public interface IMailAddress : IDataRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Marks whether the address is picked for sending.
        /// </summary>
        bool Auswahl { get; set; }

        /// <summary>
        /// The AdressId.
        /// </summary>
        int AdresseId { get; }

        /// <summary>
        /// The associated E-Mail address.
        /// </summary>
        string Mail { get; }

        /// <summary>
        /// Hint or describtion about AdressId
        /// </summary>
        string Hinweis { get; }

        /// <summary>
        /// The Adressentype with wich the AdressId were saved.
        /// </summary>
        int? Adresstyp { get; }

        /// <summary>
        /// The AuftragId with wich the AdressId were saved.
        /// </summary>
        int? AuftragId { get; }

        /// <summary>
        /// Null when the address is not tied to a print list entry.
        /// </summary>
        int? DrucklisteId { get; }

        bool DruckAuswahl { get; }
    }
}
