/*
 * Gives a grid column a lookup editor over a list. The editor shows displayMember and stores
 * valueMember, has no header, footer or typed text, and accepts null, which it shows as empty
 * text. A null column or null data source returns null and changes nothing.
 */
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace VELVORA.Core.Forms.Extensions
{
    public static class GridColumnExtensions
    {
        public static RepositoryItemLookUpEdit CustomSetLookupEditRepository<T>(this GridColumn gc, string valueMember, string displayMember, IEnumerable<T> dataSource)
        {
            if (gc == null)
                return null;

            if (dataSource == null)
                return null;

            var repo = new RepositoryItemLookUpEdit
            {
                AutoHeight = false,
                ValueMember = valueMember,
                DisplayMember = displayMember,
                DataSource = dataSource,
                ShowHeader = false,
                ShowFooter = false,
                UseDropDownRowsAsMaxCount = true,
                TextEditStyle = TextEditStyles.HideTextEditor,
                AllowNullInput = DefaultBoolean.True,
                BestFitMode = BestFitMode.BestFit,
                NullText = string.Empty,
                NullValuePrompt = string.Empty,
                NullValuePromptShowForEmptyValue = true,
            };
            
            // Only the display member gets a column, so the dropdown lists a single field.
            repo.Columns.Add(new LookUpColumnInfo(displayMember));

            gc.ColumnEdit = repo;
            // When the column is disposed, the editor is detached and disposed with it, so the
            // repository item lives as long as the column.
            gc.Disposed += (_, _) =>
            {
                gc.ColumnEdit = null;
                repo.Dispose();
                repo = null;
            };
            return repo;
        }
    }
}
