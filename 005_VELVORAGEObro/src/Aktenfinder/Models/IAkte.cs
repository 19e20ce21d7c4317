/*
 * Akte record with a nullable Id, LagerortId and ProjektId, required AuftragId and AuftragsartId,
 * text fields, a date, and read-only Gemarkung, Flur and Flurstück.
 */
using System;

namespace VELVORA.GEObüro.Aktenfinder.Models
{
	public interface IAkte
	{
		#region Properties
		int? Id { get; set; }
		int? LagerortId { get; set; }
		int AuftragId { get; set; }
		int? ProjektId { get; set; }
		int AuftragsartId { get; set; }
		string Objekt { get; set; }
		string Lage { get; set; }
		int? GemarkungsId { get; }
		string Flur { get; }
		string Flurstück { get; }
		DateTime? Datum { get; set; }
		string Bemerkung { get; set; }
		#endregion Properties
	}
}
