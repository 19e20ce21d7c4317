/*
 * Clears either the personal and payment fields or the notes of every address that a query
 * matches. It uses Z.EntityFramework.Plus batch updates, which run in the database without loading
 * the entities.
 */
using System.Linq;

using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.IO;

using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL.Adresse
{
	public class Adressen
	{
		readonly GEObueroModel model;
		public Adressen
		(
			GEObueroModel model
		)
		{
			this.model = model;
		}


		public void DeleteExtras
		(
			IQueryable<GBAdresse> adressen
		)
		{
			// Only the listed columns become null. Name, address and all other columns keep their
			// values.
			adressen.Update(o => new GBAdresse
			{
				GebName = null,
				GebOrt = null,
				GebDatum = null,

				Kundennummer = null,
				C_Konto = null,
				C_Konto_Kreditor = null,
				C_Stundensatz = null,
				Kontonr = null,
				C_BLZ = null,
				SEPASignature = null,
				B2B = null,

				Kreditrahmen = null,

				Bemerkung = null,
			});
		}
		public void DeleteNotizen
		(
			IQueryable<GBAdresse> adressen
		)
		{
			adressen.Update(o => new GBAdresse
			{
				Notizen = null,
			});
		}
	}
}
