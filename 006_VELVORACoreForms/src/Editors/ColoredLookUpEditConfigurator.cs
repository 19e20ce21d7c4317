/*
 * Colours the text of a lookup editor by a colour id stored in each row's TextColor column.
 * Derived classes map the id to a Color in GetTextColor, and a null result restores the default
 * fore colour. The colour is applied in two places. SetAppearanceByValue colours the editor itself
 * for the selected key. A RowCellStyle handler hooked in ConfigureBase colours each row of the
 * dropdown grid.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Data;
using static VELVORA.Core.Forms.Editors.DefaultLookUpEditConfigurator;
using System.Drawing;

namespace VELVORA.Core.Forms.Editors;

public abstract class ColoredLookUpEditConfigurator : DefaultLookUpEditConfigurator {

    public static readonly string TextFarbeColumnName = "TextColor";

    public ColoredLookUpEditConfigurator() {
        // Registers the column in the base class's HiddenFields under its upper-case name.
        HiddenFields.Add(TextFarbeColumnName.ToUpper());
    }
    /// <summary>
    /// Receives -1 when the row's TextColor value is not an int, for example DBNull.
    /// </summary>
    protected abstract Color? GetTextColor(int farbId);

    public override void SetAppearanceByValue(RepositoryItem item, AppearanceObject appearance, object value) {
        base.SetAppearanceByValue(item, appearance, value);
        // Only integer keys are looked up. The item must be a grid lookup whose DataSource is a
        // DataTable or DataView, or the casts throw.
        if (value is int) {
            var gridLookUpEdit = (RepositoryItemGridLookUpEditBase)item;
            var repositoryItemTable = GetDataTable(gridLookUpEdit);
            if (gridLookUpEdit.GetRowByKeyValue(value) is DataRowView row) {
                if (repositoryItemTable.Columns.Contains(TextFarbeColumnName)) {
                    var farbId = GetFarbIdFrom(row.Row);
                    SetTextColor(appearance, farbId);
                }
            }
        }
    }

    private int GetFarbIdFrom(DataRow row) {
        return (row[TextFarbeColumnName] as int?) ?? -1;
    }

    private DataTable GetDataTable(RepositoryItemGridLookUpEditBase editItem) {
        var isDataTable = editItem.DataSource is DataTable;
        return isDataTable ? (DataTable)editItem.DataSource : ((DataView)editItem.DataSource).Table;
    }

    protected override void ConfigureBase(RepositoryItem repositoryLookUp) {
        base.ConfigureBase(repositoryLookUp);
        RegisterForCellPaint(repositoryLookUp);
    }

    private void RegisterForCellPaint(RepositoryItem repositoryLookUp) {
        var gridLookUpEdit = (RepositoryItemGridLookUpEditBase)repositoryLookUp;
        // Removing the handler before adding it keeps a single subscription when ConfigureBase
        // runs more than once on the same item.
        gridLookUpEdit.View.RowCellStyle -= View_RowCellStyle;
        gridLookUpEdit.View.RowCellStyle += View_RowCellStyle;
    }

    private void View_RowCellStyle(object sender, RowCellStyleEventArgs e) {
        var gridView = (GridView)sender;
        var row = gridView.GetDataRow(e.RowHandle);
        // Rows of tables without the colour column keep their style unchanged.
        if (row == null || !row.Table.Columns.Contains(TextFarbeColumnName)) {
            return;
        }
        var farbId = GetFarbIdFrom(row);
        SetTextColor(e.Appearance, farbId);
    }

    public void SetTextColor(AppearanceObject appearance, int farbId) {
        var color = GetTextColor(farbId);
        SetForeColor(appearance, color);
    }

    private void SetForeColor(AppearanceObject appearance, Color? color) {
        Decision(color,
            (c) => {
                appearance.ForeColor = color.Value;
            },
            () => {
                AppearanceHelper.SetDefaultForeColor(appearance);
            });
    }

    /// <summary>
    /// Runs exactly one of the two callbacks, depending on whether a colour is present, and skips a
    /// null callback.
    /// </summary>
    private void Decision(Color? color, Action<Color> onSetColor, Action onDefaultColor) {
        if (color != null) {
            onSetColor?.Invoke(color.Value);
        }
        else {
            onDefaultColor?.Invoke();
        }
    }
}
