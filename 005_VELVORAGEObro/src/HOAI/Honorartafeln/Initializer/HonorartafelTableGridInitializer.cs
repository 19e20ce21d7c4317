/*
 * Keeps a grid showing the selected Honorartafel's DataTable. The data source and the columns
 * follow selection changes, table edits and loading.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;

namespace VELVORA.GEObüro.HOAI.Honorartafeln.Initializer
{
	public class HonorartafelTableGridInitializer
    {
        internal HonorartafelTableGridInitializer(BindingSource bindingSourceHonorartafel, GridView gridViewHonorartafel, HonorartafelController controller)
        {
            // Handlers for the same event run in subscription order, so the data source is swapped
            // before the handler below rebuilds the columns.
            controller.SelectedHonorartafelChanged += (sender, e) =>
            {
                bindingSourceHonorartafel.DataSource = controller.HonorartafelTable;
                gridViewHonorartafel.RefreshData();
            };
            controller.Loaded += (sender, e) =>
            {
                bindingSourceHonorartafel.DataSource = controller.HonorartafelTable;
            };
            controller.HonorartafelTableModified += (sender, e) =>
            {
                // Adding or removing a column changes the DataTable schema, so the grid columns
                // are regenerated.
                gridViewHonorartafel.PopulateColumns();
            };
            controller.SelectedHonorartafelChanged += (sender, e) =>
            {
                gridViewHonorartafel.PopulateColumns();
                gridViewHonorartafel.BestFitColumns();
                // Same rule as the controller's CanEdit: only user-defined tables are editable.
                gridViewHonorartafel.OptionsBehavior.Editable = controller.SelectedHonorartafel != null && controller.SelectedHonorartafel.Benutzerdefiniert;
            };
        }
    }
}
