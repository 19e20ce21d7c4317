/*
 * Describes one time-sheet entry as a data row that raises property-change notifications. It
 * carries date, staff, activity, planned and actual duration, mileage, cost, break, timing and
 * billing references. Most properties carry a ColumnAttribute, so the property name and the stored
 * column name differ; for example, AuftragId maps to "#Auftrag". Datum, Abgerechnet, Bemerkung,
 * Privat, Pause, Außerorts, Beifahrer and Bis have no explicit column name.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Auftrag.Tagezeile.Contracts
{
    public interface ITagezeileItem : IDataRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Id has only a getter, so callers cannot assign it through this interface.
        /// </summary>
        int Id { get; }
        DateTime Datum { get; set; }
        bool Abgerechnet { get; set; }

        /// <summary>
        /// The attribute text is the column name exactly as written, including the leading '#' or
        /// '_' characters.
        /// </summary>
        [Column("#Auftrag")]
        int? AuftragId { get; set; }

        [Column("_Sortierung")]
        int? Sortierung { get; set; }

        [Column("#Mitarbeiter")]
        int MitarbeiterId { get; set; }

        [Column("#Tätigkeitsart")]
        int TätigkeitsartId { get; set; }

        [Column("_Ist#Dauer")]
        float IstDauer { get; set; }

        [Column("_Soll#Dauer")]
        float SollDauer { get; set; }

        [Column("_km")]
        int? Km { get; set; }

        [Column("_Kosten")]
        decimal Kosten { get; set; }

        string Bemerkung { get; set; }

        bool Privat { get; set; }

        [Column("_Master")]
        int? Master { get; set; }

        [Column("Start_Uhrzeit")]
        DateTime? StartUhrzeit { get; set; }

        [Column("_RechnungsdatenArtikelstamm")]
        int? RechnungsdatenArtikelstammId { get; set; }

        [Column("#Mitarbeitergruppe#abrechnen_als")]
        int? MitarbeitergruppeAbrechnenAlsId { get; set; }

        [Column("_AbrechnungsartGUID")]
        Guid? AbrechnungsartGuid { get; set; }

        float? Pause { get; set; }

        bool? Außerorts { get; set; }

        int? Beifahrer { get; set; }

        DateTime? Bis { get; set; }

        [Column("_aussen")]
        bool Außen { get; set; }

        [Column("_#Mitarbeitergruppe")]
        int MitarbeitergruppeId { get; set; }

        [Column("#Rechnungsdaten")]
        int? RechnungsdatenId { get; set; }

        [Column("#Artikelstamm")]
        int? ArtikelstammId { get; set; }
    }
}
