/*
 * Describes an observable Vorgang row with links to order, address, document, user, parent Vorgang
 * and invoice data, together with several dates, amounts and edit flags.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Vorgangs.Contracts
{
    public interface IVorgangsItem : IDataRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Id is get-only, unlike every other property here.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// The DataAnnotations.Schema Column attribute names the database column a property maps
        /// to, so Auftrag maps to "#Auftrag". Renaming a property keeps its column, while editing
        /// the string changes it.
        /// </summary>
        [Column("#Auftrag")]
        int? Auftrag { get; set; }

        [Column("#Vorgangsart")]
        int Vorgangsart { get; set; }

        DateTime? Datum { get; set; }

        DateTime? Frist { get; set; }

        DateTime? Ende { get; set; }

        long? Korrespondenznr { get; set; }

        [Column("#Adresse")]
        int? Adresse { get; set; }

        [Column("#Dokument")]
        int? Dokument { get; set; }

        /// <summary>
        /// Erzeugt, Rechnung and Dokumentablage use column names with a leading underscore, and
        /// Rechnung's is the lowercase "_#rechnung".
        /// </summary>
        [Column("_erzeugt")]
        DateTime? Erzeugt { get; set; }

        [Column("#Benutzer#Bearbeiter")]
        int? Benutzer { get; set; }

        string Bemerkung { get; set; }

        [Column("#Vorgang#übergeordnet")]
        int? VorgangÜbergeordnet { get; set; }

        DateTime? Geplant { get; set; }

        [Column("#GEOgrafHistorie")]
        int? GEOgrafHistorie { get; set; }

        [Column("#VorgangsStatus")]
        int? VorgangsStatus { get; set; }

        [Column("#GEOgrafProjekt")]
        int? GEOgrafProjekt { get; set; }

        DateTime? EditDatum { get; set; }

        [Column("_#rechnung")]
        int? Rechnung { get; set; }

        [Column("#Rechnungsdaten")]
        int? Rechnungsdaten { get; set; }

        [Column("#Eingangsrechnung")]
        int? Eingangsrechnung { get; set; }

        decimal? Betrag { get; set; }

        decimal? Gezahlt { get; set; }

        string Buchungszeichen { get; set; }

        [Column("#Kostenstelle")]
        int? Kostenstelle { get; set; }

        [Column("_dokumentablage")]
        bool? Dokumentablage { get; set; }

        bool? VorOrtTermin { get; set; }

        bool? AdresseEditierbar { get; set; }

        bool? AuftragEditierbar { get; set; }
    }
}
