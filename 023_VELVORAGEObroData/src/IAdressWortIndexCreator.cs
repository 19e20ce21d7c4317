using System;
using System.Data;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Der WortIndex wird genutzt um schnell einen Such ausdruck für die Select Abfrage
	/// erzeugen zu können.<br></br>
	/// Im WortIndex wird zu einer WortID auf die AdressID verwiesen. Für eine Adresse gibt es
	/// in der Regel mehrere Einträge (ein Eintrag pro Wort des normalisierten Namens, Strasse und Ort usw.)
	/// </summary>
	public interface IAdressWortIndexCreator
	{
		/// <summary>
		/// Liefert den zu findenden String fürs Select-Statement (mit Variablen)
		/// </summary>
		string GetFindSelect(DataRow r);

		/// <summary>
		/// Liefert die AdressIDs auf die gefundenen Datensätze in GEOAdresse
		/// </summary>
		int[] Find(DataRow r);

		/// <summary>
		/// Generiert die Insert-Statements um einer AdressID einen Eintrag in die Wort/Index-Datenbank hinzuzufügen.
		/// In der Tabelle GEOAdresse können bspw. auch OrtsIDWortListe, PLZWortListe usw. geändert werden. Auch in Zusatz
		/// sind welche.
		/// </summary>
		string GenerateInsertStatement(DataRow dr, int adressId);

		/// <summary>
		/// Writes the word lists of a data row, with neu telling a new address from an existing
		/// one. It sits next to GenerateInsertStatement, which adds index entries per AdressID, so
		/// the stored words and the word index are meant to describe the same address.
		/// </summary>
		void SetAdressWortListe(DataRow dr, bool neu);
	}
}
