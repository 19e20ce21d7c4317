/*
 * Hosts a Kanban tile board of order-board items and connects its grouping buttons, tile context
 * buttons and assistant button to commands. The constructor builds the grouping buttons, sets
 * column field names, registers grid column setup, applies tile options and hooks context-button
 * clicks; in design mode it stops right after InitializeComponent. A context-button click asks the
 * GetCommand delegate for a command, resolves the clicked tile to its IAuftragsboardItem and
 * executes the command with it. The assistant command runs once during construction and again on
 * each assistant button click.
 */
using System;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.GEObüro.Aufgaben.Initializer;
using VELVORA.GEObüro.Auftragsboard.Dal;
using VELVORA.GEObüro.KanbanBoard;
using VELVORA.GEObüro.XtraGrid;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Auftragsboard.Forms
{
    public partial class AuftragsboardControl : XtraUserControl
    {
        private readonly AuftragsboardViewModel viewModel;
        /// <summary>
        /// These values are the keys of the three items in radioButtonGroup1, so code reading the
        /// selected grouping compares against them.
        /// </summary>
        public const int Vorgangsarten = 0;
        public const int Projekte = 1;
        public const int Auftragsarten = 2;

        /// <summary>
        /// Set by the owner. While it is null, context-button clicks do nothing, and a null command
        /// from it is also ignored.
        /// </summary>
        public Func<ContextButton, ICommand> GetCommand;

        public AuftragsboardControl(AuftragsboardViewModel viewModel)
        {
            this.viewModel = viewModel;
            InitializeComponent();

            // In the designer only the layout is needed, so the runtime wiring below is skipped.
            if (Designer.DesignMode)
            {
                return;
            }

            InitGruppierungsButton();

            BindTo();

            InitAutoGridColumns();

            new TileViewContextButtonSetBackColor(tileView1);
            new TileViewShowAufgabenAnzahlInHeader(tileView1);
            TileViewConfigurator.ConfigureFont(tileView1);

            tileView1.OptionsKanban.ShowGroupBackground = DefaultBoolean.True;
            tileView1.OptionsKanban.GroupFooterButton.Visible = DefaultBoolean.False;
            tileView1.OptionsKanban.GroupHeaderContextButtonOptions.AnimationType = ContextAnimationType.None;

            tileView1.OptionsHtmlTemplate.ItemAutoHeight = true;
            tileView1.OptionsTiles.IndentBetweenGroups = 10;
            // Overrides the designer's tile size of 248x260 with a height of 135.
            tileView1.OptionsTiles.ItemSize = new System.Drawing.Size(248, 135);
            tileView1.OptionsTiles.LayoutMode = DevExpress.XtraGrid.Views.Tile.TileViewLayoutMode.Kanban;
            tileView1.ContextButtonClick += TileView1_ContextButtonClick;
            new TileViewShowTooltipForItemElement(toolTipController1, gridControl1, tileView1);

            simpleButtonAuftragsübersichtAssistent.Click += (_, __) => OpenAuftragsübersichtAssistent(isAutoOpened: false);
            // The automatic call passes true and the button passes false, so the command can tell
            // the two cases apart.
            OpenAuftragsübersichtAssistent(isAutoOpened: true);
        }

        private void OpenAuftragsübersichtAssistent(bool isAutoOpened = true)
        {
            Command.Execute(viewModel.StartAssistentCommand, isAutoOpened);
        }

        protected override void OnFirstLoad()
        {
            base.OnFirstLoad();

            ((VELVORAForm)FindForm()).HelpUri.CustomHelpUri += (_, e) =>
            {
                e.Uri = "Auftragsübersicht\\Auftragsübersicht.htm";
            };

        }

        private void InitGruppierungsButton()
        {
            radioButtonGroup1.Items.AddRange(new DevExpress.UITemplates.Collection.Editors.ButtonGroupItem[] {
                new DevExpress.UITemplates.Collection.Editors.ButtonGroupItem(Vorgangsarten, "Vorgangsarten"),
                new DevExpress.UITemplates.Collection.Editors.ButtonGroupItem(Projekte, "Projekte"),
                new DevExpress.UITemplates.Collection.Editors.ButtonGroupItem(Auftragsarten, "Auftragsarten")
            });
        }

        private void BindTo()
        {
            tileViewColumnBearbeiter.FieldName = "BearbeiterId";
            tileViewColumnBeschreibung.FieldName = "Beschreibung";
            // Group column and VorgangsartId column share one field, so tiles are grouped into
            // Kanban columns by Vorgangsart.
            tileViewColumnGruppenId.FieldName = "VorgangsartId";
            tileViewColumnId.FieldName = "ID";
            tileViewColumnAuftrag.FieldName = "AuftragId";
            tileViewColumnTageText.FieldName = "TageText";
        }

        public bool IsGeplantButton(ContextItem item) => IsButton("START", item);
        public bool IsOpenVorgangButton(ContextItem item) => IsButton("OPEN", item);
        public bool IsCloseVorgangButton(ContextItem item) => IsButton("ENDE", item);

        /// <summary>
        /// The designer tags the three context buttons START, OPEN and ENDE; a null or non-string
        /// Tag compares unequal and gives false.
        /// </summary>
        private bool IsButton(string name, ContextItem item)
        {
            return name.Equals(item.Tag);
        }

        private void TileView1_ContextButtonClick(object sender, ContextItemClickEventArgs e)
        {
            if (GetCommand == null) { return; }

            ContextButton contextButton = (ContextButton)e.Item;
            var senderView = (DevExpress.XtraGrid.Views.Tile.TileView)sender;
            var dataItem = (DevExpress.XtraGrid.Views.Tile.TileViewItem)e.DataItem;
            ICommand command = GetCommand(contextButton);

            ExecuteCommand(senderView, dataItem, command);
        }

        private void ExecuteCommand(DevExpress.XtraGrid.Views.Tile.TileView tileView, DevExpress.XtraGrid.Views.Tile.TileViewItem item, ICommand command)
        {
            if (command == null)
            {
                return;
            }

            // Maps the clicked tile back to its data row, which becomes the command parameter.
            var element = TileViewItems.GetAufgabeItem<IAuftragsboardItem>(tileView, item);
            Command.Execute(command, element);
        }

        private AutoGridColumnInitializer InitAutoGridColumns()
        {
            var init = new AutoGridColumnInitializer() { GridControl = gridControl1, };
            var fkDic = init.AutoGridColumnManager.ForeignKeyColumnNames;
            // Foreign key columns are shown through the named lookup sources instead of raw ids.
            fkDic.Add("BearbeiterId", "#Benutzer");
            fkDic.Add("AuftragId", "#Auftrag");

            init.BeforeLoad += GridInit_BeforeLoad_LoadAllStatus_ForShowData;
            init.BeforeLoad += GridInit_BeforeLoad_LoadAnsichten;
            return init;
        }

        private void GridInit_BeforeLoad_LoadAnsichten(object sender, EventArgs e)
        {
            var init = (AutoGridColumnInitializer)sender;
            // Removes itself, so the view editor is attached only on the first load; the
            // user-loading handler stays subscribed and runs before every load.
            init.BeforeLoad -= GridInit_BeforeLoad_LoadAnsichten;
            editorWrapperControlAnsicht.Attach(init.AutoGridColumnManager.RepositoryItemAdapter, init.AutoGridColumnManager.Executor);
        }
        private void GridInit_BeforeLoad_LoadAllStatus_ForShowData(object sender, EventArgs e)
        {
            var init = (AutoGridColumnInitializer)sender;

            LoadAllData(init, "GBBenutzer");
        }

        private void LoadAllData(AutoGridColumnInitializer init, string tableName)
        {
            // Invalidating the loader's model makes the next access load the table again rather
            // than reuse cached rows.
            init.AutoGridColumnManager.RepositoryItemAdapter.GetLoader(tableName).Model.Invalidate();
        }
    }
}
