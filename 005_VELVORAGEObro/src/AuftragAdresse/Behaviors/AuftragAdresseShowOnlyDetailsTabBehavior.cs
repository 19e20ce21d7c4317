/*
 * Reports a relation count of 1 for every master row of the given grid view. Only the first detail
 * relation is therefore offered, whatever the data source defines.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.AuftragAdresse.Behaviors;

public class AuftragAdresseShowOnlyDetailsTabBehavior
{
    private readonly GridView gridView;

    public AuftragAdresseShowOnlyDetailsTabBehavior(GridView gridView)
    {
        this.gridView = gridView;
        this.gridView.MasterRowGetRelationCount += GridView_MasterRowGetRelationCount;
    }

    private void GridView_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
    {
        e.RelationCount = 1;
    }
}
