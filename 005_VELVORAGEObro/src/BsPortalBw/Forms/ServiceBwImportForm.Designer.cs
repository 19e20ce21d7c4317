namespace VELVORA.GEObüro.BsPortalBw.Forms
{
    partial class ServiceBwImportForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition3 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition4 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            auszugBindingSource = new System.Windows.Forms.BindingSource(components);
            layoutView1 = new DevExpress.XtraGrid.Views.Layout.LayoutView();
            colVerwendungszweck = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            layoutViewField_colVerwendungszweck = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            colFlurstücksnummer = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            layoutViewField_colFlurstück = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            colWeitereFlurstücksnummern = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            layoutViewField_layoutViewColumn1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            colFlur = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            layoutViewField_layoutViewColumn2 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            colGemarkungsschlüssel = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            layoutViewField_layoutViewColumn3 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            colStraße = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            layoutViewField_colAdresse = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            colHausnr = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            layoutViewField_layoutViewColumn4 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            colPlz = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            layoutViewField_layoutViewColumn5 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            colOrt = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            layoutViewField_layoutViewColumn6 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            colKartenausschnittHinweis = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            layoutViewField_colKartenausschnitt = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            layoutViewCard1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
            item1 = new DevExpress.XtraLayout.SimpleSeparator();
            item2 = new DevExpress.XtraLayout.SimpleLabelItem();
            item3 = new DevExpress.XtraLayout.SimpleSeparator();
            item4 = new DevExpress.XtraLayout.SimpleSeparator();
            item5 = new DevExpress.XtraLayout.SimpleLabelItem();
            editorWrapperControlKostenträger = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            editorWrapperControlAntragsteller = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            editorWrapperControlAuftragsart = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            textEditAntragTelefon = new DevExpress.XtraEditors.TextEdit();
            textEditAntragOrt = new DevExpress.XtraEditors.TextEdit();
            textEditAntragPlz = new DevExpress.XtraEditors.TextEdit();
            textEditAntragHausnr = new DevExpress.XtraEditors.TextEdit();
            textEditAntragStraße = new DevExpress.XtraEditors.TextEdit();
            textEditAntragFirma = new DevExpress.XtraEditors.TextEdit();
            textEditAntragNachname = new DevExpress.XtraEditors.TextEdit();
            textEditAntragVorname = new DevExpress.XtraEditors.TextEdit();
            textEditKoVorname = new DevExpress.XtraEditors.TextEdit();
            textEditKoNachname = new DevExpress.XtraEditors.TextEdit();
            textEditKoFirma = new DevExpress.XtraEditors.TextEdit();
            textEditKoStraße = new DevExpress.XtraEditors.TextEdit();
            textEditKoPlz = new DevExpress.XtraEditors.TextEdit();
            textEditKoOrt = new DevExpress.XtraEditors.TextEdit();
            textEditKoHausnr = new DevExpress.XtraEditors.TextEdit();
            textEditKoTelefon = new DevExpress.XtraEditors.TextEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup8 = new DevExpress.XtraLayout.LayoutControlGroup();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)auszugBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_colVerwendungszweck).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_colFlurstück).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_layoutViewColumn1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_layoutViewColumn2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_layoutViewColumn3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_colAdresse).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_layoutViewColumn4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_layoutViewColumn5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_layoutViewColumn6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_colKartenausschnitt).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewCard1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)item1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)item2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)item3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)item4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)item5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragTelefon.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragOrt.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragPlz.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragHausnr.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragStraße.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragFirma.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragNachname.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragVorname.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoVorname.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoNachname.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoFirma.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoStraße.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoPlz.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoOrt.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoHausnr.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoTelefon.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tabbedControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem18).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem19).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem14).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem15).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem16).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem20).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem17).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem22).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem21).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(simpleButtonCancel);
            layoutControl1.Controls.Add(simpleButtonOk);
            layoutControl1.Controls.Add(gridControl1);
            layoutControl1.Controls.Add(editorWrapperControlKostenträger);
            layoutControl1.Controls.Add(editorWrapperControlAntragsteller);
            layoutControl1.Controls.Add(editorWrapperControlAuftragsart);
            layoutControl1.Controls.Add(textEditAntragTelefon);
            layoutControl1.Controls.Add(textEditAntragOrt);
            layoutControl1.Controls.Add(textEditAntragPlz);
            layoutControl1.Controls.Add(textEditAntragHausnr);
            layoutControl1.Controls.Add(textEditAntragStraße);
            layoutControl1.Controls.Add(textEditAntragFirma);
            layoutControl1.Controls.Add(textEditAntragNachname);
            layoutControl1.Controls.Add(textEditAntragVorname);
            layoutControl1.Controls.Add(textEditKoVorname);
            layoutControl1.Controls.Add(textEditKoNachname);
            layoutControl1.Controls.Add(textEditKoFirma);
            layoutControl1.Controls.Add(textEditKoStraße);
            layoutControl1.Controls.Add(textEditKoPlz);
            layoutControl1.Controls.Add(textEditKoOrt);
            layoutControl1.Controls.Add(textEditKoHausnr);
            layoutControl1.Controls.Add(textEditKoTelefon);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(521, 259, 650, 400);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(742, 504);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // simpleButtonCancel
            // 
            simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            simpleButtonCancel.Location = new System.Drawing.Point(369, 470);
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.Size = new System.Drawing.Size(96, 22);
            simpleButtonCancel.StyleController = layoutControl1;
            simpleButtonCancel.TabIndex = 17;
            simpleButtonCancel.Text = "Abbruch";
            // 
            // simpleButtonOk
            // 
            simpleButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            simpleButtonOk.Location = new System.Drawing.Point(276, 470);
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.Size = new System.Drawing.Size(89, 22);
            simpleButtonOk.StyleController = layoutControl1;
            simpleButtonOk.TabIndex = 16;
            simpleButtonOk.Text = "Übernehmen";
            // 
            // gridControl1
            // 
            gridControl1.DataSource = auszugBindingSource;
            gridControl1.Location = new System.Drawing.Point(24, 64);
            gridControl1.MainView = layoutView1;
            gridControl1.Name = "gridControl1";
            gridControl1.Size = new System.Drawing.Size(694, 390);
            gridControl1.TabIndex = 15;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            layoutView1});
            // 
            // auszugBindingSource
            // 
            auszugBindingSource.DataSource = typeof(VELVORA.GEObüro.Contracts.BsPortalBw.Bestellung);
            // 
            // layoutView1
            // 
            layoutView1.CardMinSize = new System.Drawing.Size(459, 374);
            layoutView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.LayoutViewColumn[] {
            colVerwendungszweck,
            colFlurstücksnummer,
            colWeitereFlurstücksnummern,
            colFlur,
            colGemarkungsschlüssel,
            colStraße,
            colHausnr,
            colPlz,
            colOrt,
            colKartenausschnittHinweis});
            layoutView1.GridControl = gridControl1;
            layoutView1.Name = "layoutView1";
            layoutView1.OptionsBehavior.ReadOnly = true;
            layoutView1.OptionsView.ViewMode = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.MultiColumn;
            layoutView1.TemplateCard = layoutViewCard1;
            // 
            // colVerwendungszweck
            // 
            colVerwendungszweck.FieldName = "Verwendungszweck";
            colVerwendungszweck.LayoutViewField = layoutViewField_colVerwendungszweck;
            colVerwendungszweck.Name = "colVerwendungszweck";
            // 
            // layoutViewField_colVerwendungszweck
            // 
            layoutViewField_colVerwendungszweck.EditorPreferredWidth = 401;
            layoutViewField_colVerwendungszweck.Location = new System.Drawing.Point(0, 0);
            layoutViewField_colVerwendungszweck.Name = "layoutViewField_colVerwendungszweck";
            layoutViewField_colVerwendungszweck.Size = new System.Drawing.Size(452, 42);
            layoutViewField_colVerwendungszweck.TextLocation = DevExpress.Utils.Locations.Top;
            layoutViewField_colVerwendungszweck.TextSize = new System.Drawing.Size(187, 13);
            // 
            // colFlurstücksnummer
            // 
            colFlurstücksnummer.FieldName = "Grundstück.Flurstück.Flurstücksnummer";
            colFlurstücksnummer.LayoutViewField = layoutViewField_colFlurstück;
            colFlurstücksnummer.Name = "colFlurstücksnummer";
            // 
            // layoutViewField_colFlurstück
            // 
            layoutViewField_colFlurstück.EditorPreferredWidth = 401;
            layoutViewField_colFlurstück.Location = new System.Drawing.Point(0, 60);
            layoutViewField_colFlurstück.Name = "layoutViewField_colFlurstück";
            layoutViewField_colFlurstück.Size = new System.Drawing.Size(452, 38);
            layoutViewField_colFlurstück.TextLocation = DevExpress.Utils.Locations.Top;
            layoutViewField_colFlurstück.TextSize = new System.Drawing.Size(187, 13);
            // 
            // colWeitereFlurstücksnummern
            // 
            colWeitereFlurstücksnummern.FieldName = "Grundstück.Flurstück.Weitere_Flurstücksnummern";
            colWeitereFlurstücksnummern.LayoutViewField = layoutViewField_layoutViewColumn1;
            colWeitereFlurstücksnummern.Name = "colWeitereFlurstücksnummern";
            // 
            // layoutViewField_layoutViewColumn1
            // 
            layoutViewField_layoutViewColumn1.EditorPreferredWidth = 401;
            layoutViewField_layoutViewColumn1.Location = new System.Drawing.Point(0, 98);
            layoutViewField_layoutViewColumn1.Name = "layoutViewField_layoutViewColumn1";
            layoutViewField_layoutViewColumn1.Size = new System.Drawing.Size(452, 42);
            layoutViewField_layoutViewColumn1.TextLocation = DevExpress.Utils.Locations.Top;
            layoutViewField_layoutViewColumn1.TextSize = new System.Drawing.Size(187, 13);
            // 
            // colFlur
            // 
            colFlur.FieldName = "Grundstück.Flurstück.Flur";
            colFlur.LayoutViewField = layoutViewField_layoutViewColumn2;
            colFlur.Name = "colFlur";
            // 
            // layoutViewField_layoutViewColumn2
            // 
            layoutViewField_layoutViewColumn2.EditorPreferredWidth = 140;
            layoutViewField_layoutViewColumn2.Location = new System.Drawing.Point(0, 140);
            layoutViewField_layoutViewColumn2.Name = "layoutViewField_layoutViewColumn2";
            layoutViewField_layoutViewColumn2.Size = new System.Drawing.Size(191, 42);
            layoutViewField_layoutViewColumn2.TextLocation = DevExpress.Utils.Locations.Top;
            layoutViewField_layoutViewColumn2.TextSize = new System.Drawing.Size(187, 13);
            // 
            // colGemarkungsschlüssel
            // 
            colGemarkungsschlüssel.FieldName = "Grundstück.Flurstück.Gemarkungsschlüssel";
            colGemarkungsschlüssel.LayoutViewField = layoutViewField_layoutViewColumn3;
            colGemarkungsschlüssel.Name = "colGemarkungsschlüssel";
            // 
            // layoutViewField_layoutViewColumn3
            // 
            layoutViewField_layoutViewColumn3.EditorPreferredWidth = 257;
            layoutViewField_layoutViewColumn3.Location = new System.Drawing.Point(191, 140);
            layoutViewField_layoutViewColumn3.Name = "layoutViewField_layoutViewColumn3";
            layoutViewField_layoutViewColumn3.Size = new System.Drawing.Size(261, 42);
            layoutViewField_layoutViewColumn3.TextLocation = DevExpress.Utils.Locations.Top;
            layoutViewField_layoutViewColumn3.TextSize = new System.Drawing.Size(187, 13);
            // 
            // colStraße
            // 
            colStraße.FieldName = "Grundstück.Adresse.Straße";
            colStraße.LayoutViewField = layoutViewField_colAdresse;
            colStraße.Name = "colStraße";
            // 
            // layoutViewField_colAdresse
            // 
            layoutViewField_colAdresse.EditorPreferredWidth = 257;
            layoutViewField_colAdresse.Location = new System.Drawing.Point(0, 183);
            layoutViewField_colAdresse.Name = "layoutViewField_colAdresse";
            layoutViewField_colAdresse.Size = new System.Drawing.Size(261, 42);
            layoutViewField_colAdresse.TextLocation = DevExpress.Utils.Locations.Top;
            layoutViewField_colAdresse.TextSize = new System.Drawing.Size(187, 13);
            // 
            // colHausnr
            // 
            colHausnr.FieldName = "Grundstück.Adresse.Hausnr";
            colHausnr.LayoutViewField = layoutViewField_layoutViewColumn4;
            colHausnr.Name = "colHausnr";
            // 
            // layoutViewField_layoutViewColumn4
            // 
            layoutViewField_layoutViewColumn4.EditorPreferredWidth = 140;
            layoutViewField_layoutViewColumn4.Location = new System.Drawing.Point(261, 183);
            layoutViewField_layoutViewColumn4.Name = "layoutViewField_layoutViewColumn4";
            layoutViewField_layoutViewColumn4.Size = new System.Drawing.Size(191, 42);
            layoutViewField_layoutViewColumn4.TextLocation = DevExpress.Utils.Locations.Top;
            layoutViewField_layoutViewColumn4.TextSize = new System.Drawing.Size(187, 13);
            // 
            // colPlz
            // 
            colPlz.FieldName = "Grundstück.Adresse.Plz";
            colPlz.LayoutViewField = layoutViewField_layoutViewColumn5;
            colPlz.Name = "colPlz";
            // 
            // layoutViewField_layoutViewColumn5
            // 
            layoutViewField_layoutViewColumn5.EditorPreferredWidth = 140;
            layoutViewField_layoutViewColumn5.Location = new System.Drawing.Point(0, 225);
            layoutViewField_layoutViewColumn5.Name = "layoutViewField_layoutViewColumn5";
            layoutViewField_layoutViewColumn5.Size = new System.Drawing.Size(191, 42);
            layoutViewField_layoutViewColumn5.TextLocation = DevExpress.Utils.Locations.Top;
            layoutViewField_layoutViewColumn5.TextSize = new System.Drawing.Size(187, 13);
            // 
            // colOrt
            // 
            colOrt.FieldName = "Grundstück.Adresse.Ort";
            colOrt.LayoutViewField = layoutViewField_layoutViewColumn6;
            colOrt.Name = "colOrt";
            // 
            // layoutViewField_layoutViewColumn6
            // 
            layoutViewField_layoutViewColumn6.EditorPreferredWidth = 257;
            layoutViewField_layoutViewColumn6.Location = new System.Drawing.Point(191, 225);
            layoutViewField_layoutViewColumn6.Name = "layoutViewField_layoutViewColumn6";
            layoutViewField_layoutViewColumn6.Size = new System.Drawing.Size(261, 42);
            layoutViewField_layoutViewColumn6.TextLocation = DevExpress.Utils.Locations.Top;
            layoutViewField_layoutViewColumn6.TextSize = new System.Drawing.Size(187, 13);
            // 
            // colKartenausschnittHinweis
            // 
            colKartenausschnittHinweis.FieldName = "Grundstück.Kartenausschnitt.Hinweis";
            colKartenausschnittHinweis.LayoutViewField = layoutViewField_colKartenausschnitt;
            colKartenausschnittHinweis.Name = "colKartenausschnittHinweis";
            // 
            // layoutViewField_colKartenausschnitt
            // 
            layoutViewField_colKartenausschnitt.EditorPreferredWidth = 401;
            layoutViewField_colKartenausschnitt.Location = new System.Drawing.Point(0, 285);
            layoutViewField_colKartenausschnitt.Name = "layoutViewField_colKartenausschnitt";
            layoutViewField_colKartenausschnitt.Size = new System.Drawing.Size(452, 42);
            layoutViewField_colKartenausschnitt.TextLocation = DevExpress.Utils.Locations.Top;
            layoutViewField_colKartenausschnitt.TextSize = new System.Drawing.Size(187, 13);
            // 
            // layoutViewCard1
            // 
            layoutViewCard1.CustomizationFormText = "TemplateCard";
            layoutViewCard1.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            layoutViewCard1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutViewField_colVerwendungszweck,
            layoutViewField_colFlurstück,
            layoutViewField_colAdresse,
            layoutViewField_layoutViewColumn5,
            item1,
            item2,
            layoutViewField_layoutViewColumn1,
            layoutViewField_layoutViewColumn2,
            item3,
            layoutViewField_colKartenausschnitt,
            item4,
            item5,
            layoutViewField_layoutViewColumn3,
            layoutViewField_layoutViewColumn4,
            layoutViewField_layoutViewColumn6});
            layoutViewCard1.Name = "layoutViewCard1";
            layoutViewCard1.OptionsItemText.TextToControlDistance = 5;
            layoutViewCard1.Text = "TemplateCard";
            // 
            // item1
            // 
            item1.AllowHotTrack = false;
            item1.CustomizationFormText = "item1";
            item1.Location = new System.Drawing.Point(0, 42);
            item1.Name = "item1";
            item1.Size = new System.Drawing.Size(452, 1);
            // 
            // item2
            // 
            item2.AllowHotTrack = false;
            item2.CustomizationFormText = "Flurstück";
            item2.Location = new System.Drawing.Point(0, 43);
            item2.Name = "item2";
            item2.Size = new System.Drawing.Size(452, 17);
            item2.Text = "Flurstück";
            item2.TextSize = new System.Drawing.Size(187, 13);
            // 
            // item3
            // 
            item3.AllowHotTrack = false;
            item3.CustomizationFormText = "item3";
            item3.Location = new System.Drawing.Point(0, 182);
            item3.Name = "item3";
            item3.Size = new System.Drawing.Size(452, 1);
            // 
            // item4
            // 
            item4.AllowHotTrack = false;
            item4.CustomizationFormText = "item4";
            item4.Location = new System.Drawing.Point(0, 267);
            item4.Name = "item4";
            item4.Size = new System.Drawing.Size(452, 1);
            // 
            // item5
            // 
            item5.AllowHotTrack = false;
            item5.CustomizationFormText = "Kartenauschnitt";
            item5.Location = new System.Drawing.Point(0, 268);
            item5.Name = "item5";
            item5.Size = new System.Drawing.Size(452, 17);
            item5.Text = "Kartenauschnitt";
            item5.TextSize = new System.Drawing.Size(187, 13);
            // 
            // editorWrapperControlKostenträger
            // 
            editorWrapperControlKostenträger.Location = new System.Drawing.Point(366, 113);
            editorWrapperControlKostenträger.Name = "editorWrapperControlKostenträger";
            editorWrapperControlKostenträger.Size = new System.Drawing.Size(340, 1);
            editorWrapperControlKostenträger.ResolveName = "GBAdresse";
            editorWrapperControlKostenträger.TabIndex = 14;
            // 
            // editorWrapperControlAntragsteller
            // 
            editorWrapperControlAntragsteller.Location = new System.Drawing.Point(36, 113);
            editorWrapperControlAntragsteller.Name = "editorWrapperControlAntragsteller";
            editorWrapperControlAntragsteller.Size = new System.Drawing.Size(302, 1);
            editorWrapperControlAntragsteller.ResolveName = "GBAdresse";
            editorWrapperControlAntragsteller.TabIndex = 13;
            // 
            // editorWrapperControlAuftragsart
            // 
            editorWrapperControlAuftragsart.Location = new System.Drawing.Point(110, 12);
            editorWrapperControlAuftragsart.Name = "editorWrapperControlAuftragsart";
            editorWrapperControlAuftragsart.Size = new System.Drawing.Size(620, 13);
            editorWrapperControlAuftragsart.ResolveName = "GBAuftragsart";
            editorWrapperControlAuftragsart.TabIndex = 12;
            // 
            // textEditAntragTelefon
            // 
            textEditAntragTelefon.Location = new System.Drawing.Point(48, 367);
            textEditAntragTelefon.Name = "textEditAntragTelefon";
            textEditAntragTelefon.Size = new System.Drawing.Size(278, 20);
            textEditAntragTelefon.StyleController = layoutControl1;
            textEditAntragTelefon.TabIndex = 11;
            // 
            // textEditAntragOrt
            // 
            textEditAntragOrt.Location = new System.Drawing.Point(135, 327);
            textEditAntragOrt.Name = "textEditAntragOrt";
            textEditAntragOrt.Size = new System.Drawing.Size(191, 20);
            textEditAntragOrt.StyleController = layoutControl1;
            textEditAntragOrt.TabIndex = 10;
            // 
            // textEditAntragPlz
            // 
            textEditAntragPlz.Location = new System.Drawing.Point(48, 327);
            textEditAntragPlz.Name = "textEditAntragPlz";
            textEditAntragPlz.Size = new System.Drawing.Size(83, 20);
            textEditAntragPlz.StyleController = layoutControl1;
            textEditAntragPlz.TabIndex = 9;
            // 
            // textEditAntragHausnr
            // 
            textEditAntragHausnr.Location = new System.Drawing.Point(240, 287);
            textEditAntragHausnr.Name = "textEditAntragHausnr";
            textEditAntragHausnr.Size = new System.Drawing.Size(86, 20);
            textEditAntragHausnr.StyleController = layoutControl1;
            textEditAntragHausnr.TabIndex = 8;
            // 
            // textEditAntragStraße
            // 
            textEditAntragStraße.Location = new System.Drawing.Point(48, 287);
            textEditAntragStraße.Name = "textEditAntragStraße";
            textEditAntragStraße.Size = new System.Drawing.Size(188, 20);
            textEditAntragStraße.StyleController = layoutControl1;
            textEditAntragStraße.TabIndex = 7;
            // 
            // textEditAntragFirma
            // 
            textEditAntragFirma.Location = new System.Drawing.Point(48, 247);
            textEditAntragFirma.Name = "textEditAntragFirma";
            textEditAntragFirma.Size = new System.Drawing.Size(278, 20);
            textEditAntragFirma.StyleController = layoutControl1;
            textEditAntragFirma.TabIndex = 6;
            // 
            // textEditAntragNachname
            // 
            textEditAntragNachname.Location = new System.Drawing.Point(48, 207);
            textEditAntragNachname.Name = "textEditAntragNachname";
            textEditAntragNachname.Size = new System.Drawing.Size(278, 20);
            textEditAntragNachname.StyleController = layoutControl1;
            textEditAntragNachname.TabIndex = 5;
            // 
            // textEditAntragVorname
            // 
            textEditAntragVorname.Location = new System.Drawing.Point(48, 167);
            textEditAntragVorname.Name = "textEditAntragVorname";
            textEditAntragVorname.Size = new System.Drawing.Size(278, 20);
            textEditAntragVorname.StyleController = layoutControl1;
            textEditAntragVorname.TabIndex = 4;
            // 
            // textEditKoVorname
            // 
            textEditKoVorname.Location = new System.Drawing.Point(378, 167);
            textEditKoVorname.Name = "textEditKoVorname";
            textEditKoVorname.Size = new System.Drawing.Size(316, 20);
            textEditKoVorname.StyleController = layoutControl1;
            textEditKoVorname.TabIndex = 4;
            // 
            // textEditKoNachname
            // 
            textEditKoNachname.Location = new System.Drawing.Point(378, 207);
            textEditKoNachname.Name = "textEditKoNachname";
            textEditKoNachname.Size = new System.Drawing.Size(316, 20);
            textEditKoNachname.StyleController = layoutControl1;
            textEditKoNachname.TabIndex = 5;
            // 
            // textEditKoFirma
            // 
            textEditKoFirma.Location = new System.Drawing.Point(378, 247);
            textEditKoFirma.Name = "textEditKoFirma";
            textEditKoFirma.Size = new System.Drawing.Size(316, 20);
            textEditKoFirma.StyleController = layoutControl1;
            textEditKoFirma.TabIndex = 6;
            // 
            // textEditKoStraße
            // 
            textEditKoStraße.Location = new System.Drawing.Point(378, 287);
            textEditKoStraße.Name = "textEditKoStraße";
            textEditKoStraße.Size = new System.Drawing.Size(226, 20);
            textEditKoStraße.StyleController = layoutControl1;
            textEditKoStraße.TabIndex = 7;
            // 
            // textEditKoPlz
            // 
            textEditKoPlz.Location = new System.Drawing.Point(378, 327);
            textEditKoPlz.Name = "textEditKoPlz";
            textEditKoPlz.Size = new System.Drawing.Size(83, 20);
            textEditKoPlz.StyleController = layoutControl1;
            textEditKoPlz.TabIndex = 9;
            // 
            // textEditKoOrt
            // 
            textEditKoOrt.Location = new System.Drawing.Point(465, 327);
            textEditKoOrt.Name = "textEditKoOrt";
            textEditKoOrt.Size = new System.Drawing.Size(229, 20);
            textEditKoOrt.StyleController = layoutControl1;
            textEditKoOrt.TabIndex = 10;
            // 
            // textEditKoHausnr
            // 
            textEditKoHausnr.Location = new System.Drawing.Point(608, 287);
            textEditKoHausnr.Name = "textEditKoHausnr";
            textEditKoHausnr.Size = new System.Drawing.Size(86, 20);
            textEditKoHausnr.StyleController = layoutControl1;
            textEditKoHausnr.TabIndex = 8;
            // 
            // textEditKoTelefon
            // 
            textEditKoTelefon.Location = new System.Drawing.Point(378, 367);
            textEditKoTelefon.Name = "textEditKoTelefon";
            textEditKoTelefon.Size = new System.Drawing.Size(316, 20);
            textEditKoTelefon.StyleController = layoutControl1;
            textEditKoTelefon.TabIndex = 11;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            tabbedControlGroup1,
            layoutControlItem17,
            layoutControlGroup8});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(742, 504);
            layoutControlGroup1.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            tabbedControlGroup1.Location = new System.Drawing.Point(0, 17);
            tabbedControlGroup1.Name = "tabbedControlGroup1";
            tabbedControlGroup1.SelectedTabPage = layoutControlGroup2;
            tabbedControlGroup1.Size = new System.Drawing.Size(722, 441);
            tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlGroup2,
            layoutControlGroup5});
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlGroup3,
            emptySpaceItem1,
            layoutControlGroup4});
            layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new System.Drawing.Size(698, 394);
            layoutControlGroup2.Text = "Adressen";
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem18,
            layoutControlGroup6});
            layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup3.Name = "layoutControlGroup3";
            layoutControlGroup3.Size = new System.Drawing.Size(330, 351);
            layoutControlGroup3.Text = "Antragsteller";
            // 
            // layoutControlItem18
            // 
            layoutControlItem18.Control = editorWrapperControlAntragsteller;
            layoutControlItem18.Location = new System.Drawing.Point(0, 0);
            layoutControlItem18.Name = "layoutControlItem18";
            layoutControlItem18.Size = new System.Drawing.Size(306, 21);
            layoutControlItem18.Text = "GEObüro-Adresse";
            layoutControlItem18.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem18.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlGroup6
            // 
            layoutControlGroup6.Enabled = false;
            layoutControlGroup6.ExpandButtonVisible = true;
            layoutControlGroup6.GroupStyle = DevExpress.Utils.GroupStyle.Title;
            layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem1,
            layoutControlItem2,
            layoutControlItem3,
            layoutControlItem4,
            layoutControlItem5,
            layoutControlItem6,
            layoutControlItem7,
            layoutControlItem8});
            layoutControlGroup6.Location = new System.Drawing.Point(0, 21);
            layoutControlGroup6.Name = "layoutControlGroup6";
            layoutControlGroup6.Size = new System.Drawing.Size(306, 285);
            layoutControlGroup6.Text = "Service-Bw";
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = textEditAntragVorname;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(282, 40);
            layoutControlItem1.Text = "Vorname";
            layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem1.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = textEditAntragNachname;
            layoutControlItem2.Location = new System.Drawing.Point(0, 40);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(282, 40);
            layoutControlItem2.Text = "Nachname";
            layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem2.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = textEditAntragFirma;
            layoutControlItem3.Location = new System.Drawing.Point(0, 80);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(282, 40);
            layoutControlItem3.Text = "Organisation";
            layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem3.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = textEditAntragStraße;
            layoutControlItem4.Location = new System.Drawing.Point(0, 120);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(192, 40);
            layoutControlItem4.Text = "Straße";
            layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem4.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = textEditAntragPlz;
            layoutControlItem5.Location = new System.Drawing.Point(0, 160);
            layoutControlItem5.MaxSize = new System.Drawing.Size(87, 40);
            layoutControlItem5.MinSize = new System.Drawing.Size(87, 40);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(87, 40);
            layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.Text = "Plz";
            layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem5.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = textEditAntragOrt;
            layoutControlItem6.Location = new System.Drawing.Point(87, 160);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(195, 40);
            layoutControlItem6.Text = "Ort";
            layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem6.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = textEditAntragHausnr;
            layoutControlItem7.Location = new System.Drawing.Point(192, 120);
            layoutControlItem7.MaxSize = new System.Drawing.Size(90, 40);
            layoutControlItem7.MinSize = new System.Drawing.Size(90, 40);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(90, 40);
            layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem7.Text = "Hausnummer";
            layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem7.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = textEditAntragTelefon;
            layoutControlItem8.Location = new System.Drawing.Point(0, 200);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new System.Drawing.Size(282, 40);
            layoutControlItem8.Text = "Telefon";
            layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem8.TextSize = new System.Drawing.Size(86, 13);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 351);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(698, 43);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup4
            // 
            layoutControlGroup4.CustomizationFormText = "Antragsteller";
            layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem19,
            layoutControlGroup7});
            layoutControlGroup4.Location = new System.Drawing.Point(330, 0);
            layoutControlGroup4.Name = "layoutControlGroup4";
            layoutControlGroup4.OptionsItemText.TextToControlDistance = 3;
            layoutControlGroup4.Size = new System.Drawing.Size(368, 351);
            layoutControlGroup4.Text = "Kostenträger";
            // 
            // layoutControlItem19
            // 
            layoutControlItem19.Control = editorWrapperControlKostenträger;
            layoutControlItem19.Location = new System.Drawing.Point(0, 0);
            layoutControlItem19.Name = "layoutControlItem19";
            layoutControlItem19.Size = new System.Drawing.Size(344, 21);
            layoutControlItem19.Text = "GEObüro-Adresse";
            layoutControlItem19.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem19.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlGroup7
            // 
            layoutControlGroup7.Enabled = false;
            layoutControlGroup7.ExpandButtonVisible = true;
            layoutControlGroup7.GroupStyle = DevExpress.Utils.GroupStyle.Title;
            layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem9,
            layoutControlItem10,
            layoutControlItem11,
            layoutControlItem12,
            layoutControlItem13,
            layoutControlItem14,
            layoutControlItem15,
            layoutControlItem16});
            layoutControlGroup7.Location = new System.Drawing.Point(0, 21);
            layoutControlGroup7.Name = "layoutControlGroup7";
            layoutControlGroup7.Size = new System.Drawing.Size(344, 285);
            layoutControlGroup7.Text = "Service-Bw";
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = textEditKoVorname;
            layoutControlItem9.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem9.CustomizationFormText = "Vorname";
            layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new System.Drawing.Size(320, 40);
            layoutControlItem9.Text = "Vorname";
            layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem9.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = textEditKoNachname;
            layoutControlItem10.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem10.CustomizationFormText = "Nachname";
            layoutControlItem10.Location = new System.Drawing.Point(0, 40);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new System.Drawing.Size(320, 40);
            layoutControlItem10.Text = "Nachname";
            layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem10.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = textEditKoFirma;
            layoutControlItem11.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem11.CustomizationFormText = "Organisation";
            layoutControlItem11.Location = new System.Drawing.Point(0, 80);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new System.Drawing.Size(320, 40);
            layoutControlItem11.Text = "Organisation";
            layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem11.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem12
            // 
            layoutControlItem12.Control = textEditKoStraße;
            layoutControlItem12.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem12.CustomizationFormText = "Straße";
            layoutControlItem12.Location = new System.Drawing.Point(0, 120);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Size = new System.Drawing.Size(230, 40);
            layoutControlItem12.Text = "Straße";
            layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem12.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = textEditKoPlz;
            layoutControlItem13.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem13.CustomizationFormText = "Plz";
            layoutControlItem13.Location = new System.Drawing.Point(0, 160);
            layoutControlItem13.MaxSize = new System.Drawing.Size(87, 40);
            layoutControlItem13.MinSize = new System.Drawing.Size(87, 40);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Size = new System.Drawing.Size(87, 40);
            layoutControlItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem13.Text = "Plz";
            layoutControlItem13.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem13.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = textEditKoOrt;
            layoutControlItem14.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem14.CustomizationFormText = "Ort";
            layoutControlItem14.Location = new System.Drawing.Point(87, 160);
            layoutControlItem14.Name = "layoutControlItem14";
            layoutControlItem14.Size = new System.Drawing.Size(233, 40);
            layoutControlItem14.Text = "Ort";
            layoutControlItem14.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem14.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem15
            // 
            layoutControlItem15.Control = textEditKoHausnr;
            layoutControlItem15.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem15.CustomizationFormText = "Hausnummer";
            layoutControlItem15.Location = new System.Drawing.Point(230, 120);
            layoutControlItem15.MaxSize = new System.Drawing.Size(90, 40);
            layoutControlItem15.MinSize = new System.Drawing.Size(90, 40);
            layoutControlItem15.Name = "layoutControlItem15";
            layoutControlItem15.Size = new System.Drawing.Size(90, 40);
            layoutControlItem15.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem15.Text = "Hausnummer";
            layoutControlItem15.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem15.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = textEditKoTelefon;
            layoutControlItem16.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem16.CustomizationFormText = "Telefon";
            layoutControlItem16.Location = new System.Drawing.Point(0, 200);
            layoutControlItem16.Name = "layoutControlItem16";
            layoutControlItem16.Size = new System.Drawing.Size(320, 40);
            layoutControlItem16.Text = "Telefon";
            layoutControlItem16.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem16.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlGroup5
            // 
            layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem20});
            layoutControlGroup5.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup5.Name = "layoutControlGroup5";
            layoutControlGroup5.Size = new System.Drawing.Size(698, 394);
            layoutControlGroup5.Text = "Auszüge";
            // 
            // layoutControlItem20
            // 
            layoutControlItem20.Control = gridControl1;
            layoutControlItem20.Location = new System.Drawing.Point(0, 0);
            layoutControlItem20.Name = "layoutControlItem20";
            layoutControlItem20.Size = new System.Drawing.Size(698, 394);
            layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            layoutControlItem17.Control = editorWrapperControlAuftragsart;
            layoutControlItem17.Location = new System.Drawing.Point(0, 0);
            layoutControlItem17.Name = "layoutControlItem17";
            layoutControlItem17.Size = new System.Drawing.Size(722, 17);
            layoutControlItem17.Text = "Auftragsart:";
            layoutControlItem17.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlGroup8
            // 
            layoutControlGroup8.GroupBordersVisible = false;
            layoutControlGroup8.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            emptySpaceItem2,
            emptySpaceItem3,
            layoutControlItem22,
            layoutControlItem21});
            layoutControlGroup8.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            layoutControlGroup8.Location = new System.Drawing.Point(0, 458);
            layoutControlGroup8.Name = "layoutControlGroup8";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition1.Width = 100D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition2.Width = 93D;
            columnDefinition3.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition3.Width = 100D;
            columnDefinition4.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition4.Width = 100D;
            layoutControlGroup8.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2,
            columnDefinition3,
            columnDefinition4});
            rowDefinition1.Height = 100D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            layoutControlGroup8.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
            rowDefinition1});
            layoutControlGroup8.Size = new System.Drawing.Size(722, 26);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(264, 26);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(457, 0);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.OptionsTableLayoutItem.ColumnIndex = 3;
            emptySpaceItem3.Size = new System.Drawing.Size(265, 26);
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem22
            // 
            layoutControlItem22.Control = simpleButtonCancel;
            layoutControlItem22.Location = new System.Drawing.Point(357, 0);
            layoutControlItem22.MaxSize = new System.Drawing.Size(100, 26);
            layoutControlItem22.MinSize = new System.Drawing.Size(100, 26);
            layoutControlItem22.Name = "layoutControlItem22";
            layoutControlItem22.OptionsTableLayoutItem.ColumnIndex = 2;
            layoutControlItem22.Size = new System.Drawing.Size(100, 26);
            layoutControlItem22.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem22.TextVisible = false;
            // 
            // layoutControlItem21
            // 
            layoutControlItem21.Control = simpleButtonOk;
            layoutControlItem21.Location = new System.Drawing.Point(264, 0);
            layoutControlItem21.MaxSize = new System.Drawing.Size(93, 26);
            layoutControlItem21.MinSize = new System.Drawing.Size(93, 26);
            layoutControlItem21.Name = "layoutControlItem21";
            layoutControlItem21.OptionsTableLayoutItem.ColumnIndex = 1;
            layoutControlItem21.Size = new System.Drawing.Size(93, 26);
            layoutControlItem21.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem21.TextVisible = false;
            // 
            // ServiceBwImportForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(742, 504);
            Controls.Add(layoutControl1);
            Name = "ServiceBwImportForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "ServiceBW Datenübernahme";
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)auszugBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_colVerwendungszweck).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_colFlurstück).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_layoutViewColumn1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_layoutViewColumn2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_layoutViewColumn3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_colAdresse).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_layoutViewColumn4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_layoutViewColumn5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_layoutViewColumn6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewField_colKartenausschnitt).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewCard1).EndInit();
            ((System.ComponentModel.ISupportInitialize)item1).EndInit();
            ((System.ComponentModel.ISupportInitialize)item2).EndInit();
            ((System.ComponentModel.ISupportInitialize)item3).EndInit();
            ((System.ComponentModel.ISupportInitialize)item4).EndInit();
            ((System.ComponentModel.ISupportInitialize)item5).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragTelefon.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragOrt.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragPlz.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragHausnr.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragStraße.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragFirma.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragNachname.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditAntragVorname.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoVorname.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoNachname.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoFirma.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoStraße.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoPlz.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoOrt.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoHausnr.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditKoTelefon.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)tabbedControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem18).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem19).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem9).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem12).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem14).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem15).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem16).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem20).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem17).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup8).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem22).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem21).EndInit();
            ResumeLayout(false);
        }

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.TextEdit textEditAntragTelefon;
        private DevExpress.XtraEditors.TextEdit textEditAntragOrt;
        private DevExpress.XtraEditors.TextEdit textEditAntragPlz;
        private DevExpress.XtraEditors.TextEdit textEditAntragHausnr;
        private DevExpress.XtraEditors.TextEdit textEditAntragStraße;
        private DevExpress.XtraEditors.TextEdit textEditAntragFirma;
        private DevExpress.XtraEditors.TextEdit textEditAntragNachname;
        private DevExpress.XtraEditors.TextEdit textEditAntragVorname;
        private VELVORA.Core.Forms.Editors.EditorWrapperControl editorWrapperControlKostenträger;
        private VELVORA.Core.Forms.Editors.EditorWrapperControl editorWrapperControlAntragsteller;
        private VELVORA.Core.Forms.Editors.EditorWrapperControl editorWrapperControlAuftragsart;
        private DevExpress.XtraEditors.TextEdit textEditKoVorname;
        private DevExpress.XtraEditors.TextEdit textEditKoNachname;
        private DevExpress.XtraEditors.TextEdit textEditKoFirma;
        private DevExpress.XtraEditors.TextEdit textEditKoStraße;
        private DevExpress.XtraEditors.TextEdit textEditKoPlz;
        private DevExpress.XtraEditors.TextEdit textEditKoOrt;
        private DevExpress.XtraEditors.TextEdit textEditKoHausnr;
        private DevExpress.XtraEditors.TextEdit textEditKoTelefon;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private System.Windows.Forms.BindingSource auszugBindingSource;
        private DevExpress.XtraGrid.Views.Layout.LayoutView layoutView1;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colVerwendungszweck;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colVerwendungszweck;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colFlurstücksnummer;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colFlurstück;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colWeitereFlurstücksnummern;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn1;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colFlur;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn2;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colGemarkungsschlüssel;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn3;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colStraße;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colAdresse;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colHausnr;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn4;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colPlz;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn5;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colOrt;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn6;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colKartenausschnittHinweis;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colKartenausschnitt;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewCard layoutViewCard1;
        private DevExpress.XtraLayout.SimpleSeparator item1;
        private DevExpress.XtraLayout.SimpleLabelItem item2;
        private DevExpress.XtraLayout.SimpleSeparator item3;
        private DevExpress.XtraLayout.SimpleSeparator item4;
        private DevExpress.XtraLayout.SimpleLabelItem item5;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
    }
}
