/*
 * Wraps the quick-start table in a query that applies the condition and limits the result per
 * table name.
 */
using System.Collections.Generic;

using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Data
{
    public class SchnellStartQuery : ISelectQuery
    {
        private readonly ICondition condition;

        /// <summary>
        /// Rows are numbered separately within each TableName. The outer filter keeps [ROW] &lt;
        /// 41, so at most 40 hits per table.
        /// </summary>
        private const string SELECT = @"
select ROW_NUMBER() OVER(PARTITION BY TableName ORDER BY TableName,Caption DESC) AS Row, *
from dbo.GBSchnellStart
";
        private const string ROWCOUNT = "41";

        public IEnumerable<object> Parameters => null;

        /// <summary>
        /// The SQL is rebuilt on every access, so it reflects the condition's current search text.
        /// </summary>
        public string Select => @"
SELECT *
FROM(
" + condition.AddWhereTo(SELECT) + @") b
WHERE [ROW] < " + ROWCOUNT;

        public string TableSelect => null;

        public SchnellStartQuery(ICondition condition)
        {
            this.condition = condition;
        }
    }
}
