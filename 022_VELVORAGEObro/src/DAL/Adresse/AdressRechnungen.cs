/*
 * Deletes the Vorgänge of the given addresses that have an Angebot, Rechnung or Eingangsrechnung,
 * or whose Vorgangsart lies from 2 to 9. It then removes documents that are no longer referred to.
 * Four ID queries are built, and their concatenation is run once into an array. That array is
 * turned back into a GBVorgang query for Vorgänge.DeleteVorgänge.
 */
using System;
using System.Linq;

using VELVORA.GEObüro.Domain;

using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL.Adresse
{
	public class AdressRechnungen
	{
		readonly GEObueroModel model;
		public AdressRechnungen
		(
			GEObueroModel model
		)
		{
			this.model = model;
		}


		public void Delete
		(
			IQueryable<GBAdresse> adressen,
			int userId
		)
		{
			// The inner joins keep only Vorgänge of listed addresses that have an Angebot. A
			// Vorgang with several Angebote yields its ID several times.
			var vorgangIds1 = model.GBAngebot
				.Join
				(
					model.GBVorgang,
					angebot => angebot.C_Vorgang,
					vorgang => vorgang.ID,
					(angebot, vorgang) => new { angebot, vorgang }
				)
				.Join
				(
					adressen,
					h => h.vorgang.C_Adresse,
					adresse => adresse.ID,
					(h, adresse) => h.vorgang.ID
				);
			var vorgangIds2 = model.GBRechnung
				.Join
				(
					model.GBVorgang,
					rechnung => rechnung.C_Vorgang,
					vorgang => vorgang.ID,
					(rechnung, vorgang) => new { rechnung, vorgang }
				)
				.Join
				(
					adressen,
					h => h.vorgang.C_Adresse,
					adresse => adresse.ID,
					(h, adresse) => h.vorgang.ID
				);
			var vorgangIds3 = model.GBEingangsrechnung
				.Join
				(
					model.GBVorgang,
					eingangsrechnung => eingangsrechnung.C_Vorgang,
					vorgang => vorgang.ID,
					(eingangsrechnung, vorgang) => new { eingangsrechnung, vorgang }
				)
				.Join
				(
					adressen,
					h => h.vorgang.C_Adresse,
					adresse => adresse.ID,
					(h, adresse) => h.vorgang.ID
				);
			var vorgangIds4 = model.GBVorgang
				.Join
				(
					adressen,
					vorgang => vorgang.C_Adresse,
					adresse => adresse.ID,
					(vorgang, adresse) => new { vorgang, adresse }
				)
				.Where(h => h.vorgang.C_Vorgangsart >= 2 && h.vorgang.C_Vorgangsart <= 9)
				.Select(h => h.vorgang.ID);
			// Concat keeps duplicate IDs. This does no harm, because the array only feeds a
			// Contains filter.
			var vorgangIds = vorgangIds1
				.Concat(vorgangIds2)
				.Concat(vorgangIds3)
				.Concat(vorgangIds4)
				.ToArray();

			var vorgänge = model.GBVorgang.Where(o => vorgangIds.Contains(o.ID));

			new Vorgänge(model).DeleteVorgänge(vorgänge, userId);
			// This runs after DeleteVorgänge, so the deletions are already made when unreferenced
			// documents are sought.
			new Dokumente(model).DeleteUnreferred(userId);
		}
	}
}
