/*
 * Finds the data row behind an integer lookup value. GetRow takes the item's DataTable (using its
 * default view) or DataView and makes sure the view is sorted by the value member when it has no
 * sort yet. It then looks the value up with DataView.FindRows and returns the first match, or
 * null.
 */
using DevExpress.XtraEditors.Repository;
using System;
using System.Data;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
    public class GridLookUpEditBaseDataTableAdapter
    {
        private DataView GetView(RepositoryItem item)
        {
            RepositoryItemGridLookUpEditBase repository = (RepositoryItemGridLookUpEditBase)item;
            DataView view = repository.DataSource is DataTable ? ((DataTable)repository.DataSource).DefaultView : (DataView)repository.DataSource;

            // FindRows searches on the sort key. An existing sort is kept, so in that case the
            // lookup searches that key instead of the value member.
            if(String.IsNullOrEmpty(view.Sort) && view.Table.Columns.Count > 0)
            {
                view.Sort = repository.ValueMember;
            }

            return view;
        }

        private DataRow GetRowBy(DataView view, string valueMember, object value)
        {
            if (view.Count == 0 || view.Table.Columns.Count == 0)
            {
                return null;
            }

            // The value is passed in its string form. When several rows match, the first one wins.
            DataRowView[] rows = view.FindRows(string.Format("{0}", value));
            if (rows.Length == 0)
            {
                return null;
            }
            return rows[0].Row;
        }

        public DataRow GetRow(RepositoryItem item, object value)
        {
            // A non-int value, such as a long or a string id, always gives null.
            if (value != null && value is int)
            {
                if (item is RepositoryItemLookUpEditBase lookup)
                {
                    DataView view = GetView(item);
                    return GetRowBy(view, lookup.ValueMember, value);
                }

            }
            return null;
        }
    }
}
