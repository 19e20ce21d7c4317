/*
 * Deletes Aufträge (orders) together with their Abschnitte (sub-orders marked as sections) and the
 * rows that depend on them, either all at once or one category at a time. Before any step changes
 * anything, each Auftrag is checked through a recursive invoice query. It is dropped from the step
 * if one of its invoices was credited into an invoice of an Auftrag outside the given set, or if
 * one of its invoices took in such a credit. Most category methods come in pairs: one opens its
 * own TransactionScope and context, the other runs inside the caller's context and transaction.
 * The full delete calls the context-taking overloads in a fixed order, so that the Auftrag rows go
 * last.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.DAL.Auftrag;
using VELVORA.GEObüro.DAL.Enums;
using VELVORA.GEObüro.Domain;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL
{
	public class AuftragLöscher
	{
        /// <summary>
        /// Used for the raw recursive invoice query and for the connection handed to
        /// AuftragsDokumente.
        /// </summary>
        private readonly IDbConnector connector;
        /// <summary>
        /// Read once in the constructor; DeleteSchätzung writes it into every reset Auftrag.
        /// </summary>
        private readonly int defaultStundensatzId;
        private readonly int userId;
        /// <summary>
        /// Cache from Auftrag id to its linked Auftrag ids, filled by
        /// GetZusammenhängendeAufträgeFor. It is never cleared, so it reflects the database as it
        /// was when each id was first looked up during this instance's lifetime.
        /// </summary>
        private Dictionary<int, int[]> zusammenhangMitAufträgen = new Dictionary<int, int[]>();

        public AuftragLöscher(IDbConnector connector, StundensatzManager stundensatzManager, int userId)
        {
            this.userId = userId;
            this.defaultStundensatzId = stundensatzManager.GetDefaultStundensatzId();
            this.connector = connector;
        }

        /// <summary>
        /// Returns every Auftrag reachable by following the angerechnet_in links of invoices,
        /// starting from the given Auftrag. The result includes the Auftrag itself whenever it has
        /// at least one credited invoice, and it is empty when it has none. Each id hits the
        /// database once per instance and is served from the cache after that.
        /// </summary>
        private int[] GetZusammenhängendeAufträgeFor(int auftragsId)
        {
            if (zusammenhangMitAufträgen.TryGetValue(auftragsId, out int[] ids))
            {
                return ids;
            }

            var zusammenhängendeAufträge = new List<int> { };
            // The anchor takes the given Auftrag's invoices that are credited into another
            // invoice. The recursive part adds the invoice each row points to, and so on along the
            // chain. The final select collects the distinct Aufträge owning any invoice on those
            // chains.
            string query = @"
;WITH cte (ID, [#Rechnung#angerechnet_in], [#Auftrag]) AS
(
	SELECT a.id, a.#Rechnung#angerechnet_in, v1.#Auftrag
	FROM GBRechnung AS a
	inner join GBVorgang as v1 on a.#Vorgang = v1.ID
	where v1.#Auftrag = ? and a.#Rechnung#angerechnet_in is not null
	UNION ALL

	SELECT b.id, b.#Rechnung#angerechnet_in, v2.#Auftrag
	FROM GBRechnung AS b
	inner join GBVorgang v2 on b.#Vorgang = v2.ID
	INNER JOIN cte AS c
		ON c.#Rechnung#angerechnet_in = b.id
)
select distinct(#Auftrag) from cte
";

            DataTable result = new DataTable();
            using (var dataAdapter = connector.CreateDataAdapter(query))
            {
                // The query has a single positional placeholder, so the value is bound by position
                // rather than by the parameter name.
                dataAdapter.SelectCommand.Parameters.AddWithValue("@auftragsId", auftragsId);
                dataAdapter.Fill(result);
            }
            foreach (DataRow row in result.Rows)
            {
                zusammenhängendeAufträge.Add((int)row["#Auftrag"]);
            }
            var res = zusammenhängendeAufträge.ToArray(); ;
            zusammenhangMitAufträgen.Add(auftragsId, res);
            return res;
        }

        /// <summary>
        /// Finds only direct children that have an Abschnitt value; grandchildren are not followed.
        /// </summary>
        private int[] GetAbschnittIdsFor(GEObueroModel db, int auftragsId)
        {
            return db.GBAuftrag.Where(auftrag => auftrag.C_Auftrag_Hauptauftrag == auftragsId && auftrag.Abschnitt != null).Select(auftrag => auftrag.ID).ToArray();
        }

        /// <summary>
        /// Keeps an id only when every Auftrag it is linked to is also in the input. For example,
        /// with input {1, 2}, where 1 links to {1, 3} and 2 links to nothing, the result is {2}:
        /// Auftrag 3 is outside the set. An Auftrag with no credited invoices always passes. Input
        /// order and duplicates are preserved.
        /// </summary>
        public int[] GetFilteredAufträge(int[] auftragsIds)
        {
            var filteredAuftragsIds = new List<int> { };
            foreach (int auftragsId in auftragsIds)
            {
                if (GetZusammenhängendeAufträgeFor(auftragsId).Count(o => !auftragsIds.Contains(o)) == 0)
                {
                    filteredAuftragsIds.Add(auftragsId);
                }
            }
            return filteredAuftragsIds.ToArray();
        }

        /// <summary>
        /// Opens a short-lived context only for this read.
        /// </summary>
        public int[] GetAbschnittIdsFor(int[] auftragIds)
        {
            using (var db = new GEObueroModel())
            {
                return GetAbschnittIdsFor(db, auftragIds);
            }
        }
        /// <summary>
        /// Concatenates the Abschnitte of each given Auftrag; nothing is deduplicated, so the
        /// result can hold repeated ids.
        /// </summary>
        public int[] GetAbschnittIdsFor(GEObueroModel db, int[] auftragIds)
        {
            var abschnittIds = new List<int> { };
            foreach (int auftragId in auftragIds)
            {
                int[] tempAbschnittIds = GetAbschnittIdsFor(db, auftragId);
                abschnittIds.AddRange(tempAbschnittIds);
            }

            return abschnittIds.ToArray();
        }

        /// <summary>
        /// Runs the full delete in one transaction. If any step throws, Complete is never reached
        /// and the whole scope is rolled back, including the batch statements that already ran.
        /// </summary>
        public void DeleteAufträge(int[] auftragIds)
        {
            // This first filtering happens outside the transaction and fills the cache for the
            // top-level ids.
            int[] filteredAufträge = GetFilteredAufträge(auftragIds);

            using (var scope = new TransactionScope())
            {
                using (var db = new GEObueroModel())
                {
                    // Abschnitte are gathered only for Aufträge that passed the filter. Each step
                    // below filters this combined list again, so an Abschnitt whose invoices link
                    // outside the set is skipped even though its parent is deleted.
                    int[] aufträgeUndAbschnitteIds = filteredAufträge.Concat(GetAbschnittIdsFor(db, filteredAufträge)).ToArray();

                    // Dependent data goes first. Passing true deletes the documents outright
                    // instead of only their filestream data.
                    DeleteDokumente(db, aufträgeUndAbschnitteIds, true);
                    // A null Vorgangsart is passed on unchanged to Vorgänge.Delete.
                    DeleteVorgänge(db, aufträgeUndAbschnitteIds, null);
                    DeleteFlurstücke(db, aufträgeUndAbschnitteIds);
                    // With alle, addresses are removed regardless of their Anonym flag.
                    DeleteAdressen(db, aufträgeUndAbschnitteIds, AdressenLöschenTyp.alle);
                    DeleteAuftragslisten(db, aufträgeUndAbschnitteIds);
                    DeleteStunden(db, aufträgeUndAbschnitteIds);
                    DeleteNebenkosten(db, aufträgeUndAbschnitteIds, true);
                    DeleteBemerkungen(db, aufträgeUndAbschnitteIds, BemerkungenLöschenTyp.alleBemerkungsfelder);
                    DeleteSchätzung(db, aufträgeUndAbschnitteIds);
                    DeleteAktenwanderung(db, aufträgeUndAbschnitteIds);
                    DeleteRechnungsansätze(db, aufträgeUndAbschnitteIds);
                    DeleteTermine(db, aufträgeUndAbschnitteIds);
                    DeleteStammdaten(db, aufträgeUndAbschnitteIds);
                    // The remaining steps work on Auftrag rows directly. The deferred query below
                    // is re-run by each step that joins against it, so it has to stay valid until
                    // the Aufträge themselves are deleted.
                    int[] gefilterteAufträgeUndAbschnitteIds = GetFilteredAufträge(aufträgeUndAbschnitteIds);
                    var aufträge = GetAufträge(gefilterteAufträgeUndAbschnitteIds, db);
                    // Uses the combined list filtered again, like the steps above.
                    DeleteKaufartikel(gefilterteAufträgeUndAbschnitteIds, db);
                    // Detaching child Aufträge that are not deleted must happen before the parents
                    // are removed, or they would still point at deleted rows.
                    RemoveHauptauftragBeiUnteraufträgen(db, aufträge);
                    RemoveAuftragFromDrucklistenEinträgen(db, aufträge);
                    DeleteDienstreise(db, aufträge);
                    DeleteRechnungstexte(db, aufträge);
                    // Must stay last: every step above joins against this same query, which would
                    // match nothing once these rows are gone.
                    DeleteAufträge(aufträge);

                    // The batch Delete and Update calls from Z.EntityFramework.Plus execute
                    // immediately. SaveChanges only persists whatever is still tracked in the
                    // context.
                    db.SaveChanges();
                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Batch delete executed straight in the database; no entities are loaded.
        /// </summary>
        private void DeleteAufträge(IQueryable<GBAuftrag> aufträge)
        {
            aufträge.Delete();
        }

        private void DeleteRechnungstexte(GEObueroModel db, IQueryable<GBAuftrag> aufträge)
        {
            db.GBRechnungstext.Join(aufträge, rechnungstext => rechnungstext.C_Auftrag, auftrag => auftrag.ID, (rechnungstext, auftrag) => rechnungstext)
                .Delete();
        }

        private void DeleteDienstreise(GEObueroModel db, IQueryable<GBAuftrag> aufträge)
        {
            // Kept as a deferred query so the next statement can join against it before the
            // Dienstreisen themselves are removed.
            var dienstreisen = db.GBDienstreise.Join(aufträge, dienstreise => dienstreise.C_Auftrag, auftrag => auftrag.ID, (dienstreise, auftrag) => dienstreise);
            // Participant rows are deleted first because they reference the Dienstreise rows
            // deleted next.
            db.GBDienstreiseMitarbeiter.Join(dienstreisen, mitarbeiter => mitarbeiter.C_Dienstreise, dienstreise => dienstreise.ID, (mitarbeiter, dienstreise) => mitarbeiter)
                .Delete();
            dienstreisen.Delete();
        }

        private void RemoveAuftragFromDrucklistenEinträgen(GEObueroModel db, IQueryable<GBAuftrag> aufträge)
        {
            // Print-list entries stay in place; only their Auftrag reference is cleared.
            db.GBDruckliste.Join(aufträge, drucklistenEintrag => drucklistenEintrag.C_Auftrag, auftrag => auftrag.ID, (drucklistenEintrag, auftrag) => drucklistenEintrag)
                .Update(o => new GBDruckliste() { C_Auftrag = null });
        }

        private void RemoveHauptauftragBeiUnteraufträgen(GEObueroModel db, IQueryable<GBAuftrag> aufträge)
        {
            // Selects every Auftrag whose Hauptauftrag is in the set and clears that reference.
            // This also touches Abschnitte that are about to be deleted anyway.
            db.GBAuftrag.Join(aufträge, subauftrag => subauftrag.C_Auftrag_Hauptauftrag, auftrag => auftrag.ID, (subauftrag, auftrag) => subauftrag)
                .Update(o => new GBAuftrag() { C_Auftrag_Hauptauftrag = null });
        }

        private void DeleteKaufartikel(int[] aufträgeUndAbschnitteIds, GEObueroModel db)
        {
            db.C_GBKaufartikel.Where(o => aufträgeUndAbschnitteIds.Contains(o.C_Auftrag)).Delete();
        }

        /// <summary>
        /// Returns a deferred query, so callers see the rows that match at the moment each of them
        /// runs.
        /// </summary>
        private IQueryable<GBAuftrag> GetAufträge(int[] aufträgeUndAbschnitteIds, GEObueroModel db)
        {
            return db.GBAuftrag.Where(auftrag => aufträgeUndAbschnitteIds.Contains(auftrag.ID));
        }


        /// <summary>
        /// Self-contained variant: its own scope and context, committed before returning.
        /// </summary>
        public int DeleteStammdaten(int[] auftragsIds)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DeleteStammdaten(db, auftragsIds);
					scope.Complete();
					return result;
				}
			}
		}	

		/// <summary>
		/// Returns the number of Aufträge that passed the filter, not the number of rows deleted;
		/// the same holds for every other category method here.
		/// </summary>
		public int DeleteStammdaten(GEObueroModel db, int[] auftragsIds)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            var aufträge = db.GBAuftrag.Where(auftrag => auftragsIds.Contains(auftrag.ID));
			var stammdaten = new Stammdaten(db);
			stammdaten.Delete(aufträge);
			return auftragsIds.Length;
		}

		public int DeleteVorgänge(int[] auftragsIds, int? vorgangsartId)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DeleteVorgänge(db, auftragsIds, vorgangsartId);
					scope.Complete();
					return result;
				}
			}
		}

		/// <summary>
		/// After the Vorgänge are removed, documents that nothing refers to any more are cleaned up
		/// for the same user id.
		/// </summary>
		public int DeleteVorgänge(GEObueroModel db, int[] auftragsIds, int? vorgangsartId)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            var aufträge = db.GBAuftrag.Where(auftrag => auftragsIds.Contains(auftrag.ID));
            var vorgänge = new Vorgänge(db);
			vorgänge.Delete(aufträge, userId, vorgangsartId);

            var dokumente = new Dokumente(db);
            dokumente.DeleteUnreferred(userId);

            return auftragsIds.Length;
		}

		public int DeleteFlurstücke(int[] auftragsIds)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DeleteFlurstücke(db, auftragsIds);
					scope.Complete();
					return result;
				}
			}
		}

		/// <summary>
		/// Removes the Gemarkung link rows of the Aufträge.
		/// </summary>
		public int DeleteFlurstücke(GEObueroModel db, int[] auftragsIds)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            db.GBAuftragGemarkung.Where(o => auftragsIds.Contains(o.C_Auftrag)).Delete();

            return auftragsIds.Length;
		}

		public int DeleteAdressen(int[] auftragsIds, AdressenLöschenTyp typ)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DeleteAdressen(db, auftragsIds, typ);
					scope.Complete();
					return result;
				}
			}
		}

		public int DeleteAdressen(GEObueroModel db, int[] auftragsIds, AdressenLöschenTyp typ)
		{
            // With nurAnonymisierte, only links to addresses flagged Anonym are removed; any other
            // type value removes all address links. Both the address table and the address-info
            // table use the same condition.
            auftragsIds = GetFilteredAufträge(auftragsIds);

            var aufträge = db.GBAuftrag.Where(auftrag => auftragsIds.Contains(auftrag.ID));
			db.GBAuftragAdresse.Where(auftragAdresse => aufträge.Contains(auftragAdresse.GBAuftrag) && (typ != AdressenLöschenTyp.nurAnonymisierte || auftragAdresse.GBAdresse.Anonym == true)).Delete();
			db.GBAuftragAdresseInfo.Where(auftragAdresse => aufträge.Contains(auftragAdresse.GBAuftrag) && (typ != AdressenLöschenTyp.nurAnonymisierte || auftragAdresse.GBAdresse.Anonym == true)).Delete();

			return auftragsIds.Length;
		}

		public int DeleteAuftragslisten(int[] auftragsIds)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DeleteAuftragslisten(db, auftragsIds);
					scope.Complete();
					return result;
				}
			}
		}

		/// <summary>
		/// Unlike the batch steps, this loads the Aufträge that have at least one list and clears
		/// their list collections through change tracking, then saves at once.
		/// </summary>
		public int DeleteAuftragslisten(GEObueroModel db, int[] auftragsIds)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            var auftraege = db.GBAuftrag.Where(auftrag => auftrag.GBAuftragsliste.Count > 0 && auftragsIds.Contains(auftrag.ID)).ToList();
			foreach (var aufträge in auftraege)
			{
				aufträge.GBAuftragsliste.Clear();
			}

			db.SaveChanges();
			return auftragsIds.Length;
		}

		public int DeleteStunden(int[] auftragsIds)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DeleteStunden(db, auftragsIds);
					scope.Complete();
					return result;
				}
			}
		}

		public int DeleteStunden(GEObueroModel db, int[] auftragsIds)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            // Time rows without an Auftrag are excluded explicitly, because C_Auftrag is nullable.
            db.GBTagezeile.Where(o => o.C_Auftrag.HasValue && auftragsIds.Contains(o.C_Auftrag.Value)).Delete();

			return auftragsIds.Length;
		}
		

		public int DeleteNebenkosten(int[] auftragsIds, bool buchungenLöschen)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DeleteNebenkosten(db, auftragsIds, buchungenLöschen);
					scope.Complete();
					return result;
				}
			}
		}

		/// <summary>
		/// The flag is passed through to AuftragsNebenkosten.Delete unchanged.
		/// </summary>
		public int DeleteNebenkosten(GEObueroModel db, int[] auftragsIds, bool buchungenLöschen)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            var aufträge = db.GBAuftrag.Where(auftrag => auftragsIds.Contains(auftrag.ID));
			var auftragsNebenkosten = new AuftragsNebenkosten(db);
			auftragsNebenkosten.Delete(aufträge, buchungenLöschen);
			return auftragsIds.Length;
		}

		public int DeleteBemerkungen(int[] auftragsIds, BemerkungenLöschenTyp typ)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DeleteBemerkungen(db, auftragsIds, typ);
					scope.Complete();
					return result;
				}
			}
		}

		/// <summary>
		/// Only the type nurRegisterkarte turns into true for AuftragsBemerkungen.Delete; every
		/// other type becomes false.
		/// </summary>
		public int DeleteBemerkungen(GEObueroModel db, int[] auftragsIds, BemerkungenLöschenTyp typ)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            var aufträge = db.GBAuftrag.Where(auftrag => auftragsIds.Contains(auftrag.ID));
			var auftragsBemerkungen = new AuftragsBemerkungen(db);
			auftragsBemerkungen.Delete(aufträge, typ == BemerkungenLöschenTyp.nurRegisterkarte);
			return auftragsIds.Length;
		}

		public int DeleteSchätzung(int[] auftragsIds)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DeleteSchätzung(db, auftragsIds);
					scope.Complete();
					return result;
				}
			}
		}

		/// <summary>
		/// Removes the estimates and then resets the Aufträge: the estimate address is cleared and
		/// the hourly rate goes back to the default read in the constructor.
		/// </summary>
		public int DeleteSchätzung(GEObueroModel db, int[] auftragsIds)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            db.GBSchätzung.Where(o => auftragsIds.Contains(o.C_Auftrag)).Delete();

            db.GBAuftrag
                .Where(o => auftragsIds.Contains(o.ID))
                .Update(o => new GBAuftrag()
                {
                    C_Adresse_Schätzung = null,
                    C_Stundensatz = defaultStundensatzId
                });
            return auftragsIds.Length;
        }

        public int DeleteGrafik(int[] auftragsIds)
        {
            using (var scope = new TransactionScope())
            {
                using (var db = new GEObueroModel())
                {
                    int result = DeleteGrafik(db, auftragsIds);
                    scope.Complete();
                    return result;
                }
            }
        }

        /// <summary>
        /// Only clears the WMSName column of the Aufträge; the full delete does not call this.
        /// </summary>
        public int DeleteGrafik(GEObueroModel db, int[] auftragsIds)
        {
            auftragsIds = GetFilteredAufträge(auftragsIds);

            db.GBAuftrag
                .Where(auftrag => auftragsIds.Contains(auftrag.ID))
                .Update(auftrag => new GBAuftrag() { WMSName = null });
            return auftragsIds.Length;
        }

        public int DeleteAktenwanderung(int[] auftragsIds)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DeleteAktenwanderung(db, auftragsIds);
					scope.Complete();
					return result;
				}
			}
		}

		/// <summary>
		/// Deletes the Lagerort history rows of the Aufträge.
		/// </summary>
		public int DeleteAktenwanderung(GEObueroModel db, int[] auftragsIds)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            db.GBLagerortHistorie.Where(o => auftragsIds.Contains(o.C_Auftrag)).Delete();
			return auftragsIds.Length;
		}

		public int DetachTermine(int[] auftragsIds)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DetachTermine(db, auftragsIds);
					scope.Complete();
					return result;
				}
			}
		}

		/// <summary>
		/// Detaches appointments through AuftragsTermine.Detach instead of deleting them; the full
		/// delete uses DeleteTermine.
		/// </summary>
		public int DetachTermine(GEObueroModel db, int[] auftragsIds)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            var aufträge = db.GBAuftrag.Where(auftrag => auftragsIds.Contains(auftrag.ID));
			var auftragsTermine = new AuftragsTermine(db);
			auftragsTermine.Detach(aufträge);
			return auftragsIds.Length;
		}

		/// <summary>
		/// This one exists only in the context-taking form, so it always runs in the caller's
		/// transaction.
		/// </summary>
		public int DeleteTermine(GEObueroModel db, int[] auftragsIds)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            var aufträge = db.GBAuftrag.Where(auftrag => auftragsIds.Contains(auftrag.ID));
			var auftragsTermine = new AuftragsTermine(db);
			auftragsTermine.Delete(aufträge);
			return auftragsIds.Length;
		}

		public int DeleteRechnungsansätze(int[] auftragsIds)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DeleteRechnungsansätze(db, auftragsIds);
					scope.Complete();
					return result;
				}
			}
		}

		public int DeleteRechnungsansätze(GEObueroModel db, int[] auftragsIds)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            var aufträge = db.GBAuftrag.Where(auftrag => auftragsIds.Contains(auftrag.ID));
			var auftragsRechnungsansätze = new AuftragsRechnungsansätze(db);
			auftragsRechnungsansätze.Delete(aufträge);
			return auftragsIds.Length;
		}

		public int DeleteDokumente(int[] auftragsIds, bool vorgängeLöschen)
		{
			using (var scope = new TransactionScope())
			{
				using (var db = new GEObueroModel())
				{
					int result = DeleteDokumente(db, auftragsIds, vorgängeLöschen);
					scope.Complete();
					return result;
				}
			}
		}

		/// <summary>
		/// The documents helper also gets the connector's raw connection. With vorgängeLöschen
		/// false, only the filestream data from the Vorgänge is removed, and the documents are not
		/// deleted.
		/// </summary>
		public int DeleteDokumente(GEObueroModel db, int[] auftragsIds, bool vorgängeLöschen)
		{
            auftragsIds = GetFilteredAufträge(auftragsIds);

            var aufträge = db.GBAuftrag.Where(auftrag => auftragsIds.Contains(auftrag.ID));
			var auftragsDokumente = new AuftragsDokumente(db, connector.Connection);
			if (vorgängeLöschen)
			{
				auftragsDokumente.Delete(aufträge, userId);
			}
			else
			{
				auftragsDokumente.DeleteFilestreamDataFromVorgänge(aufträge, userId);
			}
			return auftragsIds.Length;
		}
	}
}
