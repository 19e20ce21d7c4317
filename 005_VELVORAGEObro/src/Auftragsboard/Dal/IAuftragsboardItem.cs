/*
 * Describes one order-board row as a notifying data row, with colour codes, dates, assignee, due
 * date and display texts. The get-only members, such as AlterInTagen, Tage, FälligInTagen,
 * TageColor and TageText, are values the implementer supplies; callers can only read them.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.ComponentModel;
using System.Drawing;

namespace VELVORA.GEObüro.Auftragsboard.Dal
{
    public interface IAuftragsboardItem : IDataRow, INotifyPropertyChanged
    {
        /// <summary>
        /// These three colours are int? rather than Color, unlike TageColor, so each one may be
        /// absent.
        /// </summary>
        int? BenutzerFarbe { get; }
        int? AuftragsartFarbe { get; }
        int? VorgangsartFarbe { get; }

        int AuftragId { get; set; }
        DateTime? Datum { get; set; }
        DateTime? Ende { get; set; }
        DateTime? Geplant { get; set; }
        int VorgangsartId { get; set; }
        int AlterInTagen { get; }
        int Tage { get; }
        int? BearbeiterId { get; set; }
        string Beschreibung { get; set; }
        DateTime? Fällig_am { get; set; }
        int? FälligInTagen { get; }
        int ID { get; }
        string Parameter { get; set; }
        int? TableId { get; set; }
        string TableName { get; set; }
        Color TageColor { get; }
        string TageText { get; }

        int Sortierung { get; }
        string Vorgangsart { get; }
        string Projekt { get; }
        string Auftragsart { get; }
        string Lagerort { get; }
    }
}
