using System.Data;

namespace VELVORA.GEObüro.Suche.Controller
{
    /// <summary>
    /// What the Bearbeitungsstand grid of the order search binds to.
    /// </summary>
    public class SucheBearbeitungsstandViewModel
    {
        private readonly IBearbeitungsstandController controller;

        public DataTable DataSourceBearbeitungsstände => controller.DataSource;

        public SucheBearbeitungsstandViewModel(IBearbeitungsstandController controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// The where condition and the join for the current rows.
        /// </summary>
        public (string where, string join) GetSql(bool wildcardSuche) => controller.GetSqlFromBearbeitungsstände(wildcardSuche);
    }
}
