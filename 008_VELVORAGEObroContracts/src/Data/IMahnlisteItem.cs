/*
 * Describes one row of a dunning list. The visible columns show the dunning decision, level,
 * references, dates, remaining amount and percentage. Browsable(false) hides Stufe, MindestStufe,
 * RechnungsNummer, Betrag and Urbetrag from property grids. Only Mahnen, Vorgangsart, Frist and
 * Bemerkung can be set through this contract.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IMahnlisteItem : IDataRow, INotifyPropertyChanged
    {
        int VorgangsId { get; }

        [DisplayName("Mahnen")]
        bool Mahnen { get; set; }

        /// <summary>
        /// Hidden together with MindestStufe, so neither appears in designer or grid property
        /// listings.
        /// </summary>
        [Browsable(false)]
        int Stufe { get; }

        [Browsable(false)]
        int MindestStufe { get; }

        /// <summary>
        /// A settable Vorgangsart id that appears under the label "Stufe".
        /// </summary>
        [DisplayName("Stufe")]
        [Column("#Vorgangsart")]
        int Vorgangsart { get; set; }

        [DisplayName("Auftrag")]
        [Column("#Auftrag")]
        int AuftragId { get; }

        /// <summary>
        /// A long and hidden, while the int RechnungId below is shown with a Column mapping.
        /// </summary>
        [Browsable(false)]
        long RechnungsNummer { get; }

        [DisplayName("Rechnung")]
        [Column("#Rechnung")]
        int RechnungId { get; }

        [DisplayName("Öffentlich rechtlich")]
        bool ÖffentlichRechtlich { get; }

        [DisplayName("Datum")]
        DateTime Datum { get; }

        [DisplayName("Frist")]
        DateTime Frist { get; set; }

        [DisplayName("Adresse")]
        [Column("#Adresse")]
        int AdressId { get; }

        [Browsable(false)]
        decimal Betrag { get; }

        /// <summary>
        /// Hidden along with Betrag; only Rest and the integer Prozent are shown.
        /// </summary>
        [Browsable(false)]
        decimal Urbetrag { get; }

        [DisplayName("Rest")]
        decimal Rest { get; }

        [DisplayName("%")]
        int Prozent { get; }

        [DisplayName("Bemerkung")]
        string Bemerkung { get; set; }

        [DisplayName("Mitarbeiter verantwortlich")]
        [Column("#Mitarbeiter#Verantwortlich")]
        int? MitarbeiterVerantwortlichId { get; }
    }
}
