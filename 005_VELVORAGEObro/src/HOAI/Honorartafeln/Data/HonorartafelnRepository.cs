/*
 * Loads all GBHonorartafel rows into the inherited dataTable at construction and hands them out as
 * Honorartafel objects sorted by name. New entries are copied from a template. HasRelations counts
 * GBRechnungsdatenArtikelstamm records whose XML names this table under the same #Artikelstamm.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.HOAI.Honorartafeln.Data
{
	public class HonorartafelnRepository : DataTableRepository
	{
		private const string selectHonorartafeln = @"
				SELECT *
				FROM [GBHonorartafel]
			";

		private readonly IHonorartafelManager manager;
		public HonorartafelnRepository(IDbConnector connector, IHonorartafelManager manager)
			: base(connector, selectHonorartafeln)
		{
			this.manager = manager;
			Load();
		}
		protected override CommandBuilder CreateCommandBuilder(OleDbDataAdapter adapter)
		{
			CommandBuilder builder = base.CreateCommandBuilder(adapter);
			builder.ColumnExceptions.Add("Daten");
			return builder;
		}
		public List<IHonorartafel> GetHonorartafeln()
		{
			return dataTable.Select()
				.OrderBy(row => row["Name"])
				.Select(row => new Honorartafel(row, manager))
				.ToList<IHonorartafel>();
		}
		public IHonorartafel AddHonorartafelFromTemplate(IHonorartafel honorartafel)
		{
			// The constructor runs before the initializer, so the new row first gets a default
			// grid, which the copied template grid then replaces. Copy gives the entry its own
			// grid, and the row joins dataTable only after Daten is written.
			Honorartafel newHonorartafel = new Honorartafel(dataTable.NewRow(), manager)
			{
				ArtikelstammId = honorartafel.ArtikelstammId,
				Benutzerdefiniert = true,
				Name = string.Empty,
				Table = honorartafel.Table.Copy()
			};
			dataTable.Rows.Add(newHonorartafel.Row);
			return newHonorartafel;
		}
		internal bool HasRelations(IHonorartafel honorartafel)
		{
			// Doubling single quotes keeps the name a single SQL string literal, so Tafel 'A' is
			// compared as 'Tafel ''A'''.
			string name = (honorartafel.Name ?? string.Empty).Replace("'", "''");
			string sql = string.Format(@"
select Count(GBRechnungsdatenArtikelstamm.ID) Anzahl 
from GBRechnungsdatenArtikelstamm 
where
	GBRechnungsdatenArtikelstamm.XmlDaten.value('(//HonorartafelName)[1]','varchar(max)') = '{0}'
and
	GBRechnungsdatenArtikelstamm.#Artikelstamm = {1}
", name, honorartafel.ArtikelstammId);
			return connector.ExecuteScalar<int>(sql) > 0;
		}
	}
}
