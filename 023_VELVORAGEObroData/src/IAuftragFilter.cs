using System;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Generiert den Where-Abfragetext im Klartext der ausgewählten Auftragsfilter.
	/// Das Select muss abhängig vom Einsatzzweck im Anwendendem Code noch fixiert werden<br></br>
	/// Benutzung: <br></br>
	/// 1. Programmcode: AuftragFilter Objekt erzeugen<br></br>
	/// 2. Mit <see cref="buildSelect"></see> den Select-Text erzeugen<br></br>
	/// 3. mit <see cref="GetAuftragFilterExpression"></see> den Ausdruck auswerten
	/// </summary>
	public interface IAuftragFilter
	{
		/// <summary>
		/// Raised when the filter selection changes, so holders of a Where text or a built select
		/// can rebuild it. The event takes no arguments, so handlers must read the current state
		/// back from this filter object.
		/// </summary>
		event Action AuftragFilterChanged;

		/// <summary>
		/// Auftrag, Projekt, Mitarbeiter
		/// </summary>
		string Typ { get; set; }
		/// <summary>
		/// Erzeugt einen Where-Ausdruck. Bsp:<br></br> IN (1, 2, 3)
		/// </summary>
		string GetAuftragFilterExpression(string auftragIDName, bool firmaFilterActive = true, bool forceAuchArchivierte = false);

		/// <summary>
		/// The Where expression of the company filter alone; null when it filters nothing.
		/// </summary>
		string GetAuftragFirmaFilterExpression(string auftragIDName, string table = null);

		/// <summary>
		/// The Where expression of the selected order list; forceAuchArchivierte keeps archived
		/// orders in it.
		/// </summary>
		string GetListenFilterExpression(string auftragIDName, bool forceAuchArchivierte, string table = null);

		/// <summary>
		/// Infotext, der in der Filter-Zeile stand im Spalten Filter-Layout angezeigt wird
		/// </summary>
		string Where { get; }

		/// <summary>
		/// Liefert den Select-Text mit den Filtern für eine Menge an IDs
		/// </summary>
		string buildSelect(string idauswahl);
	}
}
