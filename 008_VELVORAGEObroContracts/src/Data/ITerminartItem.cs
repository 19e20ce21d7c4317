/*
 * Defines a Terminart row with names, an optional colour, flags such as Privat, Gesperrt,
 * Versteckt and KeinKonflikt, and three optional references.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using VELVORA.Core.Contracts.Data;


namespace VELVORA.GEObüro.Contracts.Data
{
    public interface ITerminartItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(4)]
        string Kurzname { get; set; }

        [StringLength(50)]
        string Name { get; set; }

        /// <summary>
        /// Nullable here, while several other rows declare Farbe as a plain int.
        /// </summary>
        int? Farbe { get; set; }

        bool Privat { get; set; }

        bool Gesperrt { get; set; }

        /// <summary>
        /// TerminarttypId, TätigkeitsartId and AnzeigenAlsId are all nullable, so none of these
        /// links is required.
        /// </summary>
        [DisplayName("Terminarttyp")]
        int? TerminarttypId { get; set; }

        bool Versteckt { get; set; }

        [DisplayName("Kein Konflikt")]
        bool KeinKonflikt { get; set; }

        [DisplayName("Tätigkeitsart")]
        int? TätigkeitsartId { get; set; }

        [DisplayName("Anzeigen als")]
        int? AnzeigenAlsId { get; set; }
    }
}
