/*
 * Builds the SQL text and bindings for a business-book list of Aufträge with SqlKata. GetSelect
 * caches Vorgangsart ids by Kurzname, warns when a date range cannot be applied, then compiles the
 * query. The outer query reads subquery aa, which joins each GBAuftrag to its Auftragsart, to z
 * (one row per Auftrag with one MIN/MAX column per configured Vorgangsart) and optionally to ÖbVI,
 * Auftraggeber, Kostenträger and Flurstück data. Invoice sums (bb) and user-defined Auftrag
 * columns (cc) are left-joined onto aa. The Print flags choose which joins, columns and sort keys
 * appear, and DatumVon/DatumBis restrict z only in the 'Auftrag angelegt' mode.
 */
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.DAL.OleDb;
using System;
using System.Collections.Generic;
using System.Linq;
using SqlKata;

namespace VELVORA.GEObüro
{
	public class GeschäftsbuchQuery
	{
		/// <summary>
		/// Static, so the setting is shared by every instance; together with a Vorgangsart of id 1
		/// in the collection it switches z to the date-filtered Vorgang source.
		/// </summary>
		public static bool AuftragAngelegtAutomatik = true;

		private readonly VorgangsartRepository vorgangsartRepository;
		private readonly OleDbAuftragRepository auftragRepository;
		private readonly Action<string> showInfoMessage;
		private readonly VorgangsartCollection vorgangsartCollection;
		private readonly IAuftragFilter auftragFilter;
		/// <summary>
		/// Matched alongside id 1 in the date-filtered Vorgang source, but only when
		/// PrintAbschnitte is set.
		/// </summary>
		private readonly int vorgangAbschnittAngelegtId;

		public bool PrintAbschnitte { get; set; }
		public bool PrintRechnungsDaten { get; set; }
		public bool PrintKostentraeger { get; set; }
		public bool PrintAuftragUserdaten { get; set; }
		public DateTime? DatumVon { get; set; }
		/// <summary>
		/// Despite the name this is a DateTime: the lower bound is truncated to midnight so the
		/// whole first day counts with "&gt;=".
		/// </summary>
		private DateTime? DatumVonString => DatumVon?.Date;
		/// <summary>
		/// The upper bound moves to midnight of the following day and is compared with "&lt;", so a
		/// DatumBis of 15:30 still includes every Vorgang of that day.
		/// </summary>
		private DateTime? DatumBisString => DatumBis?.Date.AddDays(1);
		public DateTime? DatumBis { get; set; }
		public bool PrintAuftraggeber { get; set; }
		public bool PrintFlurstuecksDaten { get; set; }

		/// <summary>
		/// Filled by InitVorgangsartIds and kept across GetSelect calls; GetVorgangsartId throws
		/// for a Kurzname not added yet.
		/// </summary>
		private Dictionary<string, int> kurznameIdDict = new Dictionary<string, int>();

		public GeschäftsbuchQuery(
			VorgangsartRepository vorgangsartRepository,
			OleDbAuftragRepository auftragRepository,
			Action<string> showInfoMessage,
			VorgangsartCollection vorgangsartCollection,
			IAuftragFilter auftragFilter,
			int vorgangsartAbschnittAngelegtId)
		{
			vorgangAbschnittAngelegtId = vorgangsartAbschnittAngelegtId;
			this.auftragFilter = auftragFilter;
			this.vorgangsartCollection = vorgangsartCollection;
			this.showInfoMessage = showInfoMessage;
			this.auftragRepository = auftragRepository;
			this.vorgangsartRepository = vorgangsartRepository;
		}

		/// <summary>
		/// Order matters: ids must be cached before Verify and CreateQuery, since the 'angelegt'
		/// check and every CASE column read kurznameIdDict.
		/// </summary>
		public Tuple<string, List<object>> GetSelect()
		{
			InitVorgangsartIds();
			Verify();
			var sqlResult = CreateQuery().Compile();
			return new Tuple<string, List<object>>(sqlResult.RawSql, sqlResult.Bindings);
		}

