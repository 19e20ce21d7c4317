/*
 * Adds where clauses, optionally recursive, and an Auftrag join with Abschnitt columns to SqlKata
 * queries. The join alias defaults to t.
 */
using SqlKata;

namespace VELVORA.GEObüro.Auftrag
{
	public interface IAuftragAdresseQueryBuilder
	{
		void AddWhere(Query query, string alias = null);
		void AddWhereRecursive(Query query, string alias = null);
		void AddAuftragsJoinAndAbschnittColumns(Query query, string alias = "t");
	}
}
