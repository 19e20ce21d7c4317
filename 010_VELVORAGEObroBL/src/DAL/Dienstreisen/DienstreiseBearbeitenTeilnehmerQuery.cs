/*
 * Builds the select for the participant rows. When Id holds an int, the rows are filtered to that
 * trip. Otherwise the WHERE part is empty and every participant row is selected. Parameters and
 * TableSelect are null, so the SQL text alone carries the filter.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.DAL.Dienstreisen
{
    public class DienstreiseBearbeitenTeilnehmerQuery : ISelectQuery, IIdSupporting
    {
        public object Id { get; set; }

        public IEnumerable<object> Parameters => null;

        public string Select => GetSelect();

        private string GetSelect()
        {
            var where = GetWhere();

            var sql = $@"
SELECT *
FROM [GBDienstreiseMitarbeiter]
{where}
";
            return sql;
        }

        private string GetWhere()
        {
            if (Id is int dienstreiseId == false)
            {
                return string.Empty;
            }

            return $"WHERE #Dienstreise = {dienstreiseId}";
        }

        public string TableSelect => null;
    }
}
