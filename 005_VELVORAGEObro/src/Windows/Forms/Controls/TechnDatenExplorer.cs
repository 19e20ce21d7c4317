/*
 * Builds the technical data explorer from a view model and a drop manager. It has a tree of data
 * paths on the left, a file grid filling the rest, two option switches at the bottom, a bar
 * holding an image combo box, and a context menu on the grid. The constructor only builds and
 * arranges the controls; initializer objects it creates wire the tree, the bar, drag and drop and
 * the menu. The grid's data comes from the view model, and the two switches write back to it
 * through data bindings.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using VELVORA.Core.Contracts.Views;
using VELVORA.GEObüro.TechnischeDatenExplorer.DragDrop;
using VELVORA.GEObüro.TechnischeDatenExplorer.Initializers;
using VELVORA.GEObüro.Views;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The explorer of the technical data of an order: the tree of its data paths, the grid of the
    /// files in the chosen path, the bar with the technical program and the file context menu.
    /// Files and folders can be dragged into the tree.
    /// </summary>
    public class TechnDatenExplorer : XtraUserControl, IViewModelProvider
    {
        private readonly TechnDatenExplorerViewModel viewModel;
        private readonly BarManager barManager;

        public TechnDatenExplorer(TechnDatenExplorerViewModel viewModel, DropManager dropManager)
        {
            this.viewModel = viewModel;
            Name = "TechnDatenExplorer";

            TreeList = new TreeList { Name = "treeListDatenpfade", Dock = DockStyle.Left, Width = 250 };
            GridView = new GridView { Name = "gridViewDateien" };
            GridControl = new GridControl { Name = "gridControlDateien", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            CheckEditAlleDateien = new CheckEdit { Name = "checkEditAlleDateien", Text = "Alle Dateien anzeigen" };
            CheckEditRekursiv = new CheckEdit { Name = "checkEditRekursiv", Text = "Dateien der Unterordner anzeigen" };
            var optionen = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            optionen.Controls.Add(CheckEditAlleDateien);
            optionen.Controls.Add(CheckEditRekursiv);
            // Docking runs from the last added control back to the first. The option panel takes
            // the bottom, the tree takes the left, the splitter sits to the tree's right and
            // resizes it, and the grid fills what remains. Adding them in another order would move
            // the splitter away from the tree.
            Controls.Add(GridControl);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(TreeList);
            Controls.Add(optionen);

            barManager = new BarManager { Form = this };
            var barTechnischeProgramme = new Bar(barManager, "Technische Programme") { DockStyle = BarDockStyle.Top };
            var repositoryItemTechnischeProgramme = new RepositoryItemImageComboBox();
            var barEditItemTechnischeProgramme = new BarEditItem { Edit = repositoryItemTechnischeProgramme };
            barTechnischeProgramme.AddItem(barEditItemTechnischeProgramme);
            barManager.EndUpdate();

            var contextMenu = new ContextMenuStrip();
            var öffnen = new ToolStripMenuItem("Öffnen");
            var dateipfadÖffnen = new ToolStripMenuItem("Dateipfad öffnen");
            var teilen = new ToolStripMenuItem("Teilen");
            var alsMailAnhangSenden = new ToolStripMenuItem("Als Mail-Anhang senden");
            var dateiLöschen = new ToolStripMenuItem("Löschen");
            contextMenu.Items.AddRange(new ToolStripItem[] { öffnen, dateipfadÖffnen, teilen, alsMailAnhangSenden, dateiLöschen });
            GridControl.ContextMenuStrip = contextMenu;

            // The initializers are not stored. Only what their constructors do to the passed
            // controls, view model and drop manager stays in effect.
            new TechnischeDatenpfadTreeStyleInitializer(TreeList);
            new TechnischeDatenpfadTreeBindingInitializer(TreeList, viewModel);
            new TreeDragNDropInitializer(TreeList, dropManager);
            new GridDragNDropInitializer(GridView);
            new TechnischeProgrammBarInitializer(barManager, barTechnischeProgramme, viewModel, barEditItemTechnischeProgramme, repositoryItemTechnischeProgramme);
            // The last argument is a function, not a point. Each time it is called it maps the
            // current mouse position to the grid's client coordinates, so it gives the position at
            // that moment.
            new TechnischeDateienContextMenuIntializer(GridView, viewModel, contextMenu, öffnen, dateipfadÖffnen, teilen, alsMailAnhangSenden, dateiLöschen, () => GridControl.PointToClient(Control.MousePosition));

            GridControl.DataSource = viewModel.TechnischeProgrammDateienDataSource;
            // With OnPropertyChanged, the view model property is set as soon as the check state
            // changes, not only when the editor is validated.
            CheckEditAlleDateien.DataBindings.Add("EditValue", viewModel, nameof(TechnDatenExplorerViewModel.AlleDateienAnzeigen), false, DataSourceUpdateMode.OnPropertyChanged);
            CheckEditRekursiv.DataBindings.Add("EditValue", viewModel, nameof(TechnDatenExplorerViewModel.DateienRekursivAnzeigen), false, DataSourceUpdateMode.OnPropertyChanged);
        }

        public object ViewModel => viewModel;

        public TreeList TreeList { get; }
        public GridControl GridControl { get; }
        public GridView GridView { get; }
        public CheckEdit CheckEditAlleDateien { get; }
        public CheckEdit CheckEditRekursiv { get; }
    }
}