		private void InitVorgangsartIds()
		{
			// Each Kurzname is looked up in the repository once; a duplicate Kurzname in the
			// collection reuses the first id.
			foreach (VorgangsartGeschäftsbuch vorgang in vorgangsartCollection)
			{
				if (!kurznameIdDict.ContainsKey(vorgang.Kurzname))
				{
					kurznameIdDict.Add(vorgang.Kurzname, vorgangsartRepository.GetIdFor(vorgang.Kurzname));
				}
			}
		}

		private void Verify()
		{
			// Uses the same condition as CreateVorgangsQuery, so the warning appears exactly when
			// a set date bound is left out of the query.
			if (!NurVorgängeAuftragAngelegtVerwenden() && (DatumVon.HasValue || DatumBis.HasValue))
			{
				showInfoMessage("Vorgangsart 'Auftrag angelegt' ist in Liste nicht vorhanden oder Automatik wurde deaktiviert. Filter für Datumsbereich wird ignoriert");
			}
		}

		private bool NurVorgängeAuftragAngelegtVerwenden()
		{
			// True only when the static switch is on and one of the listed Vorgangsarten resolved
			// to id 1, the id the date-filtered source matches in a.#Vorgangsart.
			return
				AuftragAngelegtAutomatik &&
				kurznameIdDict.Values.Contains(1);
		}

		private Query CreateQuery()
		{
			string[] arten_öbvis = GetVorgangsartKurznamenFürÖbVIs();

			Query query = new Query();
			AddSelect(query);
			AddFrom(arten_öbvis, query);
			AddOrderBy(query);

			return query;
		}

		private string[] GetVorgangsartKurznamenFürÖbVIs()
		{
			List<string> arten_öbvis = new List<string>();
			foreach (VorgangsartGeschäftsbuch art in vorgangsartCollection)
			{
				// GetSpaltenWert returns null for exactly these Kurzname-valued entries, so an
				// entry feeds either the ÖbVI join or a z column, never both.
				if (art.Kurzname.Length > 0 && art.Wert == VorgangsartGeschäftsbuch.WertEnum.Kurzname)
				{
					arten_öbvis.Add(art.Kurzname ?? "");
				}
			}

			return arten_öbvis.ToArray();
		}

		private void AddSelect(Query query)
		{
			query.Select("*");
			AddKostenträgerSpalte(query);
		}

		private void AddKostenträgerSpalte(Query query)
		{
			// The source column _#Adresse#Kostenträger exists in aa only when PrintKostentraeger
			// made AddSpalten select it.
			if (PrintKostentraeger)
			{
				// With invoice data the address on the invoice's Vorgang (bb) wins and the
				// Auftrag's Kostenträger is the fallback; bb is joined exactly when
				// PrintRechnungsDaten is set, so the reference resolves.
				if (PrintRechnungsDaten)
				{
					query.SelectRaw("isnull(bb._#Adresse,_#Adresse#Kostenträger) as #Adresse#Kostenträger");
				}
				else
				{
					query.Select("_#Adresse#Kostenträger as #Adresse#Kostenträger");
				}
			}
		}

		private void AddFrom(string[] arten_öbvis, Query query)
		{
			AddFromForAnzuzeigendeSpaltenAliasAa(arten_öbvis, query);
			AddLeftJoinForRechnungsdatumAliasBb(query);
			AddLeftJoinForAuftragsdatenAliasCc(query);
		}

		private void AddFromForAnzuzeigendeSpaltenAliasAa(string[] arten_öbvis, Query query)
		{
			Query subQuery = CreateQueryForAnzuzeigendeSpalten(arten_öbvis);
			query.From(subQuery, "aa");
		}

