/*
 * Relabels the filter dropdown of one grid column: the constructor hooks the grid's filter-popup
 * event, and the handler, for that column only, captions the "(Leer)" entry with the column
 * editor's NullText, keeps "(Alle)" and drops other entries starting with "(".
 */
using System.Collections;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.GBBenutzer
{
    class GridViewFilterShowNullTextCaption
    {
        private readonly string fieldName;

        /// <summary>
        /// The event delegate references this instance, so it keeps working even when the caller
        /// holds no reference to it.
        /// </summary>
        public GridViewFilterShowNullTextCaption(GridView gridView, string columnFieldName)
        {
            this.fieldName = columnFieldName;

            gridView.ShowFilterPopupListBox += GridView_ShowFilterPopupListBox;
        }

        private void GridView_ShowFilterPopupListBox(object sender, FilterPopupListBoxEventArgs e)
        {
            if (e.Column.FieldName == this.fieldName)
            {
                ComboBoxItemCollection itemCollection = e.ComboBox.Items;
                ArrayList itemsToRemove = new ArrayList();
                string newCaption = e.Column.ColumnEdit.NullText;

                foreach (object entry in itemCollection)
                {
                    if (entry is FilterItem filterItem)
                    {
                        // "(Alle)" and "(Leer)" are matched first, so only the other parenthesised
                        // entries reach the removal branch.
                        if (filterItem.Text == "(Alle)")
                            continue;
                        else if (filterItem.Text == "(Leer)")
                        {
                            filterItem.Text = newCaption;
                        }
                        else if (filterItem.Text.StartsWith("("))
                        {
                            itemsToRemove.Add(filterItem);
                        }
                    }
                }

                // Entries are removed only after the scan, since removing them inside the first
                // loop would change the collection while it is being enumerated.
                foreach (var item in itemsToRemove)
                {
                    itemCollection.Remove(item);
                }
            }
        }
    }
}
