/*
 * Reduced task row with a settable assignee, description, due date, parameter and table reference.
 * It also has a read-only ID, user colour, Tage, age, due-in days, day colour and day text.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.ComponentModel;
using System.Drawing;

namespace VELVORA.GEObüro.Aufgaben.Dal
{
	public interface IBaseAufgabeItem : IDataRow, INotifyPropertyChanged
	{
		#region Properties
		int? BenutzerFarbe { get; }
		int Tage { get; }
		int AlterInTagen { get; }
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
		#endregion Properties
	}
}
