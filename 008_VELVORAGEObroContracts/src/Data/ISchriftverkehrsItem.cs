/*
 * Describes one correspondence row. Its read-only AdresseId comes with settable address-type and
 * info texts in singular and plural pairs, a Vorlage name and an optional Bearbeiter. Reset
 * returns every property to its default.
 */
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface ISchriftverkehrsItem : IDataRow, INotifyPropertyChanged
    {
        [DisplayName("Adresse")]
        [Column("#Adresse")]
        int AdresseId { get; }

        [DisplayName("Adresstyp")]
        string Adresstyp { get; set; }

        [DisplayName("Adresstypen")]
        string Adresstypen { get; set; }

        [DisplayName("Info")]
        string Info { get; set; }

        [DisplayName("Infos")]
        string Infos { get; set; }

        /// <summary>
        /// A string rather than an int id, though it carries a Column mapping like the id fields.
        /// </summary>
        [DisplayName("Vorlage")]
        [Column("#Vorlage")]
        string Vorlage { get; set; }

        /// <summary>
        /// Nullable, so a row may have no Bearbeiter.
        /// </summary>
        [DisplayName("Bearbeiter")]
        [Column("#Benutzer#Bearbeiter")]
        int? BenutzerBearbeiterId { get; set; }

        /// <summary>
        /// Sets all properties to default
        /// </summary>
        void Reset();
    }
}
