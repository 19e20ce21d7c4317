/*
 * Builds the SQL that lists the Aufträge of one project, with their user data left-joined, for use
 * as a select query. The project filter comes from the first entry of Id, and there are no bind
 * parameters.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Auftrag
{
	public class ProjektAufträgeQuery : ISelectQuery, IIdSupporting
	{
		public IEnumerable<object> Parameters => null;

		public string Select
		{
			get
			{
				// Only the first element of an int[] Id is used, so Id = {5, 7} filters on project
				// 5. A null Id, an Id of another type or an empty array falls back to -1.
				var id = Id is int[] ids && ids.Length != 0 ? ids[0] : -1;

				return $@"
select
	GBAuftrag.ID as #Auftrag, #Auftragsart,
	Objekt, Lage,
	Gebäudewert, Bodenwert,Normalherstellungskosten,
	Betreff, gesperrt_seit, archiviert, Technikpfad,
	Korrespondenznr, Rechtswert, Hochwert,
	#Mitarbeiter#verantwortlich, #Mitarbeiter#VorOrtTermin,
	#Lagerort, #Firma,
	Nebenkosten, Festpreis, Erledigungsgrad, #Stundensatz,
	GBAuftraguserdaten.*
from GBAuftrag
left join GBAuftraguserdaten on _#Auftrag=GBAuftrag.ID
WHERE GBAuftrag.#Projekt = {id}
;";
			}
		}

		public string TableSelect => null;

#pragma warning disable CA2227 // Convert to read only
		public object Id { get; set; }
#pragma warning restore CA2227 // Convert to read only
	}

}
