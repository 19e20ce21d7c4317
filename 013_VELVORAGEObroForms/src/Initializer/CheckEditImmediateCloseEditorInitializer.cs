/*
 * Commits a grid check box edit as soon as its value changes: the handler closes the grid's active
 * editor and refreshes the data. It detaches itself during these calls, so any EditValueChanged
 * they raise doesn't re-enter it, and reattaches afterwards.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System;

namespace VELVORA.GEObüro.Forms.Initializer;

public class CheckEditImmediateCloseEditorInitializer
{
    private readonly RepositoryItemCheckEdit checkEdit;
    private readonly GridView gridView;

    public CheckEditImmediateCloseEditorInitializer(RepositoryItemCheckEdit checkEdit, GridView gridView)
    {
        this.gridView = gridView;
        this.checkEdit = checkEdit;
        checkEdit.EditValueChanged += CheckEdit_EditValueChanged;
    }

    private void CheckEdit_EditValueChanged(object sender, EventArgs e)
    {
        checkEdit.EditValueChanged -= CheckEdit_EditValueChanged;

        gridView.CloseEditor();
        gridView.RefreshData();

        checkEdit.EditValueChanged += CheckEdit_EditValueChanged;
    }
}
