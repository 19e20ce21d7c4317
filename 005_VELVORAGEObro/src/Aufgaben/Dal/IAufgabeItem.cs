/*
 * Task row with change notification. It covers group, status, creator and editor with timestamps,
 * assignee, due date, plain and RTF description, colours, sort order, and a table reference. It
 * also exposes computed age, due-in days, day colour and day text.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.ComponentModel;
using System.Drawing;

namespace VELVORA.GEObüro.Aufgaben.Dal
{
	public interface IAufgabeItem : IDataRow, INotifyPropertyChanged
	{
		#region Properties
		int? Farbe { get; set; }
		int? BenutzerFarbe { get; }
		int? Sortierung { get; set; }
		int AufgabenGruppenId { get; set; }
		int? AufgabenStatusId { get; set; }
		DateTime? Bearbeitet_am { get; set; }
		int? Bearbeitet_von { get; set; }
		DateTime? Erstellt_am { get; set; }
		/// <summary>
		/// Erstellt_von is a required int, while Bearbeitet_von and Bearbeitet_am are nullable.
		/// </summary>
		int Erstellt_von { get; set; }
		string BeschreibungRtf { get; set; }
		int AlterInTagen { get; }
		int? BearbeiterId { get; set; }
		string Beschreibung { get; set; }
		DateTime? Fällig_am { get; set; }
		int? FälligInTagen { get; }
		int ID { get; }
		string Name { get; set; }
		string Parameter { get; set; }
		int? TableId { get; set; }
		string TableName { get; set; }
		Color TageColor { get; }
		string TageText { get; }
		string BeschreibungRtfLesbar { get; }
		#endregion Properties
	}
}
