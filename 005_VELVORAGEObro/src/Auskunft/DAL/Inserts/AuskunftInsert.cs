/*
 * Builds, for one source table and one result type, a SqlKata statement that copies full-text
 * matches into a per-type results table. GetInsertQuery starts from a select on the match table
 * derived from TableName. It lets the subclass add joins and filters to that select, then wraps it
 * in an INSERT ... SELECT whose target depends on the result type. The matched column list is
 * fixed at construction and feeds both the insert column list and the select list, so the two keep
 * the same order.
 */
using VELVORA.Core.ComponentModel;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts
{
	public abstract class AuskunftInsert : IReferencedInsert
	{
		protected readonly QueryFilterGenerator queryFilterGenerator;
		/// <summary>
		/// Holds the caller's column names already prefixed with the match table name; it is built
		/// once in the constructor and reused by every query.
		/// </summary>
		private readonly string[] matchedColumnNames;

        /// <summary>
        /// Name of the source table; the match table name and the subclasses' join conditions are
        /// derived from it.
        /// </summary>
        protected abstract string TableName { get; }

        protected string TableNameFTSMatches { get { return AuskunftSqlBuilder.GetFTSMatchesTableName(TableName); } }

		protected virtual bool IncludeTopLimit { get { return true; } }

		private readonly string columnNameId = "ID";

		public AuskunftInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator queryFilterGenerator)
		{
			this.queryFilterGenerator = queryFilterGenerator;
			// TableName is read here, through the match table name, while the base constructor
			// runs, so overrides must return a value that does not depend on fields set in the
			// subclass constructor.
			this.matchedColumnNames = GetQualifiedColumnNamesForFTSMatchesTable(matchedColumnNames);
		}

		public Query GetInsertQuery(AuskunftResultType searchType)
		{
			string[] ftsResultInsertColumnNames = GetFTSResultInsertColumnNames();
			Query searchSubQuery = GetSubQuery(searchType);
			// Joins are added before filters so that the filter conditions can name the tables the
			// joins brought in.
			AddJoinForResultType(searchType, searchSubQuery);
			AddWhereForResultType(searchType, searchSubQuery);

			string destinationTableName = GetTableNameResults(searchType);

			Query insertQuery = new Query()
				.From(destinationTableName)
				.AsInsert(ftsResultInsertColumnNames, searchSubQuery);

			return insertQuery;
		}

        /// <summary>
        /// Maps each result type to its results table; SQL Server treats names starting with # as
        /// local temporary tables. Any other value throws ArgumentOutOfRangeException, so a new
        /// result type needs an entry here.
        /// </summary>
        protected string GetTableNameResults(AuskunftResultType resultType)
        {
            var tableName = resultType switch
            {
                AuskunftResultType.Auftrag => "#Auskunft_Auftrag",
                AuskunftResultType.Adresse => "#Auskunft_Adresse",
                AuskunftResultType.Vorgang => "#Auskunft_Vorgang",
                AuskunftResultType.Rechnung => "#Auskunft_Rechnung",
                AuskunftResultType.Dokument => "#Auskunft_Dokument",
                _ => throw new ArgumentOutOfRangeException(nameof(resultType), $"Auskunft Typ nicht unterstützt: {resultType}")
            };
            return tableName;
        }

		private Query GetSubQuery(AuskunftResultType searchType)
		{
            GenericEnumConverter enumConverter = new(typeof(AuskunftResultType));
			string tableName = enumConverter.ConvertToString(searchType);

			// DISTINCT removes duplicates that arise when a join fans one match out to several
			// rows. The ID is qualified with the converter's name for searchType, so the
			// subclass's joins must bring in a table by that name.
			Query query = new Query()
				.From(TableNameFTSMatches)
				.Distinct()
				.SelectRaw(tableName + "." + columnNameId)
				.Select(matchedColumnNames)
				.OrderByDesc(tableName + "." + columnNameId);

			return query;
		}

		private string[] GetQualifiedColumnNamesForFTSMatchesTable(IEnumerable<string> columnNames)
		{
			return columnNames.Select(c => TableNameFTSMatches + "." + c).ToArray();
		}

		private string[] GetFTSResultInsertColumnNames()
		{
			// Insert target columns are ID first, then the matched columns, in the same order as
			// the select list of GetSubQuery, because INSERT ... SELECT pairs columns by position.
			return new[] { TableNameFTSMatches + "." + columnNameId }
				.Concat(matchedColumnNames)
				.ToArray();
		}

		protected abstract void AddJoinForResultType(AuskunftResultType searchType, Query query);

		protected abstract void AddWhereForResultType(AuskunftResultType searchType, Query query);
	}
}
