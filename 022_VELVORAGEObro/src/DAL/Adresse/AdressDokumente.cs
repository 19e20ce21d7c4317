/*
 * Collects the document IDs of the Vorgänge that belong to the given addresses, have a document
 * and have no Auftrag. It then passes them, with the user ID, to Dokumente.DeleteDataFromDocument.
 */
using System.Linq;

using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL.Adresse
{
	public class AdressDokumente
	{
		readonly GEObueroModel model;
		public AdressDokumente
		(
			GEObueroModel model
		)
		{
			this.model = model;
		}


		public void DeleteFilestreamDataFromVorgänge
		(
			IQueryable<GBAdresse> adressen,
			int userId
		)
		{
			// The join, filters and projection stay one query until ToArray runs it.
			var dokumentIDs = model.GBVorgang
				.Join
				(
					adressen,
					vorgang => vorgang.C_Adresse,
					adresse => adresse.ID,
					(vorgang, adresse) => new { vorgang, adresse }
				)
				.Where(h => h.vorgang.C_Adresse.HasValue && h.vorgang.GBAuftrag == null && h.vorgang.GBDokument != null)
				.Select(h => h.vorgang)
				.Where(o => o.C_Dokument != null)
				.Select(o => o.C_Dokument.Value)
				.ToArray();

			new Dokumente(model).DeleteDataFromDocument(dokumentIDs, userId);
		}
	}
}
