/*
 * A thin controller over a DataTableLoader: it exposes the loader's DataSource and loads through
 * its model. It ends editing by calling RejectChanges (Cancel) or AcceptChanges (Ok) on the
 * loader's table.
 */
using VELVORA.Core.Forms.Editors;

namespace VELVORA.Core.Forms
{
    public class TableCheckIdController
    {
        private readonly DataTableLoader loader;

        public object DataSource => this.loader.DataSource;

        public TableCheckIdController(DataTableLoader loader) => this.loader = loader;

        public void Load() => this.loader.Model.Load();

        public void Cancel() => this.loader.Table.RejectChanges();

        public void Ok() => this.loader.Table.AcceptChanges();
    }
}