		/// <summary>
		/// The inner joins (ua, Auftragsart, z) decide which Aufträge appear at all; the left joins
		/// only add columns; the WHERE clauses then narrow by Abschnitt and the external Auftrag
		/// filter.
		/// </summary>
		private Query CreateQueryForAnzuzeigendeSpalten(string[] arten_öbvis)
		{
			Query anzuzeigendeSpaltenQuery = new Query();
			AddSelectForAnzuzeigendeSpalten(arten_öbvis, anzuzeigendeSpaltenQuery);
			anzuzeigendeSpaltenQuery.From("GBAuftrag");

			AddInnerJoinForAufträgeUndDerenAbschnitte(anzuzeigendeSpaltenQuery);
			AddInnerJoinForGBAuftragsArt(anzuzeigendeSpaltenQuery);
			AddJoinsForGBVorgang(anzuzeigendeSpaltenQuery);
			AddLeftJoinsForÖbVIVorgänge(arten_öbvis, anzuzeigendeSpaltenQuery);

			AddLeftJoinForAuftraggeber(anzuzeigendeSpaltenQuery);
			AddLeftJoinForKostenträger(anzuzeigendeSpaltenQuery);
			AddLeftJoinForFlurstücke(anzuzeigendeSpaltenQuery);

			AddWhereForKeineAbschnitte(anzuzeigendeSpaltenQuery);
			AddWhereForAuftragsfilter(anzuzeigendeSpaltenQuery);

			return anzuzeigendeSpaltenQuery;
		}


		private void AddJoinsForGBVorgang(Query query)
		{
			var subQuery = CreateQueryForLetztenVorgangJeVorgangsartUndAuftrag();

			// Inner join: an Auftrag with no row in z is dropped, which is how the date range
			// takes effect when only 'angelegt' Vorgänge are used.
			query.Join(subQuery.As("z"), j1 => j1.On("z.__#Auftrag", "GBAuftrag.ID"), "inner join");
		}

		private void AddInnerJoinForGBAuftragsArt(Query auftragsArtQuery)
		{
			// Inner join drops Aufträge whose #Auftragsart has no GBAuftragsArt row.
			auftragsArtQuery.Join("GBAuftragsArt", "GBAuftragsart.ID", "GBAuftrag.#Auftragsart", "=", "inner join");
		}

		private void AddInnerJoinForAufträgeUndDerenAbschnitte(Query auftragsArtQuery)
		{
			// Every Auftrag matches itself through ua.id, plus each child with an Abschnitt that
			// names it as Hauptauftrag, since AND binds before OR in the ON clause. No ua column
			// is selected, so Distinct folds these extra rows back together.
			auftragsArtQuery.Join("GBAuftrag as ua", join =>
				join.On("gbauftrag.id", "ua.#auftrag#hauptauftrag").WhereNotNull("ua.abschnitt").Or()
					.On("gbauftrag.id", "ua.id"), "inner join");
		}

		private string AddSelectForAnzuzeigendeSpalten(string[] arten_öbvis, Query anzuzeigendeSpaltenQuery)
		{
			// Distinct also covers the z, ÖbVI, address and Flurstück columns that AddSpalten adds
			// afterwards.
			anzuzeigendeSpaltenQuery
				.Select(
					"GBAuftrag.Nummer as _Nummer",
					"GBAuftrag.Abschnitt as _Abschnitt",
					"GBAuftrag.ID as #Auftrag",
					"GBAuftrag.#Auftragsart").Distinct();
			AddSpalten(arten_öbvis, anzuzeigendeSpaltenQuery, out string öbvi);
			return öbvi;
		}

		private void AddWhereForKeineAbschnitte(Query query)
		{
			// Without Abschnitte only Aufträge whose Abschnitt is NULL remain.
			if (!PrintAbschnitte)
			{
				query.WhereNull("gbauftrag.abschnitt");
			}
		}

		private void AddOrderBy(Query query)
		{
			// An Auftrag can carry several bb rows, one per invoice group, so Rechnungsdatum
			// orders them within the Auftrag.
			query.OrderBy("aa._Nummer");
			if (PrintAbschnitte)
			{
				query.OrderBy("aa._Abschnitt");
			}

			if (PrintRechnungsDaten)
			{
				query.OrderBy("bb.Rechnungsdatum");
			}
		}

		private void AddLeftJoinForAuftragsdatenAliasCc(Query query)
		{
			if (PrintAuftragUserdaten)
			{
				AddLeftJoinAuftragUserdaten(query);
			}
		}

		private void AddLeftJoinForRechnungsdatumAliasBb(Query query)
		{
			if (PrintRechnungsDaten)
			{
				AddLeftJoinRechnungsdatum(query);
			}
		}

