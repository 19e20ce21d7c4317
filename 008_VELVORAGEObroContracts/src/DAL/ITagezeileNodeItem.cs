/*
 * Row item for one Tagezeile, annotated for display. Display sets the captions and the order,
 * Column maps properties to differently named columns, and Browsable(false) hides internal fields
 * such as IstDauer, Kosten, Abgerechnet, Sortierung, MasterId and Options. Because it implements
 * IDataErrorInfo, a binding UI can read per-property error text. Extra settings come from the
 * ITagezeilenItemOptions object attached through Options.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Contracts.DAL
{
    public interface ITagezeileNodeItem : IDataRow, IDataRowStatus, System.ComponentModel.IDataErrorInfo
    {
        [Display(Order = 1)]
        [System.ComponentModel.ReadOnly(true)]
        int Id { get; }

        /// <summary>
        /// Order -1 sits below Id's Order 1, so a consumer that sorts by Order shows Mitarbeiter
        /// first, even though Id is declared earlier.
        /// </summary>
        [Display(Name = "Mitarbeiter", Order = -1)]
        [Column("#Mitarbeiter")]
        int? MitarbeiterId { get; set; }

        [Display(Name = "Auftrag", Order = 2)]
        [Column("#Auftrag")]
        int? AuftragId { get; set; }

        [Display(Name = "Tätigkeitsart", Order = 3)]
        [Column("#Tätigkeitsart")]
        int? TätigkeitsartId { get; set; }

        [Display(Name = "Abrechnen als", Order = 4)]
        [Column("#Mitarbeitergruppe#abrechnen_als")]
        int? MitarbeiterGruppeAbrechnenAlsId { get; set; }

        /// <summary>
        /// Bemerkung is declared early, but Order 10 places it after the two hours columns, which
        /// have Orders 8 and 9.
        /// </summary>
        [Display(Order = 10)]
        string Bemerkung { get; set; }

        [Display(Name = "Von", Order = 5)]
        [Column("start_Uhrzeit")]
        DateTime? Start { get; set; }

        [Display(Order = 7)]
        float? Pause { get; set; }

        [Display(Order = 6)]
        DateTime? Bis { get; set; }

        /// <summary>
        /// IstDauer is hidden, while StundenGeleistet is the visible property mapped to the
        /// _Ist#Dauer column.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        float IstDauer { get; set; }

        [Display(Name = "Stunden (geleistet)", Order = 8)]
        [Column("_Ist#Dauer")]
        float StundenGeleistet { get; set; }

        [Display(Name = "Stunden (abzurechnen)", Order = 9)]
        [Column("Soll#Dauer")]
        float StundenAbzurechnen { get; set; }

        [Display(Order = 11)]
        [Column("_km")]
        int? Km { get; set; }

        [Display(Order = 12)]
        bool Privat { get; set; }

        [Display(Name = "Beifahrer", Order = 13)]
        [Column("Beifahrer")]
        int? Beifahrer { get; set; }

        [System.ComponentModel.Browsable(false)]
        DateTime? Datum { get; set; }

        [System.ComponentModel.Browsable(false)]
        [Column("_kosten")]
        decimal Kosten { get; set; }

        [System.ComponentModel.Browsable(false)]
        bool Abgerechnet { get; set; }

        [System.ComponentModel.Browsable(false)]
        [Column("_sortierung")]
        int? Sortierung { get; set; }

        [System.ComponentModel.Browsable(false)]
        [Column("_master")]
        int? MasterId { get; set; }

        [Display(Order = 15)]
        bool Nachtarbeit { get; set; }

        [Display(Order = 14)]
        bool? Außerorts { get; set; }

        [System.ComponentModel.Browsable(false)]
        ITagezeilenItemOptions Options { get; set; }
    }

    /// <summary>
    /// Settings attached to an item through Options. IsInfoTätigkeitsart is a delegate that takes a
    /// Tätigkeitsart id, and NachtzeitStart is the only member without a setter.
    /// </summary>
    public interface ITagezeilenItemOptions
    {
        Func<int, bool> IsInfoTätigkeitsart { get; set; }
        decimal? KostenProStunde { get; set; }

        float? NachtzeitStart { get; }
        float? SollStunden { get; set; }
    }
}
