using System;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Tile;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Aufgaben.Dal;
using VELVORA.GEObüro.Aufgaben.Initializer;
using VELVORA.GEObüro.KanbanBoard;

namespace VELVORA.GEObüro.Aufgaben
{
    /// <summary>
    /// The task board: one tile per task, grouped in kanban columns by task group and sorted within
    /// a group by Sortierung. Each tile carries buttons to open its link, share, finish or delete
    /// it; the buttons to add a task and to delete the finished tasks act on the tile's group.
    /// </summary>
    public class AufgabenControl : XtraUserControl
    {
        private const string OpenLink = "LINK";
        private const string Share = "SHARE";
        private const string Done = "DONE";
        private const string Delete = "DELETE";
        private const string Add = "ADD";
        private const string DeleteAll = "DELETEALL";

        public GridControl gridControl1;
        public TileView tileView1;
        public TileViewColumn tileViewColumnSortierung;

        /// <summary>
        /// Set by the owner to map a clicked tile button to its command. While it is null, button
        /// clicks are ignored.
        /// </summary>
        public Func<ContextButton, ICommand> GetCommand;

        public AufgabenControl()
        {
            Name = "AufgabenControl";
            tileView1 = new TileView { Name = "tileView1" };
            gridControl1 = new GridControl { Name = "gridControl1", Dock = DockStyle.Fill, MainView = tileView1 };
            tileView1.GridControl = gridControl1;
            tileViewColumnSortierung = new TileViewColumn { Name = "tileViewColumnSortierung", FieldName = "Sortierung" };
            var tileViewColumnGruppe = new TileViewColumn { Name = "tileViewColumnGruppe", FieldName = "AufgabenGruppenId" };
            tileView1.Columns.Add(tileViewColumnGruppe);
            tileView1.Columns.Add(tileViewColumnSortierung);
            tileView1.ColumnSet.GroupColumn = tileViewColumnGruppe;
            tileView1.OptionsTiles.LayoutMode = TileViewLayoutMode.Kanban;
            foreach (var (tag, text) in new[] { (OpenLink, "Verknüpfung öffnen"), (Share, "Aufgabe teilen"), (Done, "Aufgabe erledigt"), (Delete, "Aufgabe löschen"), (Add, "Aufgabe hinzufügen"), (DeleteAll, "Erledigte Aufgaben löschen") })
                tileView1.ContextButtons.Add(new ContextButton { Name = "contextButton" + tag, Tag = tag, ToolTip = text });
            tileView1.ContextButtonClick += TileView1_ContextButtonClick;
            Controls.Add(gridControl1);

            PopupContainerControl = new PopupContainerControl { Name = "popupContainerControl" };

            new TileViewContextButtonSetBackColor(tileView1);
            new TileViewShowAufgabenAnzahlInHeader(tileView1);
            TileViewConfigurator.ConfigureFont(tileView1);
        }

        /// <summary>
        /// The popup of the board's settings, kept with the user's settings.
        /// </summary>
        public PopupContainerControl PopupContainerControl { get; }

        public bool IsOpenLinkButton(ContextItem item) => IsButton(OpenLink, item);
        public bool IsShareButton(ContextItem item) => IsButton(Share, item);
        public bool IsDoneButton(ContextItem item) => IsButton(Done, item);
        public bool IsDeleteButton(ContextItem item) => IsButton(Delete, item);
        public bool IsAddButton(ContextItem item) => IsButton(Add, item);
        public bool IsDeleteAllButton(ContextItem item) => IsButton(DeleteAll, item);

        private bool IsButton(string name, ContextItem item) => name.Equals(item.Tag);

        private void TileView1_ContextButtonClick(object sender, ContextItemClickEventArgs e)
        {
            if (GetCommand == null)
                return;

            var command = GetCommand((ContextButton)e.Item);
            if (command == null)
                return;

            var item = (TileViewItem)e.DataItem;
            Command.Execute(command, TileViewItems.GetAufgabeItem<IAufgabeItem>(tileView1, item));
        }
    }
}
