/*
 * Builds the quick-start select: GBSchnellStart rows filtered by the injected condition, with a
 * per-table row cap.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
	public class SchnellStartQuery : ISelectQuery
	{
		public IEnumerable<object> Parameters  => null;

		/// <summary>
		/// ROW_NUMBER restarts at 1 for each TableName, so Row &lt; 41 keeps at most 40 rows per
		/// table, taken in descending Caption order.
		/// </summary>
		public string Select => 
$@"
SELECT *
FROM(
{condition.AddWhereTo(SELECT)}) b
WHERE [ROW] < {ROWCOUNT}";

		public string TableSelect => null;

		private readonly ICondition condition;
		private const string SELECT =
@"
select ROW_NUMBER() OVER(PARTITION BY TableName ORDER BY TableName,Caption DESC) AS Row, *
from dbo.GBSchnellStart
";
		private const string ROWCOUNT = "41";

		public SchnellStartQuery(ICondition condition)
        {
			this.condition = condition;
        }
    }

}
