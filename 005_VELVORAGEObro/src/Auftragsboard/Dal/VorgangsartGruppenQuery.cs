/*
 * Produces SQL for the Vorgang types flagged for the overview, sorted by their overview sort value
 * and then by name. The same view converter as the board query narrows the result. Reading Select
 * compiles again and refreshes Parameters.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Data;
using SqlKata;

namespace VELVORA.GEObüro.Auftragsboard.Dal
{
	public class VorgangsartGruppenQuery : ISelectQuery, IIdSupporting
	{
		public IEnumerable<object> Parameters { get; private set; }

		public string Select
		{
			get
			{
				var query = new Query()
					.From("GBVorgangsart")
					.Where("Auftragsübersicht", 1)
					.OrderBy("SortierungAuftragsübersicht", "Name");

				AuftragsübersichtAnsichtConverter.AddWhere(query, this);

				return CreateSelectFrom(query);
			}
		}

		private string CreateSelectFrom(Query query)
		{
			var sqlResult = query.Compile(true);
			Parameters = sqlResult.Bindings;
			return sqlResult.RawSql;
		}

		/// <summary>
		/// Has no setter or initializer here, so it stays null.
		/// </summary>
		public string TableSelect { get; }
		public object Id { get; set; }
	}
}
