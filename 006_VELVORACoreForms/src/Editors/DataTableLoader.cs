/*
 * Supplies the DataTableModel's table, as last loaded, as the repository item's data source.
 */
using VELVORA.Core.Collections;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.Core.Forms.Editors;

public class DataTableLoader : RepositoryItemLoader {

    public DataTable Table { get { return ((DataTableModel)Model).Table; } }

    public DataTableLoader(DataTableModel dataTableModel) : base(dataTableModel) {

    }

    protected override object GetDataSource() {
        return Table;
    }
}
