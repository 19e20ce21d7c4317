/*
 * Selects GBDienstreise rows, limited to one ID when Id holds an int. Any other Id value,
 * including null, a long or a string, drops the WHERE clause, and every trip is selected.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.DAL.Dienstreisen
{
    public class DienstreiseBearbeitenQuery : ISelectQuery, IIdSupporting
    {
        #region Properties: IIdSupporting

        public object Id { get; set; }

        #endregion

        #region Properties: ISelectQuery

        public IEnumerable<object> Parameters => null;
        public string Select => GetSelect();
        private string GetSelect()
        {
            var condition = GetWhere();

            var sql = $@"
SELECT *
FROM [GBDienstreise]
{condition}
";
            return sql;
        }
        private string GetWhere()
        {
            int id;
            // Example: Id = 5 gives "WHERE ID = 5", while Id = "5" or 5L gives an empty condition.
            switch (Id)
            {
                case Int32 _id:
                    id = _id;
                    break;
                default:
                    return string.Empty;
            }
            return $@"WHERE ID = {id}";
        }


        /// <summary>
        /// No table select is given, so only Select is available for reading.
        /// </summary>
        public string TableSelect => null;

        #endregion
    }
}
