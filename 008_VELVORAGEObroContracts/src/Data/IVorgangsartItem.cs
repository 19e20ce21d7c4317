/*
 * Defines a Vorgangsart row with names, an optional deadline and follow-up reference, a colour and
 * a calendar text. It also holds flags such as Gesperrt, VorOrtTermin and Planbar, plus a program
 * path.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface IVorgangsartItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(4)]
        string Kurzname { get; set; }

        [StringLength(50)]
        string Name { get; set; }

        /// <summary>
        /// A nullable int rather than a date, unlike the Frist members of other rows here.
        /// </summary>
        int? Frist { get; set; }

        bool Dokumentenablage { get; set; }

        /// <summary>
        /// Nullable, so a Vorgangsart may have no follow-up.
        /// </summary>
        int? FolgevorgangId { get; set; }

        int? Farbe { get; set; }

        /// <summary>
        /// Has no StringLength attribute, so no length limit is declared.
        /// </summary>
        string Kalender { get; set; }

        bool Gesperrt { get; set; }

        bool VorOrtTermin { get; set; }

        bool Planbar { get; set; }

        bool AuftragEditierbar { get; set; }

        bool AdresseEditierbar { get; set; }

        /// <summary>
        /// Allows up to 256 characters, the longest cap in this row.
        /// </summary>
        [StringLength(256)]
        string Programmpfad { get; set; }
    }
}
