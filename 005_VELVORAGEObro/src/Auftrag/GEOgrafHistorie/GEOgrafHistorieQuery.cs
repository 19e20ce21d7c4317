/*
 * Builds, with SqlKata, the SQL and bound values that list the GEOgraf history entries linked to
 * the selected orders. GBGeografHistorie is inner-joined to GBVorgang and kept only where
 * GBVorgang.#Auftrag is one of the selected ids, and then the order query builder adds its own
 * joins and columns. Parameters is filled only as a side effect of reading Select, so callers must
 * read Select before Parameters.
 */
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System;
using SqlKata;
using VELVORA.Core.Extensions;

namespace VELVORA.GEObüro.Auftrag.GEOgrafHistorie
{
	public class GEOgrafHistorieQuery : ISelectQuery
	{
		private readonly AuftragAdresseQueryBuilder auftragQueryBuilder;
		private readonly Lazy<IIdSelections> idSelections;

		public GEOgrafHistorieQuery( AuftragAdresseQueryBuilder auftragQueryBuilder, Lazy<IIdSelections> idSelections)
		{
			this.idSelections = idSelections;
			this.auftragQueryBuilder = auftragQueryBuilder;
		}

		/// <summary>
		/// Reads the ids from the lazily created selection object on every access, so each compiled
		/// statement uses the ids current at that moment.
		/// </summary>
		public int[] Ids => idSelections.Value.Ids;

		public IEnumerable<object?>? Parameters
		{
			get;
			private set;
		}

		public string Select => GetSelect();

		private string GetSelect()
		{
			Query idSelect = new Query("GBGeografHistorie AS t")
				.Select(["t.ID", "#GEOgrafProjekt AS GEOgraf", "t.Name AS Aktion",
					"GBVorgang.#Vorgangsart", "Benutzer AS GEOgraf-Bearbeiter", "t.Datum", "GBVorgang.Ende AS bearbeitet am"])
				.Join("GBVorgang", "t.ID", "GBVorgang.#GEOgrafHistorie", "=", "inner join")
				.WhereIn("GBVorgang.#Auftrag", Ids);

			// Skipped when no builder was supplied, leaving only the history columns.
			auftragQueryBuilder?.AddAuftragsJoinAndAbschnittColumns(idSelect, "GBVorgang");


			var compiler = idSelect.Compile();

			Parameters = compiler.Bindings;

			return compiler.RawSql;
		}

		public string? TableSelect => null;
	}
}
