/*
 * Builds a SELECT with an optional TOP limit, reading the table name, joins and where text from
 * the wrapped query and the column list from the base builder.
 */
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Data
{
    public class TopQueryBuilder : FilteredQueryBuilder
    {
        private readonly int? top;

        public TopQueryBuilder(ILoaderQuery query, int? top) : base(query)
        {
            this.top = top;
        }

        protected override string GetSelectCommandText()
        {
            // With top 10 this gives "TOP 10 ", so the text starts "SELECT TOP 10  cols FROM"; a
            // null top leaves the prefix empty.
            string topExpression = top.HasValue ? $"TOP {top} " : string.Empty;

            string sqlText = "SELECT {0} {1} FROM {2} WITH (NOLOCK) {3}";

            sqlText = string.Format(
                sqlText,
                topExpression,
                GetSpalten(),
                Query.TabellenName,
                Query.Joins
            );

            if (!string.IsNullOrEmpty(Query.Where))
            {
                sqlText += " WHERE " + Query.Where;
            }

            return sqlText;
        }
    }
}
