/*
 * Every public method passes its deletion step as a lambda to Run. Run opens a TransactionScope
 * and a new GEObueroModel, narrows the requested IDs through GetFilteredAdressen, and hands the
 * step both the remaining IDs and a query over their GBAdresse rows. The Z.EntityFramework.Plus
 * Delete and Update calls run as set-based statements at once, so they share the ambient
 * transaction instead of waiting for SaveChanges.
 */
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.DAL.Adresse;
using VELVORA.GEObüro.Domain;
using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL
{
	/// <summary>
	/// Deletes addresses or parts of their data, each step in its own transaction. Addresses of
	/// employees, of the office's firms and of orders that are not archived are left out; every step
	/// returns the number of addresses it worked on.
	/// </summary>
	public class AdressenLöscher
	{
		private readonly int userId;

		public AdressenLöscher(IUserCommunicator user, int userId)
		{
			this.userId = userId;
		}

		/// <summary>
		/// The excluded IDs are gathered in one query and cut down to the requested ones. Except
		/// also drops duplicates, so {1, 1, 2, 3}, where 2 is an employee address, gives {1, 3}.
		/// </summary>
		private int[] GetFilteredAdressen(GEObueroModel db, int[] adressIds)
		{
			var mitarbeiter = db.GBMitarbeiter.Select(m => m.C_Adresse)
				.Concat(db.GBMitarbeiter.Where(m => m.C_Adresse_Niederlassung.HasValue).Select(m => m.C_Adresse_Niederlassung.Value));
			var büro = db.GBFirma.Select(f => f.C_Adresse);
			var offeneAufträge = db.GBAuftragAdresse.Where(a => !a.GBAuftrag.archiviert).Select(a => a.C_Adresse);
			var ausgeschlossen = mitarbeiter.Concat(büro).Concat(offeneAufträge)
				.Where(id => adressIds.Contains(id))
				.Distinct()
				.ToList();
			return adressIds.Except(ausgeschlossen).ToArray();
		}

		public int DeleteAdressen(int[] adressIds)
		{
			return Run(adressIds, (db, ids, adressen) =>
			{
				new Vorgänge(db).Delete(adressen, false, userId);
				// This runs only after the Vorgänge are gone, because a document that a Vorgang
				// still points to is not removed.
				new Dokumente(db).DeleteUnreferred(userId);
				db.GBAuftragAdresse.Where(a => ids.Contains(a.C_Adresse)).Delete();
				db.GBAuftragAdresseInfo.Where(a => ids.Contains(a.C_Adresse)).Delete();
				// Print list entries stay and only lose their address.
				db.GBDruckliste.Where(d => d.C_Adresse.HasValue && ids.Contains(d.C_Adresse.Value))
					.Update(d => new GBDruckliste() { C_Adresse = null });
				db.GBAdresseKommunikation.Where(k => ids.Contains(k.C_Adresse)).Delete();
				db.GBAdresseUserdaten.Where(u => ids.Contains(u.C__Adresse)).Delete();
				// This is skipped when there are no IDs, because IN () is not valid SQL; otherwise
				// ids {5, 9} give IN (@p0,@p1).
				if (ids.Length > 0)
				{
					var parameters = ids.Select((id, i) => new SqlParameter("@p" + i, id)).ToArray();
					db.Database.ExecuteSqlCommand(
						$"DELETE GBAdresseWortIndex WHERE #Adresse IN ({string.Join(",", parameters.Select(p => p.ParameterName))})",
						parameters);
				}
				// The addresses go last, after the rows that point to them.
				adressen.Delete();
			});
		}

		public int DeleteRechnungenFrom(int[] adressIds)
		{
			return Run(adressIds, (db, ids, adressen) => new AdressRechnungen(db).Delete(adressen, userId));
		}

		public int DeleteVorgängeFrom(int[] adressIds, bool nurVorgängeOhneAuftrag)
		{
			return Run(adressIds, (db, ids, adressen) =>
			{
				new Vorgänge(db).Delete(adressen, nurVorgängeOhneAuftrag, userId);
				new Dokumente(db).DeleteUnreferred(userId);
			});
		}

		public int DeleteDokumenteFrom(int[] adressIds)
		{
			return Run(adressIds, (db, ids, adressen) => new AdressDokumente(db).DeleteFilestreamDataFromVorgänge(adressen, userId));
		}

		public int DeleteAdressNotizenFrom(int[] adressIds)
		{
			return Run(adressIds, (db, ids, adressen) => new Adressen(db).DeleteNotizen(adressen));
		}

		public int DeleteAdressExtrasFrom(int[] adressIds)
		{
			return Run(adressIds, (db, ids, adressen) => new Adressen(db).DeleteExtras(adressen));
		}

		private int Run(int[] adressIds, System.Action<GEObueroModel, int[], IQueryable<GBAdresse>> step)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					var ids = GetFilteredAdressen(db, adressIds);
					step(db, ids, db.GBAdresse.Where(adresse => ids.Contains(adresse.ID)));
					db.SaveChanges();
					// If the step or SaveChanges throws, Complete is never reached, and disposing
					// the scope rolls every step back.
					scope.Complete();
					// The count is that of the filtered, distinct IDs, not of deleted rows.
					return ids.Length;
				}
			}
		}
	}
}
