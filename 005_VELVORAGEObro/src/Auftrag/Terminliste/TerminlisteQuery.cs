/*
 * Builds the SQL for the appointment list of the selected Aufträge with SqlKata. An inner
 * per-appointment subquery concatenates resource names, a middle query groups them per appointment
 * id, and the outer query left-joins that result onto GBTermin filtered by Auftrag ids. The
 * Auftrag and section columns are then joined on, if a builder is present. Compiling yields the
 * raw SQL and the bindings.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Auftrag.Terminliste
{
	public class TerminlisteQuery : ISelectQuery
	{
		private const string TerminSelect = "t";

		private readonly AuftragAdresseQueryBuilder auftragQueryBuilder;
		private readonly Lazy<IIdSelections> idSelections;

		public TerminlisteQuery(
			AuftragAdresseQueryBuilder auftragQueryBuilder,
			Lazy<IIdSelections> auftragIdSelections)
		{
			idSelections = auftragIdSelections;
			this.auftragQueryBuilder = auftragQueryBuilder;
		}

		/// <summary>
		/// Read through the Lazy on every access, so the query always uses the current selection.
		/// </summary>
		public int[] Ids => idSelections.Value.Ids;

		/// <summary>
		/// Filled only as a side effect of reading Select, so Select must be read before
		/// Parameters.
		/// </summary>
		public IEnumerable<object> Parameters { get; private set; }

		public string Select => GetSelect();

		private string GetSelect()
		{
			var ressource = RessourceHelper.GetRessourceSelectQuery(nurAktiveRessourcen: false, firmaFilterAktiv: false);
			var ressourceQuery = CreateRessourceQuery(ressource);
			var terminQuery = CreateTerminQuery(ressourceQuery);

			// query
			var query = CreateQuery(terminQuery, Ids);

			// join auftrag und abschnitt
			auftragQueryBuilder?.AddAuftragsJoinAndAbschnittColumns(query, TerminSelect);

			// compile
			var sqlResult = query.Compile();

			// parameter
			Parameters = sqlResult.Bindings.ToList();

			// raw sql
			return sqlResult.RawSql;
		}

		private Query CreateQuery(Query terminQuery, int[] ids) => new Query()
				.Select(
					"t.ID AS ID",
					"#Terminart",
					"Datum_von AS Von",
					"Datum_bis AS Bis",
					"t.Betreff",
					"Ort",
					"Beschreibung",
					"Progress AS Erledigt %",
					"Ressourcen.Ressourcen")
				.From($"GBTermin AS {TerminSelect}")
				.LeftJoin(terminQuery.As("Ressourcen"), j => j.On("t.ID", "Ressourcen.ID"))
				.WhereIn("#Auftrag", ids)
				.OrderBy("Von", "ID");

		private Query CreateTerminQuery(Query ressourceQuery) => new Query()
				.Select("GBTermin.ID")
				.Select(ressourceQuery, "Ressourcen")
				.From("GBTermin")
				.GroupBy("GBTermin.ID");

		/// <summary>
		/// Each resource name is followed by a line feed (char(10)). Appending FOR XML PATH('')
		/// after ORDER BY makes SQL Server concatenate the rows into one string per appointment.
		/// </summary>
		private Query CreateRessourceQuery(Query ressourceSelectQuery) => new Query()
				.SelectRaw("Ressource.name + char(10)")
				.From(ressourceSelectQuery, "Ressource")
				.LeftJoin("GBTerminRessource", "GBTermin.ID", "GBTerminRessource.#Termin")
				.WhereColumns("GBTerminRessource.#Ressource", "=", "Ressource.ID")
				.OrderByRaw("ID FOR XML PATH('')");

		public string TableSelect => null;
	}
}
