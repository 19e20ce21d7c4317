/*
 * Limits typing in plain text cell editors to the maximum length that the grid's data source
 * declares. For a DataView this is DataColumn.MaxLength, and for an enumerable source it is the
 * StringLengthAttribute.MaximumLength of the focused field. The length is set each time an editor
 * opens. A result of 0 is passed through, which the DevExpress text editor treats as unlimited.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Data;
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace VELVORA.Core.Forms.XtraGrid
{
    public class GridViewTextEditLength
    {
        public void Subscribe(GridView view)
        {
            view.ShownEditor -= View_ShownEditor_TextEditMaxLength;
            view.ShownEditor += View_ShownEditor_TextEditMaxLength;
        }

        private void View_ShownEditor_TextEditMaxLength(object sender, EventArgs e)
        {
            var view = (ColumnView)sender;
            // PopupBaseEdit derives from TextEdit, so popup editors such as lookups would pass the
            // first test and are excluded explicitly.
            if (view.ActiveEditor is TextEdit && !(view.ActiveEditor is PopupBaseEdit))
            {
                TextEdit texEdit = (TextEdit)view.ActiveEditor;
                object dataSource = DataSourceManager.GetDataViewOrSource(view.DataSource);
                texEdit.Properties.MaxLength = GetStringLength(dataSource, view.FocusedColumn.FieldName);
            }
        }

        private int GetStringLength(object dataSource, string fieldName)
        {
            // Stays 0 when the source is neither a DataView nor an IEnumerable.
            int length = 0;

            DataView dataView = dataSource as DataView;
            if (dataView != null)
            {
                length = DataSourceManager.GetValueFromColumn(dataView, fieldName, (column) => column.MaxLength);
            }
            else
            {
                IEnumerable enumerable = dataSource as IEnumerable;
                if (enumerable != null)
                {
                    length = DataSourceManager.GetValueFromAttribute<StringLengthAttribute, int>(enumerable, fieldName, (a) => a.MaximumLength);
                }
            }

            // Data Annotation -1 for not set
            if (length < 0)
            {
                // For example, an unset DataColumn.MaxLength of -1 becomes 0 here rather than
                // being assigned as a negative MaxLength.
                length = 0;
            }
            return length;
        }

    }
}
