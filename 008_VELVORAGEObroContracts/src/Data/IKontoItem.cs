/*
 * Defines a Konto row with the account number, an old account number, names and several boolean
 * switches.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface IKontoItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        /// <summary>
        /// A plain int, like Kontonummer_alt and KontotypId, so these values are never null.
        /// </summary>
        int Kontonummer { get; set; }

        [StringLength(8)]
        string Kurzname { get; set; }

        /// <summary>
        /// Allows up to 120 characters, more than the name fields of most other rows here.
        /// </summary>
        [StringLength(120)]
        string Name { get; set; }

        int Kontonummer_alt { get; set; }

        int KontotypId { get; set; }

        bool gesperrt { get; set; }

        bool DatevAuto { get; set; }

        bool BUSchlüsselausgeben { get; set; }

        bool NichtAnDATEVÜbergeben { get; set; }
    }
}
