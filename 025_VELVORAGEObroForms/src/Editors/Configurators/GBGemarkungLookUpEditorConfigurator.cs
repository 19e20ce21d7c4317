/*
 * Builds a lookup value's display text as "Name (Schlüssel)" from the matching row of the data
 * source's table.
 */
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using System.Data;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class GBGemarkungLookUpEditorConfigurator : DefaultLookUpEditConfigurator
    {
        public override string GetDisplayText(object id, object dataSource)
        {
            string result = null;
            DataView dataView = DataSourceManager.GetDataViewOrSource(dataSource, null) as DataView;

            if (dataView != null)
            {
                // Rows.Find searches by the table's primary key. An id whose row has Name "X" and
                // Schlüssel "Y" yields "X (Y)". If there is no DataView or no match, the result is
                // null.
                DataRow row = dataView.Table.Rows.Find(id);

                if (row != null)
                {
                    result = string.Format("{0} ({1})", row["Name"], row["Schlüssel"]);
                }
            }

            return result;
        }
    }
}
