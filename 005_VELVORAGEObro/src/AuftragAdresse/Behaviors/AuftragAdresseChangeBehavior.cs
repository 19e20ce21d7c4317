/*
 * Reloads a master row's detail when its address or order cell is edited. It does this by
 * collapsing and re-expanding that row in the grid view given at construction.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.AuftragAdresse.Behaviors;

public class AuftragAdresseChangeBehavior
{
    private readonly GridView view;

    public AuftragAdresseChangeBehavior(GridView view)
    {
        this.view = view;
        this.view.CellValueChanged += View_CellValueChanged;
    }

    private void View_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
    {
        switch (e.Column.FieldName)
        {
            case "#Adresse":
            case "#Auftrag":
                RefreshDetailsView(e.RowHandle);
                break;
        }
    }

    private void RefreshDetailsView(int rowHandle)
    {
        // Only an expanded row is toggled. Collapsing and then expanding makes the grid build the
        // detail view again from the changed key values, and collapsed rows stay as they are.
        if (view.GetMasterRowExpanded(rowHandle))
        {
            view.SetMasterRowExpanded(rowHandle, false);
            view.SetMasterRowExpanded(rowHandle, true);
        }
    }
}
