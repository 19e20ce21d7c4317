/*
 * Builds the display text of a cadastral district lookup from two columns of the matching data row
 * instead of a single display member.
 */
using System.Data;

using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.Core.Data;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Utils;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
	public class GBGemarkungLookUpEditorConfigurator: DefaultLookUpEditConfigurator
    {
		/// <summary>
		/// Returns null when the data source is not a DataView or no row has the given key, so the
		/// caller must handle a missing text.
		/// </summary>
		public override string GetDisplayText(object id, object dataSource)
		{
			string displayText = null;
			var view = DataSourceManager.GetDataViewOrSource(dataSource, null) as DataView;
			if (view != null)
			{
				// Rows.Find searches by the table's primary key. A table without one throws
				// MissingPrimaryKeyException.
				DataRow row = view.Table.Rows.Find(id);
				if (row != null)
				{
					// A row with Name "Nord" and Schlüssel "0815" gives "Nord (0815)".
					displayText = string.Format("{0} ({1})", row["Name"], row["Schlüssel"]);
				}
			}

			return displayText;
		}
    }
}
