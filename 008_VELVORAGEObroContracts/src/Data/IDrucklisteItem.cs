/*
 * Describes one row of a print list as a data row that raises change notifications. Only Status
 * and DruckartId can be written through this contract; every other member is read-only to callers.
 * The DisplayName attributes give the labels shown for each value. The Column attributes give a
 * mapped name in place of the property name.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System;
    using System.ComponentModel;
    using VELVORA.Core.Contracts.Data;
    using System.ComponentModel.DataAnnotations.Schema;

    public interface IDrucklisteItem : IDataRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Has no DisplayName, so any label derived from attributes falls back to the property
        /// name.
        /// </summary>
        int DrucklisteId { get; }

        [DisplayName("Benutzer")]
        int BenutzerId { get; }

        [DisplayName("Status")]
        DruckStatus Status { get; set; }

        [DisplayName("In Bearbeitung")]
        bool InBearbeitung { get; }

        /// <summary>
        /// Nullable, unlike BenutzerId, so a row can have no Bearbeiter at all.
        /// </summary>
        [DisplayName("Bearbeiter")]
        [Column("#Benutzer#Bearbeiter")]
        int? BenutzerBearbeiterId { get; }

        [DisplayName("Meldung")]
        string Meldung { get; }

        [DisplayName("Druckart")]
        [Column("#Druckart")]
        int DruckartId { get; set; }

        /// <summary>
        /// Nullable, while Datum below always holds a value.
        /// </summary>
        [DisplayName("Dokument Erzeugt am")]
        DateTime? DokumentErzeugt { get; }

        [DisplayName("Datum")]
        DateTime Datum { get; }

        [DisplayName("Auftrag")]
        [Column("#Auftrag")]
        int? AuftragId { get; }

        [DisplayName("Dokument")]
        [Column("#Dokument")]
        int DokumentId { get; }

        [DisplayName("Vorgangsart")]
        [Column("#Vorgangsart")]
        int? VorgangsartId { get; }

        [DisplayName("Adresse")]
        [Column("#Adresse")]
        int? AdressId { get; }

        [DisplayName("Dokumentablage")]
        bool Dokumentablage { get; }

        /// <summary>
        /// The underscore stays in the member name; the DisplayName attribute supplies the spaced
        /// label.
        /// </summary>
        [DisplayName("Ausführender Computer")]
        string Ausführender_Computer { get; }

        [DisplayName("Druckauftrag übergeben")]
        DateTime? DruckauftragÜbergeben { get; }

        /// <summary>
        /// Nullable, so a row can exist before it has been handed over to anyone.
        /// </summary>
        [DisplayName("Übergeben von")]
        [Column("#Benutzer#Übergeben_von")]
        int? ÜbergebenVonBenutzerId { get; }
    }
}
