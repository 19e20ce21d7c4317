/*
 * Builds the address page in code: a place chooser docked at the top, an "Adressen" group whose
 * first grid fills the middle, and a second grid of fixed height at the bottom. The constructor
 * only creates and arranges these controls. InitializeBy must then be called with a controller: it
 * binds the first grid to the controller's address table and hands the chooser, grids, views and
 * column initializer to initializer classes that wire them to each other. The column initializer
 * belongs to this control and is disposed with it.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Gemarkungen.Data.Models;
using VELVORA.GEObüro.Gemarkungen.Initializer;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Gemarkungen.Forms
{
    /// <summary>
    /// The addresses of a land registry place: the place is chosen above, its own addresses are
    /// edited in the first grid, and the addresses of the levels above it are listed, read-only, in
    /// the second.
    /// </summary>
    public class GemarkungAdressenControl : XtraUserControl
    {
        public AutoGridColumnInitializer autoGridColumnInitializer1;
        public GridControl gridControl1;
        public GridControl gridControl2;
        private readonly GridView gridView1;
        private readonly GridView gridView2;
        private readonly GroupControl groupControlAdressen;
        private readonly GemarkungAdressenLocationControl locationSelector;
        private readonly RepositoryItemImageComboBox repositoryItemImageComboBoxTyp;

        public GemarkungAdressenControl()
        {
            locationSelector = new GemarkungAdressenLocationControl { Dock = DockStyle.Top, Name = "locationSelector" };
            gridControl1 = new GridControl { Dock = DockStyle.Fill, Name = "gridControl1" };
            gridView1 = new GridView { Name = "gridView1" };
            gridControl1.MainView = gridView1;
            gridView1.GridControl = gridControl1;
            gridView1.OptionsView.ShowGroupPanel = false;
            // The first grid's columns come from this initializer, with "ID" and "Typ" listed for
            // removal; they name the level row that an address belongs to.
            autoGridColumnInitializer1 = new AutoGridColumnInitializer { ColumnNamesToRemove = new[] { "ID", "Typ" } };
            autoGridColumnInitializer1.GridControl = gridControl1;
            groupControlAdressen = new GroupControl { Dock = DockStyle.Fill, Name = "groupControlAdressen", Text = "Adressen" };
            groupControlAdressen.Controls.Add(gridControl1);

            gridControl2 = new GridControl { Dock = DockStyle.Bottom, Height = 150, Name = "gridControl2" };
            gridView2 = new GridView { Name = "gridView2" };
            gridControl2.MainView = gridView2;
            gridView2.GridControl = gridControl2;
            gridView2.OptionsView.ShowGroupPanel = false;
            // The levels of the addresses above: the level's image and name.
            repositoryItemImageComboBoxTyp = new RepositoryItemImageComboBox();
            // Each Typen value becomes an item whose value and image index are both its number, so
            // a "Typ" cell holding that number shows the value's name.
            foreach (BaseGemarkungsRepository.Typen typ in System.Enum.GetValues(typeof(BaseGemarkungsRepository.Typen)))
                repositoryItemImageComboBoxTyp.Items.Add(new ImageComboBoxItem(typ.ToString(), (int)typ, (int)typ));
            gridControl2.RepositoryItems.Add(repositoryItemImageComboBoxTyp);
            // The second grid's columns are fixed here rather than generated. Only "Typ" gets the
            // image combo box; the other columns keep the default editor.
            foreach (var field in new[] { "Typ", "Name", "#Adresse", "#Adresstyp", "Info" })
                gridView2.Columns.Add(new GridColumn { FieldName = field, Visible = true, ColumnEdit = field == "Typ" ? repositoryItemImageComboBoxTyp : null });

            // The fill group is added first so that it is docked last and takes only the space the
            // top chooser and the bottom grid leave.
            Controls.Add(groupControlAdressen);
            Controls.Add(gridControl2);
            Controls.Add(locationSelector);
        }

        public GemarkungAdressenLocationControl LocationSelector => locationSelector;

        /// <summary>
        /// Connects the place choice and both grids to the controller.
        /// </summary>
        public void InitializeBy(IGemarkungController controller)
        {
            locationSelector.InitializeBy(controller);
            gridControl1.DataSource = controller.DataTableGemarkungsAdressen;
            // The initializers are not kept; each does its work through its constructor and the
            // parts it is handed. The chooser is connected and the first grid bound before any of
            // them is created.
            new GemarkungsAutoGridInitializer(autoGridColumnInitializer1);
            new GemarkungsAdressenInitializer(locationSelector, controller, autoGridColumnInitializer1, gridControl1, gridView1);
            new GemarkungsFremdAdressenGridInitializer(gridControl2, gridView1, gridView2, autoGridColumnInitializer1, controller, locationSelector);
            new GemarkungsGroupControlInitializer(controller, groupControlAdressen, locationSelector);
            new GemarkungsLocationComboBoxInitializer(repositoryItemImageComboBoxTyp);
        }

        protected override void Dispose(bool disposing)
        {
            // The column initializer is released only on a disposing call, and the null check
            // covers the case where the public field was cleared.
            if (disposing)
                autoGridColumnInitializer1?.Dispose();
            base.Dispose(disposing);
        }
    }
}