		private void AddLeftJoinRechnungsdatum(Query query)
		{
			Query subQuery = CreateJoinQueryRechnungsdatum();
			// Left join: an Auftrag repeats once per invoice group; one without any gets NULL
			// invoice columns.
			query.LeftJoin(subQuery.As("bb"), j => j.On("aa.#Auftrag", "bb._ID1"));
		}

		private Query CreateJoinQueryRechnungsdatum()
		{
			// Groups per Auftrag, invoice, and the address and remark of the booking's Vorgang;
			// each CASE picks bookings by rv.#Vorgangsart below 4 or from 4 and by #Buchungsart.
			// Negating Betrag turns a Betrag of -250 into 250 in the sum, and a sum of zero is
			// reported as NULL in the two conditional columns.
			var rechnungsQuery = new Query()
				.Select("GBAuftrag.Nummer as _Nummer1")
				.Select("GBAuftrag.ID as _ID1")
				.Select("GBRechnung.Datum as Rechnungsdatum")
				.Select("rv.#Adresse as _#Adresse")
				.Select("GBRechnung.Nummer as Rechnung")
				.SelectRaw("sum(case when rv.#Vorgangsart>=4 and #Buchungsart between 0 and 200 then Betrag else 0 end) Rechnungsbetrag")
				.SelectRaw(@"case when sum(case when rv.#Vorgangsart<4 and #Buchungsart=-1 then -Betrag else 0 end) = 0 
							then 
								null 
							else 
								sum(case when rv.#Vorgangsart<4 and #Buchungsart=-1 then -Betrag else 0 end) end [Vorschuss_erh.]")
				.SelectRaw(@"case when sum(case when rv.#Vorgangsart>=4 and #Buchungsart=-1 then -Betrag else 0 end) = 0 
							then 
								null 
							else 
								sum(case when rv.#Vorgangsart>=4 and #Buchungsart=-1 then -Betrag else 0 end) end Zahlungsbetrag")
				.SelectRaw(@"
						MIN(case when rv.#Vorgangsart>=4 and #Buchungsart=-1 THEN gbbuchung.Datum ELSE NULL END) Zahlungsdatum")
				.SelectRaw(@"rv.Bemerkung AS Rechnungsbemerkung")
				.From("GBAuftrag")
				.Join("GBRechnung", "GBRechnung.#Auftrag", "GBAuftrag.id", "=", "inner join")
				.LeftJoin("GBBuchung", "#Rechnung", "GBRechnung.ID")
				.LeftJoin("GBVorgang as rv", "#Vorgang", "rv.id")
				.GroupBy("GBAuftrag.Nummer", "GBAuftrag.ID", "GBRechnung.Datum", "rv.#Adresse")
				.GroupByRaw("rv.Bemerkung")
				.GroupBy("GBRechnung.Nummer");

			// Groups whose three sums are all zero are dropped, so an invoice without matching
			// bookings yields no bb row.
			rechnungsQuery.HavingRaw(@"
				sum(
					case when rv.#Vorgangsart>=4 and #Buchungsart between 0 and 200 then Betrag else 0 end) !=0
					or sum(case when rv.#Vorgangsart<4 and #Buchungsart=-1 then -Betrag else 0 end) !=0
					or sum(case when rv.#Vorgangsart>=4 and #Buchungsart=-1 then -Betrag else 0 end) !=0
");
			return rechnungsQuery;
		}

		private void AddGroupByForAnzuzeigendeSpalten(Query query, string öbvi)
		{
			query.GroupBy(
				"GBAuftrag.Nummer",
				"GBAuftrag.Abschnitt",
				"GBAuftrag.ID",
				"GBAuftrag.#Auftragsart",
				öbvi.Split()[0]);

			if (PrintAuftraggeber)
			{
				query.GroupBy("Auftraggeber.#Adresse");
			}

			if (PrintKostentraeger)
			{
				query.GroupBy("Kostenträger.#Adresse");
			}

			if (PrintFlurstuecksDaten)
			{
				query.GroupBy("#Gemarkung", "Schlüssel", "Flur", "Flurstück");
			}
		}

		private void AddWhereForAuftragsfilter(Query query)
		{
			// The filter expression is inserted as raw SQL against GBAuftrag.ID and ANDed with the
			// other WHERE conditions.
			var filterAblauf = auftragFilter.GetAuftragFilterExpression("GBAuftrag.ID", true, false);
			query.WhereRaw(filterAblauf);
		}

		private void AddLeftJoinForFlurstücke(Query query)
		{
			if (PrintFlurstuecksDaten)
			{
				// g contributes at most one row per Auftrag, the GBAuftragGemarkung row with the
				// lowest ID.
				Query subQuery = CreateQueryForAuftragMitErstemFLurstück();
				query.LeftJoin(subQuery.As("g"), j => j.On("g.#Auftrag", "GBAuftrag.ID"));
			}
		}

		private Query CreateQueryForAuftragMitErstemFLurstück()
		{
			// The inner join to gg keeps only that lowest-ID row; the left join adds Schlüssel and
			// yields NULL when no GBGemarkung matches.
			return new Query()
				.Select("g.*", "Schlüssel")
				.FromRaw("GBAuftragGemarkung g")
				.Join(CreateQueryForErsteGemarkungEinesAuftrags().As("gg"), j => j.On("g.ID", "gg.id"),
					"inner join")
				.LeftJoin("GBGemarkung", "GBGemarkung.ID", "g.#Gemarkung");
		}

		private Query CreateQueryForErsteGemarkungEinesAuftrags()
		{
			// Reduces each Auftrag to its smallest id, e.g. rows 12, 15 and 19 give 12.
			return new Query("GBAuftragGemarkung")
				.SelectRaw("MIN(id) id")
				.GroupBy("#Auftrag");
		}

		private void AddLeftJoinForKostenträger(Query query)
		{
			if (PrintKostentraeger)
			{
				var kostenträgerQuery = CreateKostenträgerQuery();
				query.LeftJoin(kostenträgerQuery.As("Kostenträger"), j => j.On("Kostenträger.#Auftrag", "GBAuftrag.ID"));
			}
		}

		private Query CreateKostenträgerQuery()
		{
			// Adresstyp 4 rows count for their own Auftrag and, for an Auftrag with an Abschnitt,
			// also those of its Hauptauftrag (AND binds before OR). Grouping by Auftrag with
			// min(#Adresse) leaves one address, e.g. own 40 and Hauptauftrag 17 give 17.
			return new Query("GBAuftragAdresse")
				.SelectRaw("distinct gbauftrag.ID #auftrag, min(#Adresse) #Adresse ")
				.Join("GBAuftrag", join =>
					join.On("#Auftrag", "GBAuftrag.ID").OrOn("#Auftrag", "GBAuftrag.#Auftrag#Hauptauftrag")
						.WhereNotNull("GBAuftrag.Abschnitt"))
				.WhereRaw("#Adresstyp=4").GroupBy("gbauftrag.ID");
		}

		private void AddLeftJoinForAuftraggeber(Query anzuzeigendeSpaltenQuery)
		{
			if (PrintAuftraggeber)
			{
				var auftraggeberQuery = CreateAuftraggeberQuery();
				anzuzeigendeSpaltenQuery.LeftJoin(auftraggeberQuery.As("Auftraggeber"),
					j => j.On("Auftraggeber.#Auftrag", "GBAuftrag.ID"));
			}
		}

		private Query CreateAuftraggeberQuery()
		{
			// Same construction as CreateKostenträgerQuery, restricted to Adresstyp 1.
			return new Query("GBAuftragAdresse")
				.SelectRaw("distinct gbauftrag.ID #auftrag, min(#Adresse) #Adresse ")
				.Join("gbauftrag", join =>
					join.On("#Auftrag", "GBAuftrag.ID").OrOn("#Auftrag", "GBAuftrag.#Auftrag#Hauptauftrag")
						.WhereNotNull("GBAuftrag.Abschnitt"))
				.WhereRaw("#Adresstyp=1")
				.GroupBy("gbauftrag.id");
		}

		private void AddLeftJoinsForÖbVIVorgänge(string[] arten_öbvis, Query anzuzeigendeSpaltenQuery)
		{
			// AddSpalten tests the same Length to choose between the ÖbVI name and the responsible
			// Mitarbeiter, so both places must stay in step.
			if (arten_öbvis.Length > 0)
			{
				var inKurznameQuery = CreateVorgangsartQueryForKurznamen(arten_öbvis);

				AddLeftJoinÖbVIVorgang(anzuzeigendeSpaltenQuery, inKurznameQuery);
				AddLeftJoinÖbVIVorgangsart(anzuzeigendeSpaltenQuery);
			}
		}

		private void AddLeftJoinÖbVIVorgangsart(Query anzuzeigendeSpaltenQuery)
		{
			anzuzeigendeSpaltenQuery.LeftJoin("GBVorgangsart as öbviart", "öbvi.#Vorgangsart", "öbviart.ID");
		}

		private void AddLeftJoinÖbVIVorgang(Query anzuzeigendeSpaltenQuery, Query inKurznameQuery)
		{
			// The Vorgangsart restriction sits in the ON clause, so Aufträge without such a
			// Vorgang keep their row with a NULL name; several matching Vorgänge of differently
			// named Vorgangsarten give a row per name.
			anzuzeigendeSpaltenQuery.LeftJoin("GBVorgang as öbvi", join => join.On("GBAuftrag.Id", "öbvi.#Auftrag")
				.WhereIn("öbvi.#Vorgangsart", inKurznameQuery));
		}

		private Query CreateVorgangsartQueryForKurznamen(string[] arten_öbvis)
		{
			return new Query("GBVorgangsart").Select("ID").WhereIn("Kurzname", arten_öbvis);
		}

		private Query CreateQueryForLetztenVorgangJeVorgangsartUndAuftrag()
		{
			var vorgangsartSpaltenQuery = CreateVorgangsartSpaltenQuery();

			// Each o row carries a value only in its own Vorgangsart's column, so grouping by
			// Auftrag with MAX merges them: (7, A=x, B=NULL) and (7, A=NULL, B=y) become (7, A=x,
			// B=y).
			var query = new Query().Select("o.#Auftrag as __#Auftrag")
				.From(vorgangsartSpaltenQuery, "o")
				.GroupBy("o.#Auftrag");

			foreach (VorgangsartGeschäftsbuch v in vorgangsartCollection)
			{
				// Entries without a column in the inner query (GetSpaltenWert
				// returns null) must be skipped here too.
				if (GetSpaltenWert(v) != null)
				{
					string spalte = GetSpaltenName(v);
					// Same bracketed name the inner CASE expression used as alias, so MAX refers
					// to that column.
					query.SelectRaw("MAX(" + spalte + ") as " + spalte);
				}
			}

			return query;
		}

		private string GetMinOrMaxWithMaxAsDefault(VorgangsartGeschäftsbuch v)
		{
			// Any choice other than Min yields MAX, including an unset value.
			return v.WertAuswahl != VorgangsartGeschäftsbuch.WertWahl.Min ? "MAX" : "MIN";
		}

		private Query CreateVorgangsartSpaltenQuery()
		{
			Query vorgangsQuery = CreateVorgangsQuery();
			// Grouping by Auftrag and Vorgangsart lets each CASE test v.#Vorgangsart outside an
			// aggregate while MIN/MAX runs over the Vorgänge of one art.
			Query left = GruppiereNachAuftragUndVorgangsart(vorgangsQuery);
			AddMinMaxSpaltenDefinitionen(left);
			return left;
		}

		private void AddMinMaxSpaltenDefinitionen(Query query)
		{
			foreach (VorgangsartGeschäftsbuch v in vorgangsartCollection)
			{
				string minMaxWert = GetSpaltenWert(v);
				AddSpaltenDefinitionToQuery(query, minMaxWert);
			}
		}

		private void AddSpaltenDefinitionToQuery(Query query, string spalte)
		{
			if (spalte != null)
			{
				query.SelectRaw(spalte);
			}
		}

		private Query GruppiereNachAuftragUndVorgangsart(Query vorgangsQuery)
		{
			return new Query().Select("v.#Auftrag")
				.From(vorgangsQuery, "v")
				.GroupBy("v.#Auftrag", "v.#Vorgangsart");
		}

		private Query CreateVorgangsQuery()
		{
			Query vorgangsQuery = CreateSpaltenSelectQuery();
			// Same condition Verify uses for its warning.
			if (NurVorgängeAuftragAngelegtVerwenden())
			{
				AddOnlyAuftragOrAbschnittAngelegtImZeitbereich(vorgangsQuery);
			}
			else
			{
				AddAllVorgänge(vorgangsQuery);
			}

			return vorgangsQuery;
		}

		private void AddAllVorgänge(Query query)
		{
			query.From("GBVorgang as b");
		}

		private Query CreateSpaltenSelectQuery()
		{
			return new Query().Select(
				"b.#auftrag",
				"b.#Vorgangsart",
				"b.Datum",
				"b.Geplant",
				"b.ende",
				"b.Frist",
				"b.Bemerkung");
		}

		private void AddOnlyAuftragOrAbschnittAngelegtImZeitbereich(Query query)
		{
			// a selects the qualifying 'angelegt' Vorgänge and b every Vorgang of the same
			// Auftrag; several qualifying a rows repeat the b rows, which the later MIN/MAX
			// ignores. The nested Where puts the OR in parentheses so the date bounds apply to
			// both Vorgangsarten.
			query.From("GBVorgang as a")
				.LeftJoin("GBVorgang as b", "a.#Auftrag", "b.#Auftrag")
				.Where(q =>
				{
					q.Where("a.#Vorgangsart", 1);
					if (PrintAbschnitte)
					{
						q.OrWhere("a.#Vorgangsart", vorgangAbschnittAngelegtId);
					}

					return q;
				});

			if (DatumVon.HasValue)
			{
				// Together the two bounds form the half-open range from DatumVon 00:00 up to but
				// excluding the day after DatumBis.
				query.Where("a.Datum", ">=", DatumVonString);
			}

			if (DatumBis.HasValue)
			{
				query.Where("a.Datum", "<", DatumBisString);
			}
		}

		protected string GetSpaltenWert(VorgangsartGeschäftsbuch v)
		{
			// Kurzname-valued entries appear through the ÖbVI join, and entries without Kurzname
			// have no id to match, so neither gets a column.
			if (v.Wert == VorgangsartGeschäftsbuch.WertEnum.Kurzname || v.Kurzname.Length == 0)
			{
				return null;
			}

			// Alias of the subquery grouped in GruppiereNachAuftragUndVorgangsart.
			const char tabname = 'v';

			string spaltenWertDefinition = GetMinMaxSpaltenDefinition(v, tabname);
			return GetSpaltenDefinition(v, tabname, spaltenWertDefinition);
		}

		private string GetSpaltenDefinition(VorgangsartGeschäftsbuch v, char tabname, string spaltenWertDefinition)
		{
			if (spaltenWertDefinition == null)
			{
				return null;
			}

			string spaltenname = GetSpaltenName(v);

			int vorgangsartId = GetVorgangsartId(v);
			// E.g. id 3 with a Frist column gives "case WHEN v.#Vorgangsart=3 THEN MIN(v.Frist)
			// ELSE NULL END [Frist_X] ".
			return $"case WHEN {tabname}.#Vorgangsart={vorgangsartId} THEN {spaltenWertDefinition} ELSE NULL END {spaltenname} ";
		}

		private int GetVorgangsartId(VorgangsartGeschäftsbuch v)
		{
			// Throws KeyNotFoundException if InitVorgangsartIds has not stored this Kurzname.
			return kurznameIdDict[v.Kurzname];
		}

		private string GetSpaltenName(VorgangsartGeschäftsbuch v)
		{
			// Spaces become underscores, an empty Überschrift falls back to Kurzname, and closing
			// brackets are doubled so the name stays one identifier: "Plan [alt]" becomes
			// "[Plan_[alt]]]".
			string spaltenname = v.Überschrift.Replace(' ', '_');
			if (spaltenname.Length == 0)
			{
				spaltenname = v.Kurzname;
			}

			spaltenname = "[" + spaltenname.Replace("]", "]]") + "]";

			return spaltenname;
		}

		private string GetMinMaxSpaltenDefinition(VorgangsartGeschäftsbuch v, char tabname)
		{
			switch (v.Wert)
			{
				case VorgangsartGeschäftsbuch.WertEnum.Datum:
					return GetSpaltenDefinitionForDatum(v, tabname);
				case VorgangsartGeschäftsbuch.WertEnum.Ende:
					return GetSpaltenDefinitionForEnde(v, tabname);
				case VorgangsartGeschäftsbuch.WertEnum.Bemerkung:
					return GetSpaltenDefinitionForBemerkung(v, tabname);
				case VorgangsartGeschäftsbuch.WertEnum.Frist:
					return GetSpaltenDefinitionForFrist(v, tabname);
				// Any other value kind yields no column.
				default:
					return null;
			}
		}

		private string GetSpaltenDefinitionForFrist(VorgangsartGeschäftsbuch v, char tabname)
		{
			// Frist and Datum default to the earliest value, Ende and Bemerkung to the latest.
			string ewertnameminmax = GetMinOrMaxWithMinAsDefault(v);
			return $"{ewertnameminmax}({tabname}.Frist)";
		}

		private string GetSpaltenDefinitionForBemerkung(VorgangsartGeschäftsbuch v, char tabname)
		{
			string ewertnameminmax = GetMinOrMaxWithMaxAsDefault(v);
			return $"{ewertnameminmax}({tabname}.Bemerkung)";
		}

		private string GetSpaltenDefinitionForEnde(VorgangsartGeschäftsbuch v, char tabname)
		{
			string ewertnameminmax = GetMinOrMaxWithMaxAsDefault(v);
			// Per Vorgang: its Ende, otherwise, only when it has no Frist, its Datum or else
			// Geplant; a Vorgang with a Frist but no Ende contributes NULL.
			return $"{ewertnameminmax}(isnull({tabname}.Ende, case when {tabname}.Frist is null then ISNULL({tabname}.Datum,{tabname}.Geplant) else null end))";
		}

		private string GetSpaltenDefinitionForDatum(VorgangsartGeschäftsbuch v, char tabname)
		{
			string ewertnameminmax = GetMinOrMaxWithMinAsDefault(v);
			// Aggregates before falling back, so Geplant is used only when no Vorgang of that art
			// has a Datum.
			return
				$"ISNULL({ewertnameminmax}({tabname}.Datum),{ewertnameminmax}({tabname}.Geplant))";
		}

		private string GetMinOrMaxWithMinAsDefault(VorgangsartGeschäftsbuch v)
		{
			// Any choice other than Max yields MIN.
			return v.WertAuswahl != VorgangsartGeschäftsbuch.WertWahl.Max ? "MIN" : "MAX";
		}

		private void AddSpalten(string[] arten_öbvis, Query query, out string öbvi)
		{
			// z.* brings in every aggregated Vorgangsart column along with the __#Auftrag join
			// key.
			query
				
				.SelectRaw("z.*");

			öbvi = (arten_öbvis.Length > 0) ? "öbviart.Name ÖbVI" : "GBAuftrag.#Mitarbeiter#verantwortlich #Mitarbeiter#ÖbVI";
			query.SelectRaw(öbvi);

			if (PrintAuftraggeber)
			{
				query.SelectRaw("Auftraggeber.#Adresse as #Adresse#Auftraggeber");
			}

			if (PrintKostentraeger)
			{
				// The leading underscore keeps it apart from the outer alias #Adresse#Kostenträger
				// built in AddKostenträgerSpalte.
				query.SelectRaw("Kostenträger.#Adresse as _#Adresse#Kostenträger");
			}

			if (PrintFlurstuecksDaten)
			{
				// These unqualified columns come from the g subquery and its GBGemarkung join.
				query.SelectRaw("#Gemarkung, Schlüssel, Flur, Flurstück");
			}
		}

		private void AddLeftJoinAuftragUserdaten(Query query)
		{
			// The column names are inserted as raw SQL next to [_#Auftrag], renamed _ID1 for the
			// join.
			var spalten = auftragRepository.GetAuftragUserdatenSpalten();
			string spaltennamen = string.Join(",", spalten);

			// With no user-data columns the join is left out entirely.
			if (spalten.Count() > 0)
			{
				Query subQuery = new Query("GBAuftragUserdaten");
				subQuery.As("cc")
					.SelectRaw("[_#Auftrag] as _ID1, " + spaltennamen);

				query.LeftJoin(subQuery,
					join => join.On("aa.#Auftrag", "cc._ID1"));
			}
		}
	}
}
