using System;
using System.Data;
using VELVORA.GEObüro.Suche.Data;

namespace VELVORA.GEObüro.Suche.Controller
{
    /// <summary>
    /// Connects the Bearbeitungsstand rows of the order search with their SQL and their stored
    /// form in a saved search.
    /// </summary>
    public class BearbeitungsstandController : IBearbeitungsstandController
    {
        private readonly BearbeitungsstandSqlBuilder sqlBuilder;
        private readonly BearbeitungsstandRepository repository;

        public DataTable DataSource => repository.DataTable;

        public BearbeitungsstandController(BearbeitungsstandSqlBuilder sqlBuilder, BearbeitungsstandRepository repository)
        {
            this.sqlBuilder = sqlBuilder;
            this.repository = repository;
        }

        /// <summary>
        /// Returns the where condition and the join of the current rows.
        /// </summary>
        public ValueTuple<string, string> GetSqlFromBearbeitungsstände(bool wildcardSuche)
        {
            return sqlBuilder.Build(repository.GetBearbeitungsstände, wildcardSuche);
        }

        public void LoadFromDataSetString(string xmlString) => repository.LoadFromDataSet(xmlString);

        public string SaveToDataSetString() => repository.GetDataSetString();
    }
}
