namespace VELVORA.GEObüro.Auftragsboard.Forms
{
    partial class AuftragsboardControl
    {
        private System.ComponentModel.IContainer components = null;

        public DevExpress.XtraGrid.GridControl gridControl1;
        public DevExpress.XtraGrid.Views.Tile.TileView tileView1;
        private DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnId;
        private DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnGruppenId;
        private DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnBeschreibung;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEditBeschreibung;
        public DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnTageText;
        private DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnBearbeiter;
        private DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnAuftrag;
        private DevExpress.XtraLayout.LayoutControl AuftragsboardControllayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem gridControl1item;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        public DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnVorgangsart;
        public DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnAuftragsart;
        public DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnProjekt;
        public DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnVorgangsartId;
        public DevExpress.UITemplates.Collection.Editors.RadioButtonGroup radioButtonGroup1;
        public DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        public DevExpress.XtraEditors.RadioGroup radioGroupSortierRichtung;
        public DevExpress.XtraEditors.RadioGroup radioGroupSortiertyp;
        public DevExpress.XtraEditors.SimpleButton simpleButtonSortierung;
        public DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnTage;
        public DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnSortierung;
        public DevExpress.XtraEditors.SearchLookUpEdit searchLookUpEditAuftragssuchabfrage;
        private DevExpress.XtraGrid.Views.Grid.GridView searchLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.TileViewColumn tileViewColumnLagerort;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        public Core.Forms.Editors.EditorWrapperControl editorWrapperControlAnsicht;
        public DevExpress.XtraEditors.PopupContainerControl popupContainerControlFilter;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAuftragsübersichtAssistent;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.Utils.ContextButton contextButton1 = new DevExpress.Utils.ContextButton();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuftragsboardControl));
            DevExpress.Utils.ContextButton contextButton3 = new DevExpress.Utils.ContextButton();
            DevExpress.Utils.ContextButton contextButton4 = new DevExpress.Utils.ContextButton();
            DevExpress.XtraEditors.TableLayout.TableColumnDefinition tableColumnDefinition1 = new DevExpress.XtraEditors.TableLayout.TableColumnDefinition();
            DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition1 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
            DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition2 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
            DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition3 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
            DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition4 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
            DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition5 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
            DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition6 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement1 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement2 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement3 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement4 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement5 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement6 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement7 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            DevExpress.XtraGrid.Views.Tile.TileViewItemElement tileViewItemElement8 = new DevExpress.XtraGrid.Views.Tile.TileViewItemElement();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            tileViewColumnId = new DevExpress.XtraGrid.Columns.TileViewColumn();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            tileView1 = new DevExpress.XtraGrid.Views.Tile.TileView();
            tileViewColumnGruppenId = new DevExpress.XtraGrid.Columns.TileViewColumn();
            tileViewColumnBeschreibung = new DevExpress.XtraGrid.Columns.TileViewColumn();
            repositoryItemMemoEditBeschreibung = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            tileViewColumnTageText = new DevExpress.XtraGrid.Columns.TileViewColumn();
            tileViewColumnBearbeiter = new DevExpress.XtraGrid.Columns.TileViewColumn();
            tileViewColumnAuftrag = new DevExpress.XtraGrid.Columns.TileViewColumn();
            tileViewColumnAuftragsart = new DevExpress.XtraGrid.Columns.TileViewColumn();
            tileViewColumnProjekt = new DevExpress.XtraGrid.Columns.TileViewColumn();
            tileViewColumnVorgangsart = new DevExpress.XtraGrid.Columns.TileViewColumn();
            tileViewColumnLagerort = new DevExpress.XtraGrid.Columns.TileViewColumn();
            tileViewColumnVorgangsartId = new DevExpress.XtraGrid.Columns.TileViewColumn();
            tileViewColumnTage = new DevExpress.XtraGrid.Columns.TileViewColumn();
            tileViewColumnSortierung = new DevExpress.XtraGrid.Columns.TileViewColumn();
            toolTipController1 = new DevExpress.Utils.ToolTipController(components);
            AuftragsboardControllayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            popupContainerControlFilter = new DevExpress.XtraEditors.PopupContainerControl();
            groupControl4 = new DevExpress.XtraEditors.GroupControl();
            editorWrapperControlAnsicht = new Core.Forms.Editors.EditorWrapperControl();
            groupControl3 = new DevExpress.XtraEditors.GroupControl();
            searchLookUpEditAuftragssuchabfrage = new DevExpress.XtraEditors.SearchLookUpEdit();
            searchLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            popupContainerEdit2 = new DevExpress.XtraEditors.PopupContainerEdit();
            popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            simpleButtonSortierung = new DevExpress.XtraEditors.SimpleButton();
            groupControl2 = new DevExpress.XtraEditors.GroupControl();
            radioGroupSortierRichtung = new DevExpress.XtraEditors.RadioGroup();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            radioGroupSortiertyp = new DevExpress.XtraEditors.RadioGroup();
            popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            radioButtonGroup1 = new DevExpress.UITemplates.Collection.Editors.RadioButtonGroup();
            simpleButtonAuftragsübersichtAssistent = new DevExpress.XtraEditors.SimpleButton();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            gridControl1item = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)repositoryItemMemoEditBeschreibung).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tileView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)AuftragsboardControllayoutControl1ConvertedLayout).BeginInit();
            AuftragsboardControllayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)popupContainerControlFilter).BeginInit();
            popupContainerControlFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl4).BeginInit();
            groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl3).BeginInit();
            groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)searchLookUpEditAuftragssuchabfrage.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)searchLookUpEdit1View).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupContainerEdit2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupContainerControl1).BeginInit();
            popupContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)radioGroupSortierRichtung.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)radioGroupSortiertyp.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupContainerEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1item).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            SuspendLayout();
            // 
            // tileViewColumnId
            // 
            tileViewColumnId.Caption = "Id";
            tileViewColumnId.FieldName = "ID";
            tileViewColumnId.Name = "tileViewColumnId";
            // 
            // tileViewColumnBeschreibung
            // 
            tileViewColumnBeschreibung.Caption = "Bemerkung";
            tileViewColumnBeschreibung.ColumnEdit = repositoryItemMemoEditBeschreibung;
            tileViewColumnBeschreibung.FieldName = "Beschreibung";
            tileViewColumnBeschreibung.Name = "tileViewColumnBeschreibung";
            tileViewColumnBeschreibung.Visible = true;
            tileViewColumnBeschreibung.VisibleIndex = 0;
            // 
            // repositoryItemMemoEditBeschreibung
            // 
            repositoryItemMemoEditBeschreibung.Name = "repositoryItemMemoEditBeschreibung";
            // 
            // tileViewColumnTageText
            // 
            tileViewColumnTageText.Caption = "Tage";
            tileViewColumnTageText.FieldName = "TageText";
            tileViewColumnTageText.Name = "tileViewColumnTageText";
            tileViewColumnTageText.Visible = true;
            tileViewColumnTageText.VisibleIndex = 1;
            // 
            // tileViewColumnBearbeiter
            // 
            tileViewColumnBearbeiter.Caption = "Bearbeiter";
            tileViewColumnBearbeiter.FieldName = "BearbeiterId";
            tileViewColumnBearbeiter.Name = "tileViewColumnBearbeiter";
            tileViewColumnBearbeiter.Visible = true;
            tileViewColumnBearbeiter.VisibleIndex = 2;
            // 
            // tileViewColumnAuftrag
            // 
            tileViewColumnAuftrag.Caption = "Auftrag";
            tileViewColumnAuftrag.FieldName = "AuftragId";
            tileViewColumnAuftrag.Name = "tileViewColumnAuftrag";
            tileViewColumnAuftrag.Visible = true;
            tileViewColumnAuftrag.VisibleIndex = 3;
            // 
            // tileViewColumnAuftragsart
            // 
            tileViewColumnAuftragsart.Caption = "Auftragsart";
            tileViewColumnAuftragsart.FieldName = "Auftragsart";
            tileViewColumnAuftragsart.Name = "tileViewColumnAuftragsart";
            tileViewColumnAuftragsart.Visible = true;
            tileViewColumnAuftragsart.VisibleIndex = 5;
            // 
            // tileViewColumnProjekt
            // 
            tileViewColumnProjekt.Caption = "Projekt";
            tileViewColumnProjekt.FieldName = "Projekt";
            tileViewColumnProjekt.Name = "tileViewColumnProjekt";
            tileViewColumnProjekt.Visible = true;
            tileViewColumnProjekt.VisibleIndex = 6;
            // 
            // tileViewColumnVorgangsart
            // 
            tileViewColumnVorgangsart.Caption = "Vorgangsart";
            tileViewColumnVorgangsart.FieldName = "Vorgangsart";
            tileViewColumnVorgangsart.Name = "tileViewColumnVorgangsart";
            tileViewColumnVorgangsart.Visible = true;
            tileViewColumnVorgangsart.VisibleIndex = 4;
            // 
            // tileViewColumnLagerort
            // 
            tileViewColumnLagerort.Caption = "Lagerort";
            tileViewColumnLagerort.FieldName = "Lagerort";
            tileViewColumnLagerort.Name = "tileViewColumnLagerort";
            tileViewColumnLagerort.Visible = true;
            tileViewColumnLagerort.VisibleIndex = 8;
            // 
            // gridControl1
            // 
            gridControl1.Location = new System.Drawing.Point(12, 52);
            gridControl1.MainView = tileView1;
            gridControl1.Name = "gridControl1";
            gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemMemoEditBeschreibung });
            gridControl1.Size = new System.Drawing.Size(1654, 946);
            gridControl1.TabIndex = 0;
            gridControl1.ToolTipController = toolTipController1;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { tileView1 });
            // 
            // tileView1
            // 
            tileView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { tileViewColumnId, tileViewColumnGruppenId, tileViewColumnBeschreibung, tileViewColumnTageText, tileViewColumnBearbeiter, tileViewColumnAuftrag, tileViewColumnVorgangsart, tileViewColumnAuftragsart, tileViewColumnProjekt, tileViewColumnVorgangsartId, tileViewColumnTage, tileViewColumnSortierung, tileViewColumnLagerort });
            tileView1.ColumnSet.GroupColumn = tileViewColumnGruppenId;
            contextButton1.AlignmentOptions.Panel = DevExpress.Utils.ContextItemPanel.Top;
            contextButton1.AlignmentOptions.Position = DevExpress.Utils.ContextItemPosition.Far;
            contextButton1.AnimationType = DevExpress.Utils.ContextAnimationType.None;
            contextButton1.Id = new System.Guid("04c55d4f-501f-4150-8f07-4fcb536db0d8");
            contextButton1.ImageOptionsCollection.ItemNormal.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("resource.SvgImage");
            contextButton1.ImageOptionsCollection.ItemNormal.SvgImageSize = new System.Drawing.Size(16, 16);
            contextButton1.Name = "contextButton3";
            contextButton1.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            contextButton1.Tag = "START";
            contextButton1.ToolTip = "Vorgang starten";
            contextButton3.AlignmentOptions.Panel = DevExpress.Utils.ContextItemPanel.Top;
            contextButton3.AlignmentOptions.Position = DevExpress.Utils.ContextItemPosition.Far;
            contextButton3.Id = new System.Guid("f987a780-cc94-4e70-8401-9983ba8947a1");
            contextButton3.ImageOptionsCollection.ItemNormal.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("resource.SvgImage1");
            contextButton3.ImageOptionsCollection.ItemNormal.SvgImageSize = new System.Drawing.Size(16, 16);
            contextButton3.Name = "contextButton1";
            contextButton3.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            contextButton3.Tag = "OPEN";
            contextButton3.ToolTip = "Vorgang öffnen";
            contextButton4.AlignmentOptions.Panel = DevExpress.Utils.ContextItemPanel.Top;
            contextButton4.AlignmentOptions.Position = DevExpress.Utils.ContextItemPosition.Far;
            contextButton4.Id = new System.Guid("0e50281c-62ca-4779-8b6c-c905f8bad1c7");
            contextButton4.ImageOptionsCollection.ItemNormal.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("resource.SvgImage2");
            contextButton4.ImageOptionsCollection.ItemNormal.SvgImageSize = new System.Drawing.Size(16, 16);
            contextButton4.Name = "contextButton2";
            contextButton4.Tag = "ENDE";
            contextButton4.ToolTip = "Ende Datum eintragen";
            tileView1.ContextButtons.Add(contextButton1);
            tileView1.ContextButtons.Add(contextButton3);
            tileView1.ContextButtons.Add(contextButton4);
            tileView1.GridControl = gridControl1;
            tileView1.Name = "tileView1";
            tileView1.OptionsFind.AlwaysVisible = true;
            tileView1.OptionsFind.ShowCloseButton = false;
            tileView1.OptionsHtmlTemplate.ItemAutoHeight = true;
            tileView1.OptionsTiles.ItemSize = new System.Drawing.Size(248, 260);
            tileView1.OptionsTiles.LayoutMode = DevExpress.XtraGrid.Views.Tile.TileViewLayoutMode.Kanban;
            tileView1.OptionsTiles.StretchItems = true;
            tileView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(tileViewColumnGruppenId, DevExpress.Data.ColumnSortOrder.Ascending), new DevExpress.XtraGrid.Columns.GridColumnSortInfo(tileViewColumnTage, DevExpress.Data.ColumnSortOrder.Descending) });
            tableColumnDefinition1.Length.Value = 87D;
            tileView1.TileColumns.Add(tableColumnDefinition1);
            tableRowDefinition1.AutoHeight = true;
            tableRowDefinition1.Length.Value = 18D;
            tableRowDefinition2.AutoHeight = true;
            tableRowDefinition2.Length.Value = 23D;
            tableRowDefinition3.Length.Value = 34D;
            tableRowDefinition4.Length.Value = 45D;
            tableRowDefinition5.AutoHeight = true;
            tableRowDefinition5.Length.Value = 22D;
            tableRowDefinition6.Length.Value = 102D;
            tileView1.TileRows.Add(tableRowDefinition1);
            tileView1.TileRows.Add(tableRowDefinition2);
            tileView1.TileRows.Add(tableRowDefinition3);
            tileView1.TileRows.Add(tableRowDefinition4);
            tileView1.TileRows.Add(tableRowDefinition5);
            tileView1.TileRows.Add(tableRowDefinition6);
            tileViewItemElement1.Appearance.Normal.FontStyleDelta = System.Drawing.FontStyle.Italic;
            tileViewItemElement1.Appearance.Normal.Options.UseFont = true;
            tileViewItemElement1.Column = tileViewColumnBeschreibung;
            tileViewItemElement1.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement1.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.Squeeze;
            tileViewItemElement1.MaxLineCount = 20;
            tileViewItemElement1.RowIndex = 5;
            tileViewItemElement1.StretchHorizontal = true;
            tileViewItemElement1.StretchVertical = true;
            tileViewItemElement1.Text = "tileViewColumnBeschreibung";
            tileViewItemElement1.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.TopLeft;
            tileViewItemElement2.Column = tileViewColumnTageText;
            tileViewItemElement2.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement2.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.Squeeze;
            tileViewItemElement2.Text = "tileViewColumnTageText";
            tileViewItemElement2.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.TopRight;
            tileViewItemElement3.Column = tileViewColumnBearbeiter;
            tileViewItemElement3.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement3.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.Squeeze;
            tileViewItemElement3.Text = "tileViewColumnBearbeiter";
            tileViewItemElement3.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.TopLeft;
            tileViewItemElement4.Appearance.Normal.FontSizeDelta = 2;
            tileViewItemElement4.Appearance.Normal.FontStyleDelta = System.Drawing.FontStyle.Bold;
            tileViewItemElement4.Appearance.Normal.Options.UseFont = true;
            tileViewItemElement4.Column = tileViewColumnAuftrag;
            tileViewItemElement4.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement4.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.Squeeze;
            tileViewItemElement4.RowIndex = 3;
            tileViewItemElement4.Text = "tileViewColumnAuftrag";
            tileViewItemElement4.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleLeft;
            tileViewItemElement5.Appearance.Normal.FontSizeDelta = -1;
            tileViewItemElement5.Appearance.Normal.Options.UseFont = true;
            tileViewItemElement5.Column = tileViewColumnAuftragsart;
            tileViewItemElement5.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement5.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.Squeeze;
            tileViewItemElement5.RowIndex = 1;
            tileViewItemElement5.Text = "tileViewColumnAuftragsart";
            tileViewItemElement5.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleLeft;
            tileViewItemElement6.Appearance.Normal.FontStyleDelta = System.Drawing.FontStyle.Bold;
            tileViewItemElement6.Appearance.Normal.Options.UseFont = true;
            tileViewItemElement6.Column = tileViewColumnProjekt;
            tileViewItemElement6.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement6.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.Squeeze;
            tileViewItemElement6.RowIndex = 2;
            tileViewItemElement6.Text = "tileViewColumnProjekt";
            tileViewItemElement6.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement7.Appearance.Normal.FontSizeDelta = -1;
            tileViewItemElement7.Appearance.Normal.Options.UseFont = true;
            tileViewItemElement7.Column = tileViewColumnVorgangsart;
            tileViewItemElement7.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement7.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.Squeeze;
            tileViewItemElement7.RowIndex = 1;
            tileViewItemElement7.Text = "tileViewColumnVorgangsart";
            tileViewItemElement7.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleRight;
            tileViewItemElement8.Column = tileViewColumnLagerort;
            tileViewItemElement8.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileViewItemElement8.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.Squeeze;
            tileViewItemElement8.RowIndex = 4;
            tileViewItemElement8.Text = "tileViewColumnLagerort";
            tileViewItemElement8.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.TopLeft;
            tileView1.TileTemplate.Add(tileViewItemElement1);
            tileView1.TileTemplate.Add(tileViewItemElement2);
            tileView1.TileTemplate.Add(tileViewItemElement3);
            tileView1.TileTemplate.Add(tileViewItemElement4);
            tileView1.TileTemplate.Add(tileViewItemElement5);
            tileView1.TileTemplate.Add(tileViewItemElement6);
            tileView1.TileTemplate.Add(tileViewItemElement7);
            tileView1.TileTemplate.Add(tileViewItemElement8);
            // 
            // tileViewColumnGruppenId
            // 
            tileViewColumnGruppenId.Caption = "Gruppe";
            tileViewColumnGruppenId.FieldName = "VorgangsartId";
            tileViewColumnGruppenId.Name = "tileViewColumnGruppenId";
            // 
            // tileViewColumnVorgangsartId
            // 
            tileViewColumnVorgangsartId.Caption = "VorgangsartId";
            tileViewColumnVorgangsartId.FieldName = "VorgangsartId";
            tileViewColumnVorgangsartId.Name = "tileViewColumnVorgangsartId";
            tileViewColumnVorgangsartId.Visible = true;
            tileViewColumnVorgangsartId.VisibleIndex = 7;
            // 
            // tileViewColumnTage
            // 
            tileViewColumnTage.Caption = "Tage";
            tileViewColumnTage.FieldName = "Tage";
            tileViewColumnTage.Name = "tileViewColumnTage";
            tileViewColumnTage.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // tileViewColumnSortierung
            // 
            tileViewColumnSortierung.Caption = "Sortierung";
            tileViewColumnSortierung.FieldName = "Sortierung";
            tileViewColumnSortierung.Name = "tileViewColumnSortierung";
            tileViewColumnSortierung.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // AuftragsboardControllayoutControl1ConvertedLayout
            // 
            AuftragsboardControllayoutControl1ConvertedLayout.Controls.Add(popupContainerControlFilter);
            AuftragsboardControllayoutControl1ConvertedLayout.Controls.Add(popupContainerEdit2);
            AuftragsboardControllayoutControl1ConvertedLayout.Controls.Add(popupContainerControl1);
            AuftragsboardControllayoutControl1ConvertedLayout.Controls.Add(popupContainerEdit1);
            AuftragsboardControllayoutControl1ConvertedLayout.Controls.Add(radioButtonGroup1);
            AuftragsboardControllayoutControl1ConvertedLayout.Controls.Add(gridControl1);
            AuftragsboardControllayoutControl1ConvertedLayout.Controls.Add(simpleButtonAuftragsübersichtAssistent);
            AuftragsboardControllayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            AuftragsboardControllayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            AuftragsboardControllayoutControl1ConvertedLayout.Name = "AuftragsboardControllayoutControl1ConvertedLayout";
            AuftragsboardControllayoutControl1ConvertedLayout.Root = layoutControlGroup1;
            AuftragsboardControllayoutControl1ConvertedLayout.Size = new System.Drawing.Size(1678, 1010);
            AuftragsboardControllayoutControl1ConvertedLayout.TabIndex = 1;
            // 
            // popupContainerControlFilter
            // 
            popupContainerControlFilter.Controls.Add(groupControl4);
            popupContainerControlFilter.Controls.Add(groupControl3);
            popupContainerControlFilter.Location = new System.Drawing.Point(1081, 266);
            popupContainerControlFilter.Name = "popupContainerControlFilter";
            popupContainerControlFilter.Size = new System.Drawing.Size(220, 124);
            popupContainerControlFilter.TabIndex = 11;
            // 
            // groupControl4
            // 
            groupControl4.Controls.Add(editorWrapperControlAnsicht);
            groupControl4.Dock = System.Windows.Forms.DockStyle.Top;
            groupControl4.Location = new System.Drawing.Point(0, 56);
            groupControl4.Name = "groupControl4";
            groupControl4.Size = new System.Drawing.Size(220, 65);
            groupControl4.TabIndex = 1;
            groupControl4.Text = "Vorgangsarten-Ansicht";
            // 
            // editorWrapperControlAnsicht
            // 
            editorWrapperControlAnsicht.ActiveFilter = true;
            editorWrapperControlAnsicht.Dock = System.Windows.Forms.DockStyle.Top;
            editorWrapperControlAnsicht.Location = new System.Drawing.Point(2, 23);
            editorWrapperControlAnsicht.Name = "editorWrapperControlAnsicht";
            editorWrapperControlAnsicht.ResolveName = "GBAuftragsübersichtAnsichtAuswahl";
            editorWrapperControlAnsicht.Size = new System.Drawing.Size(216, 42);
            editorWrapperControlAnsicht.TabellenName = "GBAuftragsübersichtAnsicht";
            editorWrapperControlAnsicht.TabIndex = 0;
            // 
            // groupControl3
            // 
            groupControl3.Controls.Add(searchLookUpEditAuftragssuchabfrage);
            groupControl3.Dock = System.Windows.Forms.DockStyle.Top;
            groupControl3.Location = new System.Drawing.Point(0, 0);
            groupControl3.Name = "groupControl3";
            groupControl3.Size = new System.Drawing.Size(220, 56);
            groupControl3.TabIndex = 0;
            groupControl3.Text = "Auftragssuchabfrage";
            // 
            // searchLookUpEditAuftragssuchabfrage
            // 
            searchLookUpEditAuftragssuchabfrage.Dock = System.Windows.Forms.DockStyle.Fill;
            searchLookUpEditAuftragssuchabfrage.Location = new System.Drawing.Point(2, 23);
            searchLookUpEditAuftragssuchabfrage.MaximumSize = new System.Drawing.Size(350, 0);
            searchLookUpEditAuftragssuchabfrage.Name = "searchLookUpEditAuftragssuchabfrage";
            searchLookUpEditAuftragssuchabfrage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown) });
            searchLookUpEditAuftragssuchabfrage.Properties.PopupView = searchLookUpEdit1View;
            searchLookUpEditAuftragssuchabfrage.Size = new System.Drawing.Size(216, 20);
            searchLookUpEditAuftragssuchabfrage.TabIndex = 9;
            // 
            // searchLookUpEdit1View
            // 
            searchLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            searchLookUpEdit1View.Name = "searchLookUpEdit1View";
            searchLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            searchLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // popupContainerEdit2
            // 
            popupContainerEdit2.Location = new System.Drawing.Point(1562, 24);
            popupContainerEdit2.MaximumSize = new System.Drawing.Size(50, 0);
            popupContainerEdit2.MinimumSize = new System.Drawing.Size(50, 0);
            popupContainerEdit2.Name = "popupContainerEdit2";
            editorButtonImageOptions1.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("editorButtonImageOptions1.SvgImage");
            editorButtonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
            popupContainerEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default) });
            popupContainerEdit2.Properties.PopupControl = popupContainerControlFilter;
            popupContainerEdit2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            popupContainerEdit2.Properties.UsePopupControlMinSize = true;
            popupContainerEdit2.Size = new System.Drawing.Size(50, 24);
            popupContainerEdit2.StyleController = AuftragsboardControllayoutControl1ConvertedLayout;
            popupContainerEdit2.TabIndex = 10;
            // 
            // popupContainerControl1
            // 
            popupContainerControl1.Controls.Add(simpleButtonSortierung);
            popupContainerControl1.Controls.Add(groupControl2);
            popupContainerControl1.Controls.Add(groupControl1);
            popupContainerControl1.Location = new System.Drawing.Point(1333, 270);
            popupContainerControl1.Name = "popupContainerControl1";
            popupContainerControl1.Size = new System.Drawing.Size(211, 241);
            popupContainerControl1.TabIndex = 7;
            // 
            // simpleButtonSortierung
            // 
            simpleButtonSortierung.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            simpleButtonSortierung.Location = new System.Drawing.Point(101, 206);
            simpleButtonSortierung.Name = "simpleButtonSortierung";
            simpleButtonSortierung.Size = new System.Drawing.Size(98, 23);
            simpleButtonSortierung.TabIndex = 2;
            simpleButtonSortierung.Text = "Anwenden";
            // 
            // groupControl2
            // 
            groupControl2.Controls.Add(radioGroupSortierRichtung);
            groupControl2.Dock = System.Windows.Forms.DockStyle.Top;
            groupControl2.Location = new System.Drawing.Point(0, 100);
            groupControl2.Name = "groupControl2";
            groupControl2.Size = new System.Drawing.Size(211, 100);
            groupControl2.TabIndex = 1;
            groupControl2.Text = "Richtung";
            // 
            // radioGroupSortierRichtung
            // 
            radioGroupSortierRichtung.Dock = System.Windows.Forms.DockStyle.Fill;
            radioGroupSortierRichtung.Location = new System.Drawing.Point(2, 23);
            radioGroupSortierRichtung.Name = "radioGroupSortierRichtung";
            radioGroupSortierRichtung.Properties.Columns = 1;
            radioGroupSortierRichtung.Size = new System.Drawing.Size(207, 75);
            radioGroupSortierRichtung.TabIndex = 0;
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(radioGroupSortiertyp);
            groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            groupControl1.Location = new System.Drawing.Point(0, 0);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new System.Drawing.Size(211, 100);
            groupControl1.TabIndex = 0;
            groupControl1.Text = "Sortierwert";
            // 
            // radioGroupSortiertyp
            // 
            radioGroupSortiertyp.Dock = System.Windows.Forms.DockStyle.Fill;
            radioGroupSortiertyp.Location = new System.Drawing.Point(2, 23);
            radioGroupSortiertyp.Name = "radioGroupSortiertyp";
            radioGroupSortiertyp.Properties.Columns = 1;
            radioGroupSortiertyp.Size = new System.Drawing.Size(207, 75);
            radioGroupSortiertyp.TabIndex = 0;
            // 
            // popupContainerEdit1
            // 
            popupContainerEdit1.Location = new System.Drawing.Point(1616, 24);
            popupContainerEdit1.MaximumSize = new System.Drawing.Size(50, 0);
            popupContainerEdit1.MinimumSize = new System.Drawing.Size(50, 0);
            popupContainerEdit1.Name = "popupContainerEdit1";
            editorButtonImageOptions2.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("editorButtonImageOptions2.SvgImage");
            editorButtonImageOptions2.SvgImageSize = new System.Drawing.Size(16, 16);
            popupContainerEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default) });
            popupContainerEdit1.Properties.PopupControl = popupContainerControl1;
            popupContainerEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            popupContainerEdit1.Size = new System.Drawing.Size(50, 24);
            popupContainerEdit1.StyleController = AuftragsboardControllayoutControl1ConvertedLayout;
            popupContainerEdit1.TabIndex = 6;
            // 
            // radioButtonGroup1
            // 
            radioButtonGroup1.HtmlTemplate.Styles = resources.GetString("radioButtonGroup1.HtmlTemplate.Styles");
            radioButtonGroup1.ItemSize = DevExpress.UITemplates.Collection.Components.ItemsSelector.Size.Large;
            radioButtonGroup1.Location = new System.Drawing.Point(698, 12);
            radioButtonGroup1.MinimumSize = new System.Drawing.Size(0, 36);
            radioButtonGroup1.Name = "radioButtonGroup1";
            radioButtonGroup1.Size = new System.Drawing.Size(806, 36);
            radioButtonGroup1.StyleController = AuftragsboardControllayoutControl1ConvertedLayout;
            radioButtonGroup1.TabIndex = 4;
            // 
            // simpleButtonAuftragsübersichtAssistent
            // 
            simpleButtonAuftragsübersichtAssistent.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("simpleButtonAuftragsübersichtAssistent.ImageOptions.Image");
            simpleButtonAuftragsübersichtAssistent.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            simpleButtonAuftragsübersichtAssistent.Location = new System.Drawing.Point(1508, 24);
            simpleButtonAuftragsübersichtAssistent.MaximumSize = new System.Drawing.Size(50, 0);
            simpleButtonAuftragsübersichtAssistent.MinimumSize = new System.Drawing.Size(50, 26);
            simpleButtonAuftragsübersichtAssistent.Name = "simpleButtonAuftragsübersichtAssistent";
            simpleButtonAuftragsübersichtAssistent.Size = new System.Drawing.Size(50, 26);
            simpleButtonAuftragsübersichtAssistent.StyleController = AuftragsboardControllayoutControl1ConvertedLayout;
            simpleButtonAuftragsübersichtAssistent.TabIndex = 12;
            simpleButtonAuftragsübersichtAssistent.ToolTipAnchor = DevExpress.Utils.ToolTipAnchor.Cursor;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { gridControl1item, layoutControlGroup2 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(1678, 1010);
            layoutControlGroup1.TextVisible = false;
            // 
            // gridControl1item
            // 
            gridControl1item.Control = gridControl1;
            gridControl1item.Location = new System.Drawing.Point(0, 40);
            gridControl1item.Name = "gridControl1item";
            gridControl1item.Size = new System.Drawing.Size(1658, 950);
            gridControl1item.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, emptySpaceItem1, layoutControlItem3, layoutControlItem2, layoutControlItem4 });
            layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new System.Drawing.Size(1658, 40);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            layoutControlItem1.Control = radioButtonGroup1;
            layoutControlItem1.Location = new System.Drawing.Point(686, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(810, 40);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            layoutControlItem1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            layoutControlItem1.TextToControlDistance = 0;
            layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(686, 40);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            layoutControlItem3.Control = popupContainerEdit1;
            layoutControlItem3.Location = new System.Drawing.Point(1604, 0);
            layoutControlItem3.MaxSize = new System.Drawing.Size(54, 28);
            layoutControlItem3.MinSize = new System.Drawing.Size(54, 28);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(54, 40);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            layoutControlItem2.Control = popupContainerEdit2;
            layoutControlItem2.Location = new System.Drawing.Point(1550, 0);
            layoutControlItem2.MaxSize = new System.Drawing.Size(54, 28);
            layoutControlItem2.MinSize = new System.Drawing.Size(54, 28);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(54, 40);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            layoutControlItem4.Control = simpleButtonAuftragsübersichtAssistent;
            layoutControlItem4.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            layoutControlItem4.Location = new System.Drawing.Point(1496, 0);
            layoutControlItem4.MaxSize = new System.Drawing.Size(54, 28);
            layoutControlItem4.MinSize = new System.Drawing.Size(54, 28);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(54, 40);
            layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem4.TextVisible = false;
            // 
            // AuftragsboardControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(AuftragsboardControllayoutControl1ConvertedLayout);
            Name = "AuftragsboardControl";
            Size = new System.Drawing.Size(1678, 1010);
            ((System.ComponentModel.ISupportInitialize)repositoryItemMemoEditBeschreibung).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)tileView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)AuftragsboardControllayoutControl1ConvertedLayout).EndInit();
            AuftragsboardControllayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)popupContainerControlFilter).EndInit();
            popupContainerControlFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControl4).EndInit();
            groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControl3).EndInit();
            groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)searchLookUpEditAuftragssuchabfrage.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)searchLookUpEdit1View).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupContainerEdit2.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupContainerControl1).EndInit();
            popupContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)radioGroupSortierRichtung.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)radioGroupSortiertyp.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupContainerEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1item).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ResumeLayout(false);
        }
    }
}
