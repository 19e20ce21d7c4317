/*
 * Connects a favorites grid, whose rows are article labels, to an ArtikelLabelController built
 * from the database connector. The constructor marks generated favorite columns read-only and ties
 * the controller's loading events to the grid's binding source. It also sets up a row context menu
 * and drag and drop. Services dropped from the services grid are added at the drop position,
 * favorites dragged inside the grid are reordered, and every such change is followed by Save.
 * InitBinding must be called afterwards to wire the label editor, its buttons and the Ctrl+Shift+F
 * shortcut, and Load starts the controller's load.
 */
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms.Initializer
{
    public class LeistungsFavoritenInitializer
    {
        private GridView gridView1;
        private GridControl gridControlFavoriten;
        private GridView gridViewLeistungen;
        private AutoGridColumnInitializerCore autoGridColumnInitializerFavorit;
        private BindingSource artikelstammLabelBindingSource;
        private Action<int> openArtikelstamm;
        private Func<int[]> artikelstammIdsFromSelection;
        private GridLookUpEditBase edit;
        private DockPanel dockPanel;
        private ContextMenu contextMenu;
        private IEnumerable<string> lizensierteKlassennamen;
        private Func<Form> findForm;

        public ArtikelLabelController Controller { get; set; }

        public LeistungsFavoritenInitializer(
            IDbConnector dbConnector,
            GridControl gridControlFavoriten,
            GridView gridViewLeistungen,
            GridView gridView1,
            AutoGridColumnInitializerCore autoGridColumnInitializerFavorit,
            BindingSource artikelstammLabelBindingSource,
            Func<int[]> GetArtikelstammIdsFromSelection,
            Action<int> OpenArtikelstamm,
            IEnumerable<string> lizensierteKlassennamen,
            Func<Form> findForm)
        {
            this.findForm = findForm;
            this.lizensierteKlassennamen = lizensierteKlassennamen;
            this.openArtikelstamm = OpenArtikelstamm;
            this.artikelstammIdsFromSelection = GetArtikelstammIdsFromSelection;
            this.artikelstammLabelBindingSource = artikelstammLabelBindingSource;
            this.autoGridColumnInitializerFavorit = autoGridColumnInitializerFavorit;
            this.gridViewLeistungen = gridViewLeistungen;
            this.gridControlFavoriten = gridControlFavoriten;
            this.gridView1 = gridView1;
            this.gridView1.OptionsFind.AllowFindPanel = false;
            // The controller is created before the Init methods below because they subscribe to
            // its events. CreateController reads lizensierteKlassennamen and gridControlFavoriten,
            // so those fields must already be assigned.
            this.Controller = this.CreateController(dbConnector);

            // Registers the PrepareColumn handler before InitFavoriten calls InitColumns.
            // InitContextMenu looks up the "#Artikelstamm" repository item, whose name is mapped
            // in InitFavoriten, so this order matters.
            this.PretendFullLoadArtikelstammColumn();
            this.InitFavoriten();
            this.InitContextMenu();
            this.InitDragDrop();

            // Hooking the form's KeyDown is deferred to the grid's first Load, so findForm is only
            // called then.
            this.gridControlFavoriten.Load += this.GridControlFavoriten_Load;
        }

        private void PretendFullLoadArtikelstammColumn()
        {
            this.autoGridColumnInitializerFavorit.AutoGridColumnManager.PrepareColumn += (GridColumn column) => column.OptionsColumn.ReadOnly = true;
        }

        private void GridControlFavoriten_Load(object sender, EventArgs e)
        {
            // Unsubscribes itself so the form handler is attached only once, even if Load fires
            // again.
            this.gridControlFavoriten.Load -= this.GridControlFavoriten_Load;
            this.findForm().KeyDown += this.LeistungsFavoritenInitializer_KeyDown;
        }

        private void LeistungsFavoritenInitializer_KeyDown(object sender, KeyEventArgs e)
        {
            // Until InitBinding has stored edit and dockPanel, edit is null and the shortcut does
            // nothing.
            if(e.Shift && e.Control && e.KeyCode == Keys.F && this.edit != null)
            {
                this.dockPanel.Show();
                this.edit.Focus();
            }
        }

        private ArtikelLabelController CreateController(IDbConnector dbConnector)
        {
            // The repository's query is limited by the licensed class names passed to the
            // constructor.
            ArtikelstammLabelRepository labelRepository = new ArtikelstammLabelRepository(dbConnector, new ArtikelstammLabelQuery(this.lizensierteKlassennamen));
            IUserCommunicator userCommunicator = CoreFactory.CreateUserCommunicator(this.gridControlFavoriten.FindForm());
            // The same user communicator instance is returned each time the creator is asked for
            // one.
            var creator = new FuncServiceCreator<IUserCommunicator>(() => userCommunicator);
            return new ArtikelLabelController(labelRepository, creator);
        }

        private void InitFavoriten()
        {
            this.autoGridColumnInitializerFavorit.AutoGridColumnManager.ForeignKeyColumnNames.Add("ArtikelstammId", "#Artikelstamm");
            this.autoGridColumnInitializerFavorit.AutoGridColumnManager.ForeignKeyColumnNames.Add("RechnungsmodulId", "#Rechnungsmodul");

            this.Controller.Loaded += (_, __) =>
            {
                // Setting DataSource to null first forces the binding source to rebind even if
                // Items returns the same collection.
                this.artikelstammLabelBindingSource.DataSource = null;
                this.artikelstammLabelBindingSource.DataSource = this.Controller.Items;
            };
            // Loading and Loaded bracket the load with BeginUpdate and EndUpdate. The Loaded
            // handlers run in subscription order, so rebinding happens before EndUpdate.
            this.Controller.Loading += (_, __) => this.gridControlFavoriten.BeginUpdate();
            this.Controller.Loaded += (_, __) => this.gridControlFavoriten.EndUpdate();
            this.gridView1.OptionsBehavior.ReadOnly = true;

            this.autoGridColumnInitializerFavorit.InitColumns();

            GridControlDeleteRowsByKeyInitializer favoritenRemover = new GridControlDeleteRowsByKeyInitializer(this.gridControlFavoriten);
            // Rows removed by key through the delete initializer are persisted immediately.
            favoritenRemover.RowsDeleted += (_, __) => this.Controller.Save();
            this.Controller.AddAllArtikelToAnsatz += this.Controller_AddAllArtikelToAnsatz;
        }

        /// <summary>
        /// Selects every row of the favorites manager's main view and runs its executor, the same
        /// action as "Übernehmen". It then clears the selection, so all entries are taken over at
        /// once.
        /// </summary>
        private void Controller_AddAllArtikelToAnsatz(object sender, EventArgs e)
        {
            GridView view = (GridView)this.autoGridColumnInitializerFavorit.AutoGridColumnManager.GridControl.MainView;
            view.SelectAll();
            this.autoGridColumnInitializerFavorit.AutoGridColumnManager.Executor.Execute(null, null);
            view.ClearSelection();
        }

        private void InitContextMenu()
        {
            // The grid control itself gets an empty menu. The custom menu is shown from MouseDown
            // only when the click hits a row.
            this.gridControlFavoriten.ContextMenu = new ContextMenu();
            this.gridControlFavoriten.MouseDown += this.GridControlFavoriten_MouseDown;

            this.contextMenu = new ContextMenu();

            MenuItem itemÜbernehmen = new MenuItem("Übernehmen", (_, __) => this.autoGridColumnInitializerFavorit.AutoGridColumnManager.Executor.Execute(null, null));
            MenuItem itemShowArtikelstamm = new MenuItem("Artikelstamm öffnen ...", (_, __) => this.OpenArtikelstamm());
            MenuItem itemDelete = new MenuItem("Löschen", (_, __) =>
            {
                // Selected rows are deleted from the view first, then the controller saves the
                // result.
                this.gridView1.DeleteSelectedRows();
                this.Controller.Save();
            });

            this.contextMenu.MenuItems.Add(itemÜbernehmen);
            this.contextMenu.MenuItems.Add(itemShowArtikelstamm);
            this.contextMenu.MenuItems.Add(new MenuItem("-"));
            this.contextMenu.MenuItems.Add(itemDelete);

            ((RepositoryItemLookUpEditBase)this.autoGridColumnInitializerFavorit.AutoGridColumnManager.GetRepositoryItem("#Artikelstamm")).ContextMenu = this.contextMenu;
        }

        private void GridControlFavoriten_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.ShowLeistungZuweisenMenu(this.gridView1.CalcHitInfo(new Point(e.X, e.Y)));
            }
        }

        private void ShowLeistungZuweisenMenu(GridHitInfo hi)
        {
            // Clicks on headers, empty space or other areas show no menu.
            if (hi.HitTest == GridHitTest.Row || hi.HitTest == GridHitTest.RowCell)
            {
                contextMenu.Show(this.gridControlFavoriten, hi.HitPoint);
            }
        }

        private void OpenArtikelstamm()
        {
            // Only the first selected row is opened; with no selection nothing happens.
            int[] rows = gridView1.GetSelectedRows();
            if (rows == null || rows.Length == 0)
            {
                return;
            }

            IArtikelstammLabel artikellabel = (IArtikelstammLabel)this.gridView1.GetRow(rows[0]);
            this.openArtikelstamm(artikellabel.ArtikelstammId);
        }

        private void InitDragDrop()
        {
            Action<IDragDropInfo> dropLabel = (IDragDropInfo o) =>
            {
                // The drag payload's type decides the action, and any other payload type is
                // ignored. For services, each article id goes to consecutive positions from the
                // drop point. For example, three services dropped at position 2 land at 2, 3 and
                // 4, and a single Save follows all adds.
                if (o.Tag is ILeistung[])
                {
                    int[] articleIds = ((ILeistung[]) o.Tag).Cast<ILeistung>().Select(item => item.ArtikelstammId).ToArray();
                    for (int u = 0; u < articleIds.Length; u++)
                    {
                        int itemArticleId = articleIds[u];
                        this.Controller.AddToLabel(itemArticleId, o.DropPosition + u);
                    }
                    this.Controller.Save();
                }
                else if (o.Tag is IArtikelstammLabel[])
                {
                    // Favorites dragged within the grid are moved as a block to the drop position
                    // and then saved.
                    IArtikelstammLabel[] sourceItems = (IArtikelstammLabel[])o.Tag;
                    this.Controller.MoveTo(sourceItems, o.DropPosition);
                    this.Controller.Save();
                }
            };

            // Copy is accepted only for ILeistung arrays and Move only for IArtikelstammLabel
            // arrays. This matches the effects the two drag sources below start with.
            DragDropAction leistungenToFavoritenAction = new DragDropAction {Effect = DragDropEffects.Copy, Type = typeof(ILeistung[])};
            DragDropAction favoritenToFavoritenAction = new DragDropAction {Effect = DragDropEffects.Move, Type = typeof(IArtikelstammLabel[])};

            new GridControlDragInitializer<ILeistung>(this.gridViewLeistungen, DragDropEffects.Copy);
            new GridControlDragInitializer<IArtikelstammLabel>(this.gridView1, DragDropEffects.Move);
            // The favorites grid is the drop target; it paints an insertion line and passes the
            // drop to dropLabel.
            new GridControlDropPaintLineInitializer(this.gridControlFavoriten, dropLabel, leistungenToFavoritenAction, favoritenToFavoritenAction);
        }

        public void AddToFavoriten_Click(object sender, EventArgs e)
        {
            // The ids come from the caller-supplied selection delegate, read at click time.
            this.Controller.AddToLabelCommand.Execute(this.artikelstammIdsFromSelection());
        }

        public void AddToNewFavoriten_Click(object sender, EventArgs e)
        {
            this.Controller.AddToNewLabelCommand.Execute(this.artikelstammIdsFromSelection());
        }

        private void ReloadArtikelLabel()
        {
            // Refreshes the label lookup so renamed, added or removed labels appear in the editor.
            const string repositoryName = "GBArtikelLabel";
            this.autoGridColumnInitializerFavorit.RefreshRepositoryItemFor(repositoryName);
        }

        public void InitBinding(EditorWrapperControl editorWrapperControlFavoritArtikelLabel, DockPanel dockPanel)
        {
            // Stored for the Ctrl+Shift+F shortcut, which shows this panel before focusing the
            // editor.
            this.dockPanel = dockPanel;

            // Binds the controller's LabelId to the EditValue of the label editor.
            new ControlDataBinder(this.Controller, nameof(BaseEdit.EditValue))
                .BindTo(editorWrapperControlFavoritArtikelLabel.Edit, nameof(ArtikelLabelController.LabelId), nameof(BaseEdit.EditValue));

            // The wrapped editor must be a GridLookUpEditBase; otherwise the cast throws.
            this.edit = (GridLookUpEditBase)editorWrapperControlFavoritArtikelLabel.Edit;
            // The predefined glyphs only choose icons. Right is delete, Up is add, Close is rename
            // and Left takes all entries into the Ansatz, and the tooltips below state each role.
            var deleteButton = new EditorButton(ButtonPredefines.Right);
            var addButton = new EditorButton(ButtonPredefines.Up);
            var renameButton = new EditorButton(ButtonPredefines.Close);
            var allToAnsatzButton = new EditorButton(ButtonPredefines.Left);

            addButton.ToolTip = "Label hinzufügen";
            deleteButton.ToolTip = "Label löschen";
            renameButton.ToolTip = "Label umbenennen";
            allToAnsatzButton.ToolTip = "Alle Einträge in den Ansatz übernehmen";

            // The buttons appear in the order they are added.
            this.edit.Properties.Buttons.Add(addButton);
            this.edit.Properties.Buttons.Add(deleteButton);
            this.edit.Properties.Buttons.Add(renameButton);
            this.edit.Properties.Buttons.Add(allToAnsatzButton);
            this.edit.Properties.NullText = "<Standard>";

            // Each button click runs the matching controller command.
            new EditorButtonCommandInitializer(this.edit.Properties, deleteButton, this.Controller.RemoveLabelCommand);
            new EditorButtonCommandInitializer(this.edit.Properties, addButton, this.Controller.AddNewLabelCommand);
            new EditorButtonCommandInitializer(this.edit.Properties, renameButton, this.Controller.RenameLabelCommand);
            new EditorButtonCommandInitializer(this.edit.Properties, allToAnsatzButton, this.Controller.AddAllArtikelToAnsatzCommand);
            this.Controller.ArtikelLabelChanged += (_, __) => this.ReloadArtikelLabel();
        }

        public void Load()
        {
            // Raises the controller's Loading and Loaded events, which rebind the favorites grid.
            this.Controller.Load();
        }
    }
}
