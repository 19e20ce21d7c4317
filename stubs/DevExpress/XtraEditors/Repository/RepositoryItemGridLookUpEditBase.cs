// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEditBase): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemGridLookUpEditBase : RepositoryItemLookUpEditBase {
    public new GridLookUpEditBase OwnerEdit => (GridLookUpEditBase)base.OwnerEdit;
    public GridView View { get; set; } = new GridView();
    public GridView PopupView { get => View; set => View = value; }
    /// <summary>The editors the popup grid's columns use.</summary>
    public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
    /// <summary>Makes a view column for each field of the data source.</summary>
    public void PopulateViewColumns() => View.PopulateColumns(DataSource);
    public void BeginUpdate() { }
    public void EndUpdate() => OnChanged();
    public event CancelEventHandler BeforePopup { add => QueryPopUp += value; remove => QueryPopUp -= value; }
}
