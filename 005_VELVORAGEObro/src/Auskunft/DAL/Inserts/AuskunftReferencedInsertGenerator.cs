/*
 * Turns a referencable table and a result type into the SQL text of the insert that copies that
 * table's full-text matches into the result table. The constructor builds one insert object per
 * table. CreateInsert looks the object up, builds its SqlKata query and compiles it for SQL
 * Server. The returned text ends in a semicolon and a blank line, so the results of several calls
 * can be concatenated into one batch.
 */
using System;
using System.Collections.Generic;
using SqlKata;
using SqlKata.Compilers;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts
{
	public class AuskunftReferencedInsertGenerator
	{
		/// <summary>
		/// Filled once in the constructor and only read afterwards; a table without an entry cannot
		/// be used.
		/// </summary>
		Dictionary<ReferencableTables, IReferencedInsert> inserts;

		public AuskunftReferencedInsertGenerator(IEnumerable<string> matchedColumns, QueryFilterGenerator queryFilterConfigurator)
		{
			InitInserts(matchedColumns, queryFilterConfigurator);
		}

		private void InitInserts(IEnumerable<string> matchedColumns, QueryFilterGenerator queryFilterConfigurator)
		{
			// Every insert receives the same matched columns and filter generator, so all
			// generated statements insert the same column list and apply the same filter settings.
			inserts = new()
			{
				{ ReferencableTables.GBRechnung, new GBRechnungInsert(matchedColumns, queryFilterConfigurator)},
				{ ReferencableTables.GBVorgang, new GBVorgangInsert(matchedColumns, queryFilterConfigurator)},
				{ ReferencableTables.GBAuftrag, new GBAuftragInsert(matchedColumns, queryFilterConfigurator)},
				{ ReferencableTables.GBAdresse, new GBAdresseInsert(matchedColumns, queryFilterConfigurator)},
				{ ReferencableTables.GBVorgangsart, new GBVorgangsartInsert(matchedColumns, queryFilterConfigurator)},
				{ ReferencableTables.GBDokument, new GBDokumentInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBDokumentInfo, new GBDokumentInfoInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBAdresseKommunikation, new GBAdresseKommunikationInsert(matchedColumns, queryFilterConfigurator)},
				{ ReferencableTables.GBAdresseUserdaten, new GBAdresseUserdatenInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBAuftragUserdaten, new GBAuftragUserdatenInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBAuftragGemarkung, new GBAuftragGemarkungInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBAuftragsart, new GBAuftragsartInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBMitarbeiter, new GBMitarbeiterInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBLagerort, new GBLagerortInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBTerminart, new GBTerminartInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBTermin, new GBTerminInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBBemerkung, new GBBemerkungInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBAuftragAdresse, new GBAuftragAdresseInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBAuftragAdresseInfo, new GBAuftragAdresseInfoInsert(matchedColumns, queryFilterConfigurator)},
                { ReferencableTables.GBGemarkung, new GBGemarkungInsert(matchedColumns, queryFilterConfigurator)}
            };
        }

        /// <summary>
        /// Throws ArgumentException for a table missing from the map; a result type that the insert
        /// does not map throws from GetTableNameResults instead.
        /// </summary>
        public string CreateInsert(ReferencableTables table, AuskunftResultType searchType)
		{
			if(!inserts.TryGetValue(table, out var insert))
				throw new ArgumentException($"No insert defined for table {table}");

			Query query = insert.GetInsertQuery(searchType);

			// The query is compiled into SQL Server syntax, and only its RawSql text is returned
			// to the caller.
			SqlServerCompiler compiler = new();
			SqlResult compiled = compiler.Compile(query);

			return compiled.RawSql + ";\n\n";
		}
    }
}
