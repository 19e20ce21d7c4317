/*
 * Supplies the select text for a data-row query by having the shared SQL builder assemble the
 * whole search script on every read of Select. Parameters and TableSelect are null, so the script
 * carries everything itself.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Auskunft.DAL
{
    public class AuskunftQuery : ISelectQuery
    {
        private readonly AuskunftSqlBuilder sqlBuilder;

        public string Select => GetSelect();

        public int MaxResults { get; set; }

        public IEnumerable<object> Parameters => null;

        public AuskunftQuery(AuskunftSqlBuilder sqlBuilder)
        {
            this.sqlBuilder = sqlBuilder;
        }

        /// <summary>
        /// The order matters: Init resets the script and term state, tables are created before
        /// inserts fill them, and the final select reads them.
        /// </summary>
        private string GetSelect()
        {         
            sqlBuilder.Init();
            sqlBuilder.AddDropAndCreateFTSMatchesTables();
            sqlBuilder.AddDropAndCreateResultsTables();
            sqlBuilder.AddFTSMatchesInsert();
            sqlBuilder.AddInsertReferences();
            sqlBuilder.AddSelectAuskunftResults();

            return sqlBuilder.Sql;
        }

        public string TableSelect =>  null;

    }

}
