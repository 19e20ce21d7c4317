using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Forms
{
    partial class AuftragLöschenForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            layoutControl1 = new LayoutControl();
            pictureEditInfoVorgänge = new PictureEdit();
            pictureEditInfoStammdaten = new PictureEdit();
            imageComboBoxEditBemerkungenTyp = new ImageComboBoxEdit();
            checkEditDeleteDocuments = new GBCheckBox();
            checkEditDeleteRechnungsansätze = new GBCheckBox();
            checkEditClearTermine = new GBCheckBox();
            checkEditClearAktenwanderung = new GBCheckBox();
            checkEditClearGrafik = new GBCheckBox();
            checkEditClearSchätzung = new GBCheckBox();
            checkEditClearBemerkungen = new GBCheckBox();
            checkEditClearNebenkosten = new GBCheckBox();
            checkEditClearStunden = new GBCheckBox();
            checkEditClearAuftragslisten = new GBCheckBox();
            checkEditClearAdressen = new GBCheckBox();
            checkEditClearFlurstücke = new GBCheckBox();
            checkEditDeleteVorgänge = new GBCheckBox();
            checkEditClearStammdaten = new GBCheckBox();
            checkEditAuftragsdatenLöschen = new GBRadioButton();
            checkEditAufträgeLöschen = new GBRadioButton();
            imageComboBoxEditAdressenTyp = new ImageComboBoxEdit();
            editorWrapperControlVorgangsart = new EditorWrapperControl();
            simpleButtonCancel = new SimpleButton();
            simpleButtonExecute = new SimpleButton();
            pictureEditInfoFlurstücke = new PictureEdit();
            pictureEditInfoAdresszuordnung = new PictureEdit();
            pictureEditInfoAuftragslisten = new PictureEdit();
            pictureEditInfoStunden = new PictureEdit();
            pictureEditInfoNebenkosten = new PictureEdit();
            pictureEditInfoBemerkungen = new PictureEdit();
            pictureEditInfoSchätzung = new PictureEdit();
            pictureEditInfoGrafik = new PictureEdit();
            pictureEditInfoAktenwanderung = new PictureEdit();
            pictureEditInfoTermine = new PictureEdit();
            pictureEditInfoDokumente = new PictureEdit();
            pictureEditInfoRechnungsansätze = new PictureEdit();
            pictureEditInfoKomplettLöschen = new PictureEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem9 = new LayoutControlItem();
            layoutControlItem10 = new LayoutControlItem();
            layoutControlGroup2 = new LayoutControlGroup();
            emptySpaceItem3 = new EmptySpaceItem();
            layoutControlItem8 = new LayoutControlItem();
            layoutControlItem24 = new LayoutControlItem();
            layoutControlItem11 = new LayoutControlItem();
            layoutControlItem25 = new LayoutControlItem();
            layoutControlItem26 = new LayoutControlItem();
            layoutControlItem27 = new LayoutControlItem();
            layoutControlItem28 = new LayoutControlItem();
            layoutControlItem29 = new LayoutControlItem();
            layoutControlItem30 = new LayoutControlItem();
            layoutControlItem31 = new LayoutControlItem();
            layoutControlItem32 = new LayoutControlItem();
            layoutControlItem33 = new LayoutControlItem();
            layoutControlItem34 = new LayoutControlItem();
            layoutControlItem35 = new LayoutControlItem();
            layoutControlItem36 = new LayoutControlItem();
            layoutControlItemVorgangsart = new LayoutControlItem();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            layoutControlItem3 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            emptySpaceItem4 = new EmptySpaceItem();
            layoutControlItem7 = new LayoutControlItem();
            layoutControlItem12 = new LayoutControlItem();
            emptySpaceItem6 = new EmptySpaceItem();
            layoutControlItem13 = new LayoutControlItem();
            emptySpaceItem7 = new EmptySpaceItem();
            layoutControlItem14 = new LayoutControlItem();
            emptySpaceItem9 = new EmptySpaceItem();
            layoutControlItem15 = new LayoutControlItem();
            layoutControlItem16 = new LayoutControlItem();
            emptySpaceItem8 = new EmptySpaceItem();
            layoutControlItem17 = new LayoutControlItem();
            emptySpaceItem10 = new EmptySpaceItem();
            layoutControlItem18 = new LayoutControlItem();
            emptySpaceItem11 = new EmptySpaceItem();
            layoutControlItem21 = new LayoutControlItem();
            emptySpaceItem14 = new EmptySpaceItem();
            layoutControlItem38 = new LayoutControlItem();
            emptySpaceItem16 = new EmptySpaceItem();
            layoutControlItem37 = new LayoutControlItem();
            layoutControlItem19 = new LayoutControlItem();
            emptySpaceItem12 = new EmptySpaceItem();
            emptySpaceItem17 = new EmptySpaceItem();
            layoutControlItem6 = new LayoutControlItem();
            emptySpaceItem18 = new EmptySpaceItem();
            emptySpaceItem19 = new EmptySpaceItem();
            layoutControlItem5 = new LayoutControlItem();
            emptySpaceItem5 = new EmptySpaceItem();
            emptySpaceItem2 = new EmptySpaceItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)pictureEditInfoVorgänge.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoStammdaten.Properties).BeginInit();
            ((ISupportInitialize)imageComboBoxEditBemerkungenTyp.Properties).BeginInit();
            ((ISupportInitialize)checkEditDeleteDocuments.Properties).BeginInit();
            ((ISupportInitialize)checkEditDeleteRechnungsansätze.Properties).BeginInit();
            ((ISupportInitialize)checkEditClearTermine.Properties).BeginInit();
            ((ISupportInitialize)checkEditClearAktenwanderung.Properties).BeginInit();
            ((ISupportInitialize)checkEditClearGrafik.Properties).BeginInit();
            ((ISupportInitialize)checkEditClearSchätzung.Properties).BeginInit();
            ((ISupportInitialize)checkEditClearBemerkungen.Properties).BeginInit();
            ((ISupportInitialize)checkEditClearNebenkosten.Properties).BeginInit();
            ((ISupportInitialize)checkEditClearStunden.Properties).BeginInit();
            ((ISupportInitialize)checkEditClearAuftragslisten.Properties).BeginInit();
            ((ISupportInitialize)checkEditClearAdressen.Properties).BeginInit();
            ((ISupportInitialize)checkEditClearFlurstücke.Properties).BeginInit();
            ((ISupportInitialize)checkEditDeleteVorgänge.Properties).BeginInit();
            ((ISupportInitialize)checkEditClearStammdaten.Properties).BeginInit();
            ((ISupportInitialize)checkEditAuftragsdatenLöschen.Properties).BeginInit();
            ((ISupportInitialize)checkEditAufträgeLöschen.Properties).BeginInit();
            ((ISupportInitialize)imageComboBoxEditAdressenTyp.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoFlurstücke.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoAdresszuordnung.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoAuftragslisten.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoStunden.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoNebenkosten.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoBemerkungen.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoSchätzung.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoGrafik.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoAktenwanderung.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoTermine.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoDokumente.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoRechnungsansätze.Properties).BeginInit();
            ((ISupportInitialize)pictureEditInfoKomplettLöschen.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem9).BeginInit();
            ((ISupportInitialize)layoutControlItem10).BeginInit();
            ((ISupportInitialize)layoutControlGroup2).BeginInit();
            ((ISupportInitialize)emptySpaceItem3).BeginInit();
            ((ISupportInitialize)layoutControlItem8).BeginInit();
            ((ISupportInitialize)layoutControlItem24).BeginInit();
            ((ISupportInitialize)layoutControlItem11).BeginInit();
            ((ISupportInitialize)layoutControlItem25).BeginInit();
            ((ISupportInitialize)layoutControlItem26).BeginInit();
            ((ISupportInitialize)layoutControlItem27).BeginInit();
            ((ISupportInitialize)layoutControlItem28).BeginInit();
            ((ISupportInitialize)layoutControlItem29).BeginInit();
            ((ISupportInitialize)layoutControlItem30).BeginInit();
            ((ISupportInitialize)layoutControlItem31).BeginInit();
            ((ISupportInitialize)layoutControlItem32).BeginInit();
            ((ISupportInitialize)layoutControlItem33).BeginInit();
            ((ISupportInitialize)layoutControlItem34).BeginInit();
            ((ISupportInitialize)layoutControlItem35).BeginInit();
            ((ISupportInitialize)layoutControlItem36).BeginInit();
            ((ISupportInitialize)layoutControlItemVorgangsart).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)emptySpaceItem4).BeginInit();
            ((ISupportInitialize)layoutControlItem7).BeginInit();
            ((ISupportInitialize)layoutControlItem12).BeginInit();
            ((ISupportInitialize)emptySpaceItem6).BeginInit();
            ((ISupportInitialize)layoutControlItem13).BeginInit();
            ((ISupportInitialize)emptySpaceItem7).BeginInit();
            ((ISupportInitialize)layoutControlItem14).BeginInit();
            ((ISupportInitialize)emptySpaceItem9).BeginInit();
            ((ISupportInitialize)layoutControlItem15).BeginInit();
            ((ISupportInitialize)layoutControlItem16).BeginInit();
            ((ISupportInitialize)emptySpaceItem8).BeginInit();
            ((ISupportInitialize)layoutControlItem17).BeginInit();
            ((ISupportInitialize)emptySpaceItem10).BeginInit();
            ((ISupportInitialize)layoutControlItem18).BeginInit();
            ((ISupportInitialize)emptySpaceItem11).BeginInit();
            ((ISupportInitialize)layoutControlItem21).BeginInit();
            ((ISupportInitialize)emptySpaceItem14).BeginInit();
            ((ISupportInitialize)layoutControlItem38).BeginInit();
            ((ISupportInitialize)emptySpaceItem16).BeginInit();
            ((ISupportInitialize)layoutControlItem37).BeginInit();
            ((ISupportInitialize)layoutControlItem19).BeginInit();
            ((ISupportInitialize)emptySpaceItem12).BeginInit();
            ((ISupportInitialize)emptySpaceItem17).BeginInit();
            ((ISupportInitialize)layoutControlItem6).BeginInit();
            ((ISupportInitialize)emptySpaceItem18).BeginInit();
            ((ISupportInitialize)emptySpaceItem19).BeginInit();
            ((ISupportInitialize)layoutControlItem5).BeginInit();
            ((ISupportInitialize)emptySpaceItem5).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.AutoSize = true;
            layoutControl1.Controls.Add(pictureEditInfoVorgänge);
            layoutControl1.Controls.Add(pictureEditInfoStammdaten);
            layoutControl1.Controls.Add(imageComboBoxEditBemerkungenTyp);
            layoutControl1.Controls.Add(checkEditDeleteDocuments);
            layoutControl1.Controls.Add(checkEditDeleteRechnungsansätze);
            layoutControl1.Controls.Add(checkEditClearTermine);
            layoutControl1.Controls.Add(checkEditClearAktenwanderung);
            layoutControl1.Controls.Add(checkEditClearGrafik);
            layoutControl1.Controls.Add(checkEditClearSchätzung);
            layoutControl1.Controls.Add(checkEditClearBemerkungen);
            layoutControl1.Controls.Add(checkEditClearNebenkosten);
            layoutControl1.Controls.Add(checkEditClearStunden);
            layoutControl1.Controls.Add(checkEditClearAuftragslisten);
            layoutControl1.Controls.Add(checkEditClearAdressen);
            layoutControl1.Controls.Add(checkEditClearFlurstücke);
            layoutControl1.Controls.Add(checkEditDeleteVorgänge);
            layoutControl1.Controls.Add(checkEditClearStammdaten);
            layoutControl1.Controls.Add(checkEditAuftragsdatenLöschen);
            layoutControl1.Controls.Add(checkEditAufträgeLöschen);
            layoutControl1.Controls.Add(imageComboBoxEditAdressenTyp);
            layoutControl1.Controls.Add(editorWrapperControlVorgangsart);
            layoutControl1.Controls.Add(simpleButtonCancel);
            layoutControl1.Controls.Add(simpleButtonExecute);
            layoutControl1.Controls.Add(pictureEditInfoFlurstücke);
            layoutControl1.Controls.Add(pictureEditInfoAdresszuordnung);
            layoutControl1.Controls.Add(pictureEditInfoAuftragslisten);
            layoutControl1.Controls.Add(pictureEditInfoStunden);
            layoutControl1.Controls.Add(pictureEditInfoNebenkosten);
            layoutControl1.Controls.Add(pictureEditInfoBemerkungen);
            layoutControl1.Controls.Add(pictureEditInfoSchätzung);
            layoutControl1.Controls.Add(pictureEditInfoGrafik);
            layoutControl1.Controls.Add(pictureEditInfoAktenwanderung);
            layoutControl1.Controls.Add(pictureEditInfoTermine);
            layoutControl1.Controls.Add(pictureEditInfoDokumente);
            layoutControl1.Controls.Add(pictureEditInfoRechnungsansätze);
            layoutControl1.Controls.Add(pictureEditInfoKomplettLöschen);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1541, 426, 650, 400);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(510, 485);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // pictureEditInfoVorgänge
            // 
            pictureEditInfoVorgänge.Cursor = System.Windows.Forms.Cursors.Default;
            pictureEditInfoVorgänge.Location = new Point(466, 117);
            pictureEditInfoVorgänge.MaximumSize = new Size(20, 0);
            pictureEditInfoVorgänge.MinimumSize = new Size(20, 0);
            pictureEditInfoVorgänge.Name = "pictureEditInfoVorgänge";
            pictureEditInfoVorgänge.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoVorgänge.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoVorgänge.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoVorgänge.Size = new Size(20, 20);
            pictureEditInfoVorgänge.StyleController = layoutControl1;
            pictureEditInfoVorgänge.TabIndex = 53;
            // 
            // pictureEditInfoStammdaten
            // 
            pictureEditInfoStammdaten.Cursor = System.Windows.Forms.Cursors.Default;
            pictureEditInfoStammdaten.Location = new Point(121, 93);
            pictureEditInfoStammdaten.Name = "pictureEditInfoStammdaten";
            pictureEditInfoStammdaten.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoStammdaten.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoStammdaten.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoStammdaten.Size = new Size(22, 20);
            pictureEditInfoStammdaten.StyleController = layoutControl1;
            pictureEditInfoStammdaten.TabIndex = 52;
            // 
            // imageComboBoxEditBemerkungenTyp
            // 
            imageComboBoxEditBemerkungenTyp.Location = new Point(212, 285);
            imageComboBoxEditBemerkungenTyp.MaximumSize = new Size(250, 0);
            imageComboBoxEditBemerkungenTyp.MinimumSize = new Size(250, 0);
            imageComboBoxEditBemerkungenTyp.Name = "imageComboBoxEditBemerkungenTyp";
            imageComboBoxEditBemerkungenTyp.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            imageComboBoxEditBemerkungenTyp.Size = new Size(250, 20);
            imageComboBoxEditBemerkungenTyp.StyleController = layoutControl1;
            imageComboBoxEditBemerkungenTyp.TabIndex = 51;
            // 
            // checkEditDeleteDocuments
            // 
            checkEditDeleteDocuments.AutoSizeInLayoutControl = true;
            checkEditDeleteDocuments.Checked = false;
            checkEditDeleteDocuments.Location = new Point(44, 141);
            checkEditDeleteDocuments.Name = "checkEditDeleteDocuments";
            checkEditDeleteDocuments.Properties.Appearance.Options.UseTextOptions = true;
            checkEditDeleteDocuments.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditDeleteDocuments.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditDeleteDocuments.Properties.Caption = "nur Dokumente (Vorgänge bleiben erhalten)";
            checkEditDeleteDocuments.Properties.ValueGrayed = false;
            checkEditDeleteDocuments.Size = new Size(233, 20);
            checkEditDeleteDocuments.StyleController = layoutControl1;
            checkEditDeleteDocuments.TabIndex = 47;
            checkEditDeleteDocuments.ThreeState = false;
            checkEditDeleteDocuments.UseVisualStyleBackColor = false;
            // 
            // checkEditDeleteRechnungsansätze
            // 
            checkEditDeleteRechnungsansätze.AutoSizeInLayoutControl = true;
            checkEditDeleteRechnungsansätze.Checked = false;
            checkEditDeleteRechnungsansätze.Location = new Point(34, 405);
            checkEditDeleteRechnungsansätze.Name = "checkEditDeleteRechnungsansätze";
            checkEditDeleteRechnungsansätze.Properties.Appearance.Options.UseTextOptions = true;
            checkEditDeleteRechnungsansätze.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditDeleteRechnungsansätze.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditDeleteRechnungsansätze.Properties.Caption = "Rechnungsansätze";
            checkEditDeleteRechnungsansätze.Properties.ValueGrayed = false;
            checkEditDeleteRechnungsansätze.Size = new Size(114, 20);
            checkEditDeleteRechnungsansätze.StyleController = layoutControl1;
            checkEditDeleteRechnungsansätze.TabIndex = 46;
            checkEditDeleteRechnungsansätze.ThreeState = false;
            checkEditDeleteRechnungsansätze.UseVisualStyleBackColor = false;
            // 
            // checkEditClearTermine
            // 
            checkEditClearTermine.AutoSizeInLayoutControl = true;
            checkEditClearTermine.Checked = false;
            checkEditClearTermine.Location = new Point(34, 381);
            checkEditClearTermine.Name = "checkEditClearTermine";
            checkEditClearTermine.Properties.Appearance.Options.UseTextOptions = true;
            checkEditClearTermine.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditClearTermine.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditClearTermine.Properties.Caption = "Termine";
            checkEditClearTermine.Properties.ValueGrayed = false;
            checkEditClearTermine.Size = new Size(61, 20);
            checkEditClearTermine.StyleController = layoutControl1;
            checkEditClearTermine.TabIndex = 45;
            checkEditClearTermine.ThreeState = false;
            checkEditClearTermine.UseVisualStyleBackColor = false;
            // 
            // checkEditClearAktenwanderung
            // 
            checkEditClearAktenwanderung.AutoSizeInLayoutControl = true;
            checkEditClearAktenwanderung.Checked = false;
            checkEditClearAktenwanderung.Location = new Point(34, 357);
            checkEditClearAktenwanderung.Name = "checkEditClearAktenwanderung";
            checkEditClearAktenwanderung.Properties.Appearance.Options.UseTextOptions = true;
            checkEditClearAktenwanderung.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditClearAktenwanderung.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditClearAktenwanderung.Properties.Caption = "Aktenwanderung";
            checkEditClearAktenwanderung.Properties.ValueGrayed = false;
            checkEditClearAktenwanderung.Size = new Size(105, 20);
            checkEditClearAktenwanderung.StyleController = layoutControl1;
            checkEditClearAktenwanderung.TabIndex = 44;
            checkEditClearAktenwanderung.ThreeState = false;
            checkEditClearAktenwanderung.UseVisualStyleBackColor = false;
            // 
            // checkEditClearGrafik
            // 
            checkEditClearGrafik.AutoSizeInLayoutControl = true;
            checkEditClearGrafik.Checked = false;
            checkEditClearGrafik.Location = new Point(34, 333);
            checkEditClearGrafik.Name = "checkEditClearGrafik";
            checkEditClearGrafik.Properties.Appearance.Options.UseTextOptions = true;
            checkEditClearGrafik.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditClearGrafik.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditClearGrafik.Properties.Caption = "Grafik";
            checkEditClearGrafik.Properties.ValueGrayed = false;
            checkEditClearGrafik.Size = new Size(51, 20);
            checkEditClearGrafik.StyleController = layoutControl1;
            checkEditClearGrafik.TabIndex = 43;
            checkEditClearGrafik.ThreeState = false;
            checkEditClearGrafik.UseVisualStyleBackColor = false;
            // 
            // checkEditClearSchätzung
            // 
            checkEditClearSchätzung.AutoSizeInLayoutControl = true;
            checkEditClearSchätzung.Checked = false;
            checkEditClearSchätzung.Location = new Point(34, 309);
            checkEditClearSchätzung.Name = "checkEditClearSchätzung";
            checkEditClearSchätzung.Properties.Appearance.Options.UseTextOptions = true;
            checkEditClearSchätzung.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditClearSchätzung.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditClearSchätzung.Properties.Caption = "Schätzung";
            checkEditClearSchätzung.Properties.ValueGrayed = false;
            checkEditClearSchätzung.Size = new Size(73, 20);
            checkEditClearSchätzung.StyleController = layoutControl1;
            checkEditClearSchätzung.TabIndex = 42;
            checkEditClearSchätzung.ThreeState = false;
            checkEditClearSchätzung.UseVisualStyleBackColor = false;
            // 
            // checkEditClearBemerkungen
            // 
            checkEditClearBemerkungen.AutoSizeInLayoutControl = true;
            checkEditClearBemerkungen.Checked = false;
            checkEditClearBemerkungen.Location = new Point(34, 285);
            checkEditClearBemerkungen.Name = "checkEditClearBemerkungen";
            checkEditClearBemerkungen.Properties.Appearance.Options.UseTextOptions = true;
            checkEditClearBemerkungen.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditClearBemerkungen.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditClearBemerkungen.Properties.Caption = "Bemerkungen";
            checkEditClearBemerkungen.Properties.ValueGrayed = false;
            checkEditClearBemerkungen.Size = new Size(88, 20);
            checkEditClearBemerkungen.StyleController = layoutControl1;
            checkEditClearBemerkungen.TabIndex = 41;
            checkEditClearBemerkungen.ThreeState = false;
            checkEditClearBemerkungen.UseVisualStyleBackColor = false;
            // 
            // checkEditClearNebenkosten
            // 
            checkEditClearNebenkosten.AutoSizeInLayoutControl = true;
            checkEditClearNebenkosten.Checked = false;
            checkEditClearNebenkosten.Location = new Point(34, 261);
            checkEditClearNebenkosten.Name = "checkEditClearNebenkosten";
            checkEditClearNebenkosten.Properties.Appearance.Options.UseTextOptions = true;
            checkEditClearNebenkosten.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditClearNebenkosten.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditClearNebenkosten.Properties.Caption = "Nebenkosten";
            checkEditClearNebenkosten.Properties.ValueGrayed = false;
            checkEditClearNebenkosten.Size = new Size(86, 20);
            checkEditClearNebenkosten.StyleController = layoutControl1;
            checkEditClearNebenkosten.TabIndex = 40;
            checkEditClearNebenkosten.ThreeState = false;
            checkEditClearNebenkosten.UseVisualStyleBackColor = false;
            // 
            // checkEditClearStunden
            // 
            checkEditClearStunden.AutoSizeInLayoutControl = true;
            checkEditClearStunden.Checked = false;
            checkEditClearStunden.Location = new Point(34, 237);
            checkEditClearStunden.Name = "checkEditClearStunden";
            checkEditClearStunden.Properties.Appearance.Options.UseTextOptions = true;
            checkEditClearStunden.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditClearStunden.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditClearStunden.Properties.Caption = "Stunden";
            checkEditClearStunden.Properties.ValueGrayed = false;
            checkEditClearStunden.Size = new Size(63, 20);
            checkEditClearStunden.StyleController = layoutControl1;
            checkEditClearStunden.TabIndex = 39;
            checkEditClearStunden.ThreeState = false;
            checkEditClearStunden.UseVisualStyleBackColor = false;
            // 
            // checkEditClearAuftragslisten
            // 
            checkEditClearAuftragslisten.AutoSizeInLayoutControl = true;
            checkEditClearAuftragslisten.Checked = false;
            checkEditClearAuftragslisten.Location = new Point(34, 213);
            checkEditClearAuftragslisten.Name = "checkEditClearAuftragslisten";
            checkEditClearAuftragslisten.Properties.Appearance.Options.UseTextOptions = true;
            checkEditClearAuftragslisten.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditClearAuftragslisten.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditClearAuftragslisten.Properties.Caption = "Auftragslisten";
            checkEditClearAuftragslisten.Properties.ValueGrayed = false;
            checkEditClearAuftragslisten.Size = new Size(90, 20);
            checkEditClearAuftragslisten.StyleController = layoutControl1;
            checkEditClearAuftragslisten.TabIndex = 38;
            checkEditClearAuftragslisten.ThreeState = false;
            checkEditClearAuftragslisten.UseVisualStyleBackColor = false;
            // 
            // checkEditClearAdressen
            // 
            checkEditClearAdressen.AutoSizeInLayoutControl = true;
            checkEditClearAdressen.Checked = false;
            checkEditClearAdressen.Location = new Point(34, 189);
            checkEditClearAdressen.Name = "checkEditClearAdressen";
            checkEditClearAdressen.Properties.Appearance.Options.UseTextOptions = true;
            checkEditClearAdressen.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditClearAdressen.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditClearAdressen.Properties.Caption = "Adresszuordnung";
            checkEditClearAdressen.Properties.ValueGrayed = false;
            checkEditClearAdressen.Size = new Size(107, 20);
            checkEditClearAdressen.StyleController = layoutControl1;
            checkEditClearAdressen.TabIndex = 37;
            checkEditClearAdressen.ThreeState = false;
            checkEditClearAdressen.UseVisualStyleBackColor = false;
            // 
            // checkEditClearFlurstücke
            // 
            checkEditClearFlurstücke.AutoSizeInLayoutControl = true;
            checkEditClearFlurstücke.Checked = false;
            checkEditClearFlurstücke.Location = new Point(34, 165);
            checkEditClearFlurstücke.Name = "checkEditClearFlurstücke";
            checkEditClearFlurstücke.Properties.Appearance.Options.UseTextOptions = true;
            checkEditClearFlurstücke.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditClearFlurstücke.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditClearFlurstücke.Properties.Caption = "Flurstücke";
            checkEditClearFlurstücke.Properties.ValueGrayed = false;
            checkEditClearFlurstücke.Size = new Size(72, 20);
            checkEditClearFlurstücke.StyleController = layoutControl1;
            checkEditClearFlurstücke.TabIndex = 36;
            checkEditClearFlurstücke.ThreeState = false;
            checkEditClearFlurstücke.UseVisualStyleBackColor = false;
            // 
            // checkEditDeleteVorgänge
            // 
            checkEditDeleteVorgänge.AutoSizeInLayoutControl = true;
            checkEditDeleteVorgänge.Checked = false;
            checkEditDeleteVorgänge.Location = new Point(34, 117);
            checkEditDeleteVorgänge.Name = "checkEditDeleteVorgänge";
            checkEditDeleteVorgänge.Properties.Appearance.Options.UseTextOptions = true;
            checkEditDeleteVorgänge.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditDeleteVorgänge.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditDeleteVorgänge.Properties.Caption = "Vorgänge";
            checkEditDeleteVorgänge.Properties.ValueGrayed = false;
            checkEditDeleteVorgänge.Size = new Size(69, 20);
            checkEditDeleteVorgänge.StyleController = layoutControl1;
            checkEditDeleteVorgänge.TabIndex = 35;
            checkEditDeleteVorgänge.ThreeState = false;
            checkEditDeleteVorgänge.UseVisualStyleBackColor = false;
            // 
            // checkEditClearStammdaten
            // 
            checkEditClearStammdaten.AutoSizeInLayoutControl = true;
            checkEditClearStammdaten.Checked = false;
            checkEditClearStammdaten.Location = new Point(34, 93);
            checkEditClearStammdaten.Name = "checkEditClearStammdaten";
            checkEditClearStammdaten.Properties.Appearance.Options.UseTextOptions = true;
            checkEditClearStammdaten.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            checkEditClearStammdaten.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            checkEditClearStammdaten.Properties.Caption = "Stammdaten";
            checkEditClearStammdaten.Properties.ValueGrayed = false;
            checkEditClearStammdaten.Size = new Size(83, 20);
            checkEditClearStammdaten.StyleController = layoutControl1;
            checkEditClearStammdaten.TabIndex = 34;
            checkEditClearStammdaten.ThreeState = false;
            checkEditClearStammdaten.UseVisualStyleBackColor = false;
            // 
            // checkEditAuftragsdatenLöschen
            // 
            checkEditAuftragsdatenLöschen.AutoSizeInLayoutControl = true;
            checkEditAuftragsdatenLöschen.Location = new Point(24, 69);
            checkEditAuftragsdatenLöschen.Name = "checkEditAuftragsdatenLöschen";
            checkEditAuftragsdatenLöschen.Properties.Caption = "&Auftragsdaten individuell löschen";
            checkEditAuftragsdatenLöschen.Properties.CheckStyle = CheckStyles.Radio;
            checkEditAuftragsdatenLöschen.Properties.RadioGroupIndex = 0;
            checkEditAuftragsdatenLöschen.Size = new Size(181, 20);
            checkEditAuftragsdatenLöschen.StyleController = layoutControl1;
            checkEditAuftragsdatenLöschen.TabIndex = 33;
            checkEditAuftragsdatenLöschen.TabStop = false;
            // 
            // checkEditAufträgeLöschen
            // 
            checkEditAufträgeLöschen.AutoSizeInLayoutControl = true;
            checkEditAufträgeLöschen.EditValue = true;
            checkEditAufträgeLöschen.Location = new Point(24, 45);
            checkEditAufträgeLöschen.Name = "checkEditAufträgeLöschen";
            checkEditAufträgeLöschen.Properties.Caption = "Aufträge (inkl. Abschnitte) &komplett löschen";
            checkEditAufträgeLöschen.Properties.CheckStyle = CheckStyles.Radio;
            checkEditAufträgeLöschen.Properties.RadioGroupIndex = 0;
            checkEditAufträgeLöschen.Size = new Size(233, 20);
            checkEditAufträgeLöschen.StyleController = layoutControl1;
            checkEditAufträgeLöschen.TabIndex = 32;
            // 
            // imageComboBoxEditAdressenTyp
            // 
            imageComboBoxEditAdressenTyp.Location = new Point(212, 189);
            imageComboBoxEditAdressenTyp.MaximumSize = new Size(250, 0);
            imageComboBoxEditAdressenTyp.MinimumSize = new Size(250, 0);
            imageComboBoxEditAdressenTyp.Name = "imageComboBoxEditAdressenTyp";
            imageComboBoxEditAdressenTyp.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            imageComboBoxEditAdressenTyp.Size = new Size(250, 20);
            imageComboBoxEditAdressenTyp.StyleController = layoutControl1;
            imageComboBoxEditAdressenTyp.TabIndex = 31;
            // 
            // editorWrapperControlVorgangsart
            // 
            editorWrapperControlVorgangsart.Location = new Point(212, 117);
            editorWrapperControlVorgangsart.MaximumSize = new Size(250, 0);
            editorWrapperControlVorgangsart.MinimumSize = new Size(250, 0);
            editorWrapperControlVorgangsart.Name = "editorWrapperControlVorgangsart";
            editorWrapperControlVorgangsart.Size = new Size(250, 20);
            editorWrapperControlVorgangsart.ResolveName = "GBVorgangsart";
            editorWrapperControlVorgangsart.TabIndex = 26;
            // 
            // simpleButtonCancel
            // 
            simpleButtonCancel.DialogResult = DialogResult.Cancel;
            simpleButtonCancel.Location = new Point(416, 451);
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.Size = new Size(82, 22);
            simpleButtonCancel.StyleController = layoutControl1;
            simpleButtonCancel.TabIndex = 13;
            simpleButtonCancel.Text = "&Abbrechen";
            // 
            // simpleButtonExecute
            // 
            simpleButtonExecute.Location = new Point(330, 451);
            simpleButtonExecute.Name = "simpleButtonExecute";
            simpleButtonExecute.Size = new Size(82, 22);
            simpleButtonExecute.StyleController = layoutControl1;
            simpleButtonExecute.TabIndex = 12;
            simpleButtonExecute.Text = "Ausführ&en";
            // 
            // pictureEditInfoFlurstücke
            // 
            pictureEditInfoFlurstücke.Location = new Point(110, 165);
            pictureEditInfoFlurstücke.Name = "pictureEditInfoFlurstücke";
            pictureEditInfoFlurstücke.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoFlurstücke.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoFlurstücke.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoFlurstücke.Size = new Size(20, 20);
            pictureEditInfoFlurstücke.StyleController = layoutControl1;
            pictureEditInfoFlurstücke.TabIndex = 53;
            // 
            // pictureEditInfoAdresszuordnung
            // 
            pictureEditInfoAdresszuordnung.Location = new Point(466, 189);
            pictureEditInfoAdresszuordnung.MaximumSize = new Size(20, 0);
            pictureEditInfoAdresszuordnung.MinimumSize = new Size(20, 0);
            pictureEditInfoAdresszuordnung.Name = "pictureEditInfoAdresszuordnung";
            pictureEditInfoAdresszuordnung.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoAdresszuordnung.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoAdresszuordnung.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoAdresszuordnung.Size = new Size(20, 20);
            pictureEditInfoAdresszuordnung.StyleController = layoutControl1;
            pictureEditInfoAdresszuordnung.TabIndex = 53;
            // 
            // pictureEditInfoAuftragslisten
            // 
            pictureEditInfoAuftragslisten.Location = new Point(128, 213);
            pictureEditInfoAuftragslisten.Name = "pictureEditInfoAuftragslisten";
            pictureEditInfoAuftragslisten.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoAuftragslisten.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoAuftragslisten.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoAuftragslisten.Size = new Size(20, 20);
            pictureEditInfoAuftragslisten.StyleController = layoutControl1;
            pictureEditInfoAuftragslisten.TabIndex = 53;
            // 
            // pictureEditInfoStunden
            // 
            pictureEditInfoStunden.Location = new Point(101, 237);
            pictureEditInfoStunden.Name = "pictureEditInfoStunden";
            pictureEditInfoStunden.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoStunden.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoStunden.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoStunden.Size = new Size(20, 20);
            pictureEditInfoStunden.StyleController = layoutControl1;
            pictureEditInfoStunden.TabIndex = 53;
            // 
            // pictureEditInfoNebenkosten
            // 
            pictureEditInfoNebenkosten.Location = new Point(124, 261);
            pictureEditInfoNebenkosten.Name = "pictureEditInfoNebenkosten";
            pictureEditInfoNebenkosten.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoNebenkosten.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoNebenkosten.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoNebenkosten.Size = new Size(20, 20);
            pictureEditInfoNebenkosten.StyleController = layoutControl1;
            pictureEditInfoNebenkosten.TabIndex = 53;
            // 
            // pictureEditInfoBemerkungen
            // 
            pictureEditInfoBemerkungen.Location = new Point(466, 285);
            pictureEditInfoBemerkungen.MaximumSize = new Size(20, 0);
            pictureEditInfoBemerkungen.MinimumSize = new Size(20, 0);
            pictureEditInfoBemerkungen.Name = "pictureEditInfoBemerkungen";
            pictureEditInfoBemerkungen.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoBemerkungen.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoBemerkungen.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoBemerkungen.Size = new Size(20, 20);
            pictureEditInfoBemerkungen.StyleController = layoutControl1;
            pictureEditInfoBemerkungen.TabIndex = 53;
            // 
            // pictureEditInfoSchätzung
            // 
            pictureEditInfoSchätzung.Location = new Point(111, 309);
            pictureEditInfoSchätzung.Name = "pictureEditInfoSchätzung";
            pictureEditInfoSchätzung.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoSchätzung.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoSchätzung.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoSchätzung.Size = new Size(20, 20);
            pictureEditInfoSchätzung.StyleController = layoutControl1;
            pictureEditInfoSchätzung.TabIndex = 53;
            // 
            // pictureEditInfoGrafik
            // 
            pictureEditInfoGrafik.Location = new Point(89, 333);
            pictureEditInfoGrafik.Name = "pictureEditInfoGrafik";
            pictureEditInfoGrafik.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoGrafik.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoGrafik.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoGrafik.Size = new Size(20, 20);
            pictureEditInfoGrafik.StyleController = layoutControl1;
            pictureEditInfoGrafik.TabIndex = 53;
            // 
            // pictureEditInfoAktenwanderung
            // 
            pictureEditInfoAktenwanderung.Location = new Point(143, 357);
            pictureEditInfoAktenwanderung.Name = "pictureEditInfoAktenwanderung";
            pictureEditInfoAktenwanderung.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoAktenwanderung.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoAktenwanderung.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoAktenwanderung.Size = new Size(20, 20);
            pictureEditInfoAktenwanderung.StyleController = layoutControl1;
            pictureEditInfoAktenwanderung.TabIndex = 53;
            // 
            // pictureEditInfoTermine
            // 
            pictureEditInfoTermine.Location = new Point(99, 381);
            pictureEditInfoTermine.Name = "pictureEditInfoTermine";
            pictureEditInfoTermine.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoTermine.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoTermine.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoTermine.Size = new Size(20, 20);
            pictureEditInfoTermine.StyleController = layoutControl1;
            pictureEditInfoTermine.TabIndex = 53;
            // 
            // pictureEditInfoDokumente
            // 
            pictureEditInfoDokumente.Location = new Point(281, 141);
            pictureEditInfoDokumente.Name = "pictureEditInfoDokumente";
            pictureEditInfoDokumente.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoDokumente.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoDokumente.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoDokumente.Size = new Size(20, 20);
            pictureEditInfoDokumente.StyleController = layoutControl1;
            pictureEditInfoDokumente.TabIndex = 53;
            // 
            // pictureEditInfoRechnungsansätze
            // 
            pictureEditInfoRechnungsansätze.Location = new Point(152, 405);
            pictureEditInfoRechnungsansätze.Name = "pictureEditInfoRechnungsansätze";
            pictureEditInfoRechnungsansätze.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoRechnungsansätze.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoRechnungsansätze.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoRechnungsansätze.Size = new Size(20, 20);
            pictureEditInfoRechnungsansätze.StyleController = layoutControl1;
            pictureEditInfoRechnungsansätze.TabIndex = 53;
            // 
            // pictureEditInfoKomplettLöschen
            // 
            pictureEditInfoKomplettLöschen.Location = new Point(261, 45);
            pictureEditInfoKomplettLöschen.Name = "pictureEditInfoKomplettLöschen";
            pictureEditInfoKomplettLöschen.Properties.Appearance.BackColor = Color.White;
            pictureEditInfoKomplettLöschen.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInfoKomplettLöschen.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pictureEditInfoKomplettLöschen.Size = new Size(20, 20);
            pictureEditInfoKomplettLöschen.StyleController = layoutControl1;
            pictureEditInfoKomplettLöschen.TabIndex = 53;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            layoutControlItem9,
            layoutControlItem10,
            layoutControlGroup2,
            emptySpaceItem2});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new Size(510, 485);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = simpleButtonExecute;
            layoutControlItem9.Location = new Point(318, 439);
            layoutControlItem9.MaxSize = new Size(86, 26);
            layoutControlItem9.MinSize = new Size(86, 26);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new Size(86, 26);
            layoutControlItem9.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem9.TextSize = new Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = simpleButtonCancel;
            layoutControlItem10.Location = new Point(404, 439);
            layoutControlItem10.MaxSize = new Size(86, 26);
            layoutControlItem10.MinSize = new Size(86, 26);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new Size(86, 26);
            layoutControlItem10.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem10.TextSize = new Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] {
            emptySpaceItem3,
            layoutControlItem8,
            layoutControlItem24,
            layoutControlItem11,
            layoutControlItem25,
            layoutControlItem26,
            layoutControlItem27,
            layoutControlItem28,
            layoutControlItem29,
            layoutControlItem30,
            layoutControlItem31,
            layoutControlItem32,
            layoutControlItem33,
            layoutControlItem34,
            layoutControlItem35,
            layoutControlItem36,
            layoutControlItemVorgangsart,
            layoutControlItem1,
            layoutControlItem2,
            emptySpaceItem1,
            layoutControlItem3,
            layoutControlItem4,
            emptySpaceItem4,
            layoutControlItem7,
            layoutControlItem12,
            emptySpaceItem6,
            layoutControlItem13,
            emptySpaceItem7,
            layoutControlItem14,
            emptySpaceItem9,
            layoutControlItem15,
            layoutControlItem16,
            emptySpaceItem8,
            layoutControlItem17,
            emptySpaceItem10,
            layoutControlItem18,
            emptySpaceItem11,
            layoutControlItem21,
            emptySpaceItem14,
            layoutControlItem38,
            emptySpaceItem16,
            layoutControlItem37,
            layoutControlItem19,
            emptySpaceItem12,
            emptySpaceItem17,
            layoutControlItem6,
            emptySpaceItem18,
            emptySpaceItem19,
            layoutControlItem5,
            emptySpaceItem5});
            layoutControlGroup2.Location = new Point(0, 0);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new Size(490, 439);
            layoutControlGroup2.Text = "Löschkonfiguration";
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new Point(0, 384);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new Size(466, 10);
            emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = checkEditAufträgeLöschen;
            layoutControlItem8.Location = new Point(0, 0);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new Size(237, 24);
            layoutControlItem8.TextSize = new Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem24
            // 
            layoutControlItem24.Control = checkEditAuftragsdatenLöschen;
            layoutControlItem24.Location = new Point(0, 24);
            layoutControlItem24.Name = "layoutControlItem24";
            layoutControlItem24.Size = new Size(466, 24);
            layoutControlItem24.TextSize = new Size(0, 0);
            layoutControlItem24.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = checkEditClearStammdaten;
            layoutControlItem11.Location = new Point(0, 48);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new Size(97, 24);
            layoutControlItem11.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem11.TextSize = new Size(0, 0);
            layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            layoutControlItem25.ContentVertAlignment = VertAlignment.Center;
            layoutControlItem25.Control = checkEditDeleteVorgänge;
            layoutControlItem25.Location = new Point(0, 72);
            layoutControlItem25.Name = "layoutControlItem25";
            layoutControlItem25.Size = new Size(83, 24);
            layoutControlItem25.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem25.TextSize = new Size(0, 0);
            layoutControlItem25.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            layoutControlItem26.Control = checkEditClearFlurstücke;
            layoutControlItem26.Location = new Point(0, 120);
            layoutControlItem26.Name = "layoutControlItem26";
            layoutControlItem26.Size = new Size(86, 24);
            layoutControlItem26.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem26.TextSize = new Size(0, 0);
            layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            layoutControlItem27.ContentVertAlignment = VertAlignment.Center;
            layoutControlItem27.Control = checkEditClearAdressen;
            layoutControlItem27.Location = new Point(0, 144);
            layoutControlItem27.Name = "layoutControlItem27";
            layoutControlItem27.Size = new Size(121, 24);
            layoutControlItem27.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem27.TextSize = new Size(0, 0);
            layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            layoutControlItem28.Control = checkEditClearAuftragslisten;
            layoutControlItem28.Location = new Point(0, 168);
            layoutControlItem28.Name = "layoutControlItem28";
            layoutControlItem28.Size = new Size(104, 24);
            layoutControlItem28.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem28.TextSize = new Size(0, 0);
            layoutControlItem28.TextVisible = false;
            // 
            // layoutControlItem29
            // 
            layoutControlItem29.Control = checkEditClearStunden;
            layoutControlItem29.Location = new Point(0, 192);
            layoutControlItem29.Name = "layoutControlItem29";
            layoutControlItem29.Size = new Size(77, 24);
            layoutControlItem29.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem29.TextSize = new Size(0, 0);
            layoutControlItem29.TextVisible = false;
            // 
            // layoutControlItem30
            // 
            layoutControlItem30.Control = checkEditClearNebenkosten;
            layoutControlItem30.Location = new Point(0, 216);
            layoutControlItem30.Name = "layoutControlItem30";
            layoutControlItem30.Size = new Size(100, 24);
            layoutControlItem30.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem30.TextSize = new Size(0, 0);
            layoutControlItem30.TextVisible = false;
            // 
            // layoutControlItem31
            // 
            layoutControlItem31.ContentVertAlignment = VertAlignment.Center;
            layoutControlItem31.Control = checkEditClearBemerkungen;
            layoutControlItem31.Location = new Point(0, 240);
            layoutControlItem31.Name = "layoutControlItem31";
            layoutControlItem31.Size = new Size(102, 24);
            layoutControlItem31.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem31.TextSize = new Size(0, 0);
            layoutControlItem31.TextVisible = false;
            // 
            // layoutControlItem32
            // 
            layoutControlItem32.Control = checkEditClearSchätzung;
            layoutControlItem32.Location = new Point(0, 264);
            layoutControlItem32.Name = "layoutControlItem32";
            layoutControlItem32.Size = new Size(87, 24);
            layoutControlItem32.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem32.TextSize = new Size(0, 0);
            layoutControlItem32.TextVisible = false;
            // 
            // layoutControlItem33
            // 
            layoutControlItem33.Control = checkEditClearGrafik;
            layoutControlItem33.Location = new Point(0, 288);
            layoutControlItem33.Name = "layoutControlItem33";
            layoutControlItem33.Size = new Size(65, 24);
            layoutControlItem33.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem33.TextSize = new Size(0, 0);
            layoutControlItem33.TextVisible = false;
            // 
            // layoutControlItem34
            // 
            layoutControlItem34.Control = checkEditClearAktenwanderung;
            layoutControlItem34.Location = new Point(0, 312);
            layoutControlItem34.Name = "layoutControlItem34";
            layoutControlItem34.Size = new Size(119, 24);
            layoutControlItem34.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem34.TextSize = new Size(0, 0);
            layoutControlItem34.TextVisible = false;
            // 
            // layoutControlItem35
            // 
            layoutControlItem35.Control = checkEditClearTermine;
            layoutControlItem35.Location = new Point(0, 336);
            layoutControlItem35.Name = "layoutControlItem35";
            layoutControlItem35.Size = new Size(75, 24);
            layoutControlItem35.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem35.TextSize = new Size(0, 0);
            layoutControlItem35.TextVisible = false;
            // 
            // layoutControlItem36
            // 
            layoutControlItem36.Control = checkEditDeleteRechnungsansätze;
            layoutControlItem36.Location = new Point(0, 360);
            layoutControlItem36.Name = "layoutControlItem36";
            layoutControlItem36.Size = new Size(128, 24);
            layoutControlItem36.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            layoutControlItem36.TextSize = new Size(0, 0);
            layoutControlItem36.TextVisible = false;
            // 
            // layoutControlItemVorgangsart
            // 
            layoutControlItemVorgangsart.Control = editorWrapperControlVorgangsart;
            layoutControlItemVorgangsart.Location = new Point(113, 72);
            layoutControlItemVorgangsart.Name = "layoutControlItemVorgangsart";
            layoutControlItemVorgangsart.Size = new Size(329, 24);
            layoutControlItemVorgangsart.Text = "Vorgangsart:";
            layoutControlItemVorgangsart.TextLocation = Locations.Top;
            layoutControlItemVorgangsart.TextSize = new Size(63, 13);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.ContentHorzAlignment = HorzAlignment.Far;
            layoutControlItem1.Control = imageComboBoxEditBemerkungenTyp;
            layoutControlItem1.Location = new Point(188, 240);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(254, 24);
            layoutControlItem1.Text = " ";
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = pictureEditInfoStammdaten;
            layoutControlItem2.Location = new Point(97, 48);
            layoutControlItem2.MaxSize = new Size(26, 0);
            layoutControlItem2.MinSize = new Size(26, 24);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(26, 24);
            layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(123, 48);
            emptySpaceItem1.MinSize = new Size(104, 24);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(343, 24);
            emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = pictureEditInfoVorgänge;
            layoutControlItem3.Location = new Point(442, 72);
            layoutControlItem3.MaxSize = new Size(24, 0);
            layoutControlItem3.MinSize = new Size(24, 24);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(24, 24);
            layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = pictureEditInfoFlurstücke;
            layoutControlItem4.CustomizationFormText = "layoutControlItem3";
            layoutControlItem4.Location = new Point(86, 120);
            layoutControlItem4.MaxSize = new Size(24, 0);
            layoutControlItem4.MinSize = new Size(24, 24);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size(24, 24);
            layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem4.Text = "layoutControlItem3";
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new Point(110, 120);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new Size(356, 24);
            emptySpaceItem4.TextSize = new Size(0, 0);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = pictureEditInfoAuftragslisten;
            layoutControlItem7.CustomizationFormText = "layoutControlItem3";
            layoutControlItem7.Location = new Point(104, 168);
            layoutControlItem7.MaxSize = new Size(24, 0);
            layoutControlItem7.MinSize = new Size(24, 24);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new Size(362, 24);
            layoutControlItem7.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem7.Text = "layoutControlItem3";
            layoutControlItem7.TextSize = new Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            layoutControlItem12.Control = pictureEditInfoStunden;
            layoutControlItem12.CustomizationFormText = "layoutControlItem3";
            layoutControlItem12.Location = new Point(77, 192);
            layoutControlItem12.MaxSize = new Size(24, 0);
            layoutControlItem12.MinSize = new Size(24, 24);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Size = new Size(24, 24);
            layoutControlItem12.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem12.Text = "layoutControlItem3";
            layoutControlItem12.TextSize = new Size(0, 0);
            layoutControlItem12.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new Point(101, 192);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new Size(365, 24);
            emptySpaceItem6.TextSize = new Size(0, 0);
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = pictureEditInfoNebenkosten;
            layoutControlItem13.CustomizationFormText = "layoutControlItem3";
            layoutControlItem13.Location = new Point(100, 216);
            layoutControlItem13.MaxSize = new Size(24, 0);
            layoutControlItem13.MinSize = new Size(24, 24);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Size = new Size(24, 24);
            layoutControlItem13.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem13.Text = "layoutControlItem3";
            layoutControlItem13.TextSize = new Size(0, 0);
            layoutControlItem13.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            emptySpaceItem7.AllowHotTrack = false;
            emptySpaceItem7.Location = new Point(124, 216);
            emptySpaceItem7.Name = "emptySpaceItem7";
            emptySpaceItem7.Size = new Size(342, 24);
            emptySpaceItem7.TextSize = new Size(0, 0);
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = pictureEditInfoBemerkungen;
            layoutControlItem14.CustomizationFormText = "layoutControlItem3";
            layoutControlItem14.Location = new Point(442, 240);
            layoutControlItem14.Name = "layoutControlItem14";
            layoutControlItem14.Size = new Size(24, 24);
            layoutControlItem14.Text = "layoutControlItem3";
            layoutControlItem14.TextSize = new Size(0, 0);
            layoutControlItem14.TextVisible = false;
            // 
            // emptySpaceItem9
            // 
            emptySpaceItem9.AllowHotTrack = false;
            emptySpaceItem9.Location = new Point(111, 264);
            emptySpaceItem9.Name = "emptySpaceItem9";
            emptySpaceItem9.Size = new Size(355, 24);
            emptySpaceItem9.TextSize = new Size(0, 0);
            // 
            // layoutControlItem15
            // 
            layoutControlItem15.Control = pictureEditInfoSchätzung;
            layoutControlItem15.CustomizationFormText = "layoutControlItem3";
            layoutControlItem15.Location = new Point(87, 264);
            layoutControlItem15.MaxSize = new Size(24, 0);
            layoutControlItem15.MinSize = new Size(24, 24);
            layoutControlItem15.Name = "layoutControlItem15";
            layoutControlItem15.Size = new Size(24, 24);
            layoutControlItem15.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem15.Text = "layoutControlItem3";
            layoutControlItem15.TextSize = new Size(0, 0);
            layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = pictureEditInfoGrafik;
            layoutControlItem16.CustomizationFormText = "layoutControlItem3";
            layoutControlItem16.Location = new Point(65, 288);
            layoutControlItem16.MaxSize = new Size(24, 0);
            layoutControlItem16.MinSize = new Size(24, 24);
            layoutControlItem16.Name = "layoutControlItem16";
            layoutControlItem16.Size = new Size(24, 24);
            layoutControlItem16.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem16.Text = "layoutControlItem3";
            layoutControlItem16.TextSize = new Size(0, 0);
            layoutControlItem16.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            emptySpaceItem8.AllowHotTrack = false;
            emptySpaceItem8.Location = new Point(89, 288);
            emptySpaceItem8.Name = "emptySpaceItem8";
            emptySpaceItem8.Size = new Size(377, 24);
            emptySpaceItem8.TextSize = new Size(0, 0);
            // 
            // layoutControlItem17
            // 
            layoutControlItem17.Control = pictureEditInfoAktenwanderung;
            layoutControlItem17.CustomizationFormText = "layoutControlItem3";
            layoutControlItem17.Location = new Point(119, 312);
            layoutControlItem17.MaxSize = new Size(24, 0);
            layoutControlItem17.MinSize = new Size(24, 24);
            layoutControlItem17.Name = "layoutControlItem17";
            layoutControlItem17.Size = new Size(24, 24);
            layoutControlItem17.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem17.Text = "layoutControlItem3";
            layoutControlItem17.TextSize = new Size(0, 0);
            layoutControlItem17.TextVisible = false;
            // 
            // emptySpaceItem10
            // 
            emptySpaceItem10.AllowHotTrack = false;
            emptySpaceItem10.Location = new Point(143, 312);
            emptySpaceItem10.Name = "emptySpaceItem10";
            emptySpaceItem10.Size = new Size(323, 24);
            emptySpaceItem10.TextSize = new Size(0, 0);
            // 
            // layoutControlItem18
            // 
            layoutControlItem18.Control = pictureEditInfoTermine;
            layoutControlItem18.CustomizationFormText = "layoutControlItem3";
            layoutControlItem18.Location = new Point(75, 336);
            layoutControlItem18.MaxSize = new Size(24, 0);
            layoutControlItem18.MinSize = new Size(24, 24);
            layoutControlItem18.Name = "layoutControlItem18";
            layoutControlItem18.Size = new Size(24, 24);
            layoutControlItem18.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem18.Text = "layoutControlItem3";
            layoutControlItem18.TextSize = new Size(0, 0);
            layoutControlItem18.TextVisible = false;
            // 
            // emptySpaceItem11
            // 
            emptySpaceItem11.AllowHotTrack = false;
            emptySpaceItem11.Location = new Point(99, 336);
            emptySpaceItem11.Name = "emptySpaceItem11";
            emptySpaceItem11.Size = new Size(367, 24);
            emptySpaceItem11.TextSize = new Size(0, 0);
            // 
            // layoutControlItem21
            // 
            layoutControlItem21.Control = pictureEditInfoRechnungsansätze;
            layoutControlItem21.CustomizationFormText = "layoutControlItem3";
            layoutControlItem21.Location = new Point(128, 360);
            layoutControlItem21.MaxSize = new Size(24, 0);
            layoutControlItem21.MinSize = new Size(24, 24);
            layoutControlItem21.Name = "layoutControlItem21";
            layoutControlItem21.Size = new Size(24, 24);
            layoutControlItem21.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem21.Text = "layoutControlItem3";
            layoutControlItem21.TextSize = new Size(0, 0);
            layoutControlItem21.TextVisible = false;
            // 
            // emptySpaceItem14
            // 
            emptySpaceItem14.AllowHotTrack = false;
            emptySpaceItem14.Location = new Point(152, 360);
            emptySpaceItem14.Name = "emptySpaceItem14";
            emptySpaceItem14.Size = new Size(314, 24);
            emptySpaceItem14.TextSize = new Size(0, 0);
            // 
            // layoutControlItem38
            // 
            layoutControlItem38.Control = pictureEditInfoKomplettLöschen;
            layoutControlItem38.CustomizationFormText = "layoutControlItem3";
            layoutControlItem38.Location = new Point(237, 0);
            layoutControlItem38.MaxSize = new Size(24, 0);
            layoutControlItem38.MinSize = new Size(24, 24);
            layoutControlItem38.Name = "layoutControlItem38";
            layoutControlItem38.Size = new Size(24, 24);
            layoutControlItem38.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem38.Text = "layoutControlItem3";
            layoutControlItem38.TextSize = new Size(0, 0);
            layoutControlItem38.TextVisible = false;
            // 
            // emptySpaceItem16
            // 
            emptySpaceItem16.AllowHotTrack = false;
            emptySpaceItem16.Location = new Point(272, 0);
            emptySpaceItem16.Name = "emptySpaceItem16";
            emptySpaceItem16.Size = new Size(194, 24);
            emptySpaceItem16.TextSize = new Size(0, 0);
            // 
            // layoutControlItem37
            // 
            layoutControlItem37.Control = checkEditDeleteDocuments;
            layoutControlItem37.Location = new Point(0, 96);
            layoutControlItem37.Name = "layoutControlItem37";
            layoutControlItem37.Size = new Size(257, 24);
            layoutControlItem37.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            layoutControlItem37.TextSize = new Size(0, 0);
            layoutControlItem37.TextVisible = false;
            // 
            // layoutControlItem19
            // 
            layoutControlItem19.Control = pictureEditInfoDokumente;
            layoutControlItem19.CustomizationFormText = "layoutControlItem3";
            layoutControlItem19.Location = new Point(257, 96);
            layoutControlItem19.MaxSize = new Size(24, 0);
            layoutControlItem19.MinSize = new Size(24, 24);
            layoutControlItem19.Name = "layoutControlItem19";
            layoutControlItem19.Size = new Size(24, 24);
            layoutControlItem19.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem19.Text = "layoutControlItem3";
            layoutControlItem19.TextSize = new Size(0, 0);
            layoutControlItem19.TextVisible = false;
            // 
            // emptySpaceItem12
            // 
            emptySpaceItem12.AllowHotTrack = false;
            emptySpaceItem12.Location = new Point(281, 96);
            emptySpaceItem12.Name = "emptySpaceItem12";
            emptySpaceItem12.Size = new Size(185, 24);
            emptySpaceItem12.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem17
            // 
            emptySpaceItem17.AllowHotTrack = false;
            emptySpaceItem17.Location = new Point(83, 72);
            emptySpaceItem17.MinSize = new Size(30, 24);
            emptySpaceItem17.Name = "emptySpaceItem17";
            emptySpaceItem17.Size = new Size(30, 24);
            emptySpaceItem17.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem17.TextSize = new Size(0, 0);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.ContentHorzAlignment = HorzAlignment.Far;
            layoutControlItem6.Control = imageComboBoxEditAdressenTyp;
            layoutControlItem6.Location = new Point(188, 144);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new Size(254, 24);
            layoutControlItem6.Text = " ";
            layoutControlItem6.TextSize = new Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem18
            // 
            emptySpaceItem18.AllowHotTrack = false;
            emptySpaceItem18.Location = new Point(121, 144);
            emptySpaceItem18.Name = "emptySpaceItem18";
            emptySpaceItem18.Size = new Size(67, 24);
            emptySpaceItem18.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem19
            // 
            emptySpaceItem19.AllowHotTrack = false;
            emptySpaceItem19.Location = new Point(102, 240);
            emptySpaceItem19.Name = "emptySpaceItem19";
            emptySpaceItem19.Size = new Size(86, 24);
            emptySpaceItem19.TextSize = new Size(0, 0);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = pictureEditInfoAdresszuordnung;
            layoutControlItem5.CustomizationFormText = "layoutControlItem3";
            layoutControlItem5.Location = new Point(442, 144);
            layoutControlItem5.MaxSize = new Size(24, 0);
            layoutControlItem5.MinSize = new Size(24, 24);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new Size(24, 24);
            layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem5.Text = "layoutControlItem3";
            layoutControlItem5.TextSize = new Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new Point(261, 0);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new Size(11, 24);
            emptySpaceItem5.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(0, 439);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(318, 26);
            emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // AuftragLöschenForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(510, 535);
            Controls.Add(layoutControl1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AuftragLöschenForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Aufträge löschen";
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)pictureEditInfoVorgänge.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoStammdaten.Properties).EndInit();
            ((ISupportInitialize)imageComboBoxEditBemerkungenTyp.Properties).EndInit();
            ((ISupportInitialize)checkEditDeleteDocuments.Properties).EndInit();
            ((ISupportInitialize)checkEditDeleteRechnungsansätze.Properties).EndInit();
            ((ISupportInitialize)checkEditClearTermine.Properties).EndInit();
            ((ISupportInitialize)checkEditClearAktenwanderung.Properties).EndInit();
            ((ISupportInitialize)checkEditClearGrafik.Properties).EndInit();
            ((ISupportInitialize)checkEditClearSchätzung.Properties).EndInit();
            ((ISupportInitialize)checkEditClearBemerkungen.Properties).EndInit();
            ((ISupportInitialize)checkEditClearNebenkosten.Properties).EndInit();
            ((ISupportInitialize)checkEditClearStunden.Properties).EndInit();
            ((ISupportInitialize)checkEditClearAuftragslisten.Properties).EndInit();
            ((ISupportInitialize)checkEditClearAdressen.Properties).EndInit();
            ((ISupportInitialize)checkEditClearFlurstücke.Properties).EndInit();
            ((ISupportInitialize)checkEditDeleteVorgänge.Properties).EndInit();
            ((ISupportInitialize)checkEditClearStammdaten.Properties).EndInit();
            ((ISupportInitialize)checkEditAuftragsdatenLöschen.Properties).EndInit();
            ((ISupportInitialize)checkEditAufträgeLöschen.Properties).EndInit();
            ((ISupportInitialize)imageComboBoxEditAdressenTyp.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoFlurstücke.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoAdresszuordnung.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoAuftragslisten.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoStunden.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoNebenkosten.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoBemerkungen.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoSchätzung.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoGrafik.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoAktenwanderung.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoTermine.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoDokumente.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoRechnungsansätze.Properties).EndInit();
            ((ISupportInitialize)pictureEditInfoKomplettLöschen.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem9).EndInit();
            ((ISupportInitialize)layoutControlItem10).EndInit();
            ((ISupportInitialize)layoutControlGroup2).EndInit();
            ((ISupportInitialize)emptySpaceItem3).EndInit();
            ((ISupportInitialize)layoutControlItem8).EndInit();
            ((ISupportInitialize)layoutControlItem24).EndInit();
            ((ISupportInitialize)layoutControlItem11).EndInit();
            ((ISupportInitialize)layoutControlItem25).EndInit();
            ((ISupportInitialize)layoutControlItem26).EndInit();
            ((ISupportInitialize)layoutControlItem27).EndInit();
            ((ISupportInitialize)layoutControlItem28).EndInit();
            ((ISupportInitialize)layoutControlItem29).EndInit();
            ((ISupportInitialize)layoutControlItem30).EndInit();
            ((ISupportInitialize)layoutControlItem31).EndInit();
            ((ISupportInitialize)layoutControlItem32).EndInit();
            ((ISupportInitialize)layoutControlItem33).EndInit();
            ((ISupportInitialize)layoutControlItem34).EndInit();
            ((ISupportInitialize)layoutControlItem35).EndInit();
            ((ISupportInitialize)layoutControlItem36).EndInit();
            ((ISupportInitialize)layoutControlItemVorgangsart).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)emptySpaceItem4).EndInit();
            ((ISupportInitialize)layoutControlItem7).EndInit();
            ((ISupportInitialize)layoutControlItem12).EndInit();
            ((ISupportInitialize)emptySpaceItem6).EndInit();
            ((ISupportInitialize)layoutControlItem13).EndInit();
            ((ISupportInitialize)emptySpaceItem7).EndInit();
            ((ISupportInitialize)layoutControlItem14).EndInit();
            ((ISupportInitialize)emptySpaceItem9).EndInit();
            ((ISupportInitialize)layoutControlItem15).EndInit();
            ((ISupportInitialize)layoutControlItem16).EndInit();
            ((ISupportInitialize)emptySpaceItem8).EndInit();
            ((ISupportInitialize)layoutControlItem17).EndInit();
            ((ISupportInitialize)emptySpaceItem10).EndInit();
            ((ISupportInitialize)layoutControlItem18).EndInit();
            ((ISupportInitialize)emptySpaceItem11).EndInit();
            ((ISupportInitialize)layoutControlItem21).EndInit();
            ((ISupportInitialize)emptySpaceItem14).EndInit();
            ((ISupportInitialize)layoutControlItem38).EndInit();
            ((ISupportInitialize)emptySpaceItem16).EndInit();
            ((ISupportInitialize)layoutControlItem37).EndInit();
            ((ISupportInitialize)layoutControlItem19).EndInit();
            ((ISupportInitialize)emptySpaceItem12).EndInit();
            ((ISupportInitialize)emptySpaceItem17).EndInit();
            ((ISupportInitialize)layoutControlItem6).EndInit();
            ((ISupportInitialize)emptySpaceItem18).EndInit();
            ((ISupportInitialize)emptySpaceItem19).EndInit();
            ((ISupportInitialize)layoutControlItem5).EndInit();
            ((ISupportInitialize)emptySpaceItem5).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlGroup layoutControlGroup2;
        private SimpleButton simpleButtonCancel;
        private SimpleButton simpleButtonExecute;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem layoutControlItem10;
        private EmptySpaceItem emptySpaceItem2;
        private EditorWrapperControl editorWrapperControlVorgangsart;
        private EmptySpaceItem emptySpaceItem3;
        private LayoutControlItem layoutControlItemVorgangsart;
        private ImageComboBoxEdit imageComboBoxEditAdressenTyp;
        private LayoutControlItem layoutControlItem6;
        private GBCheckBox checkEditDeleteDocuments;
        private GBCheckBox checkEditDeleteRechnungsansätze;
        private GBCheckBox checkEditClearTermine;
        private GBCheckBox checkEditClearAktenwanderung;
        private GBCheckBox checkEditClearGrafik;
        private GBCheckBox checkEditClearSchätzung;
        private GBCheckBox checkEditClearBemerkungen;
        private GBCheckBox checkEditClearNebenkosten;
        private GBCheckBox checkEditClearStunden;
        private GBCheckBox checkEditClearAuftragslisten;
        private GBCheckBox checkEditClearAdressen;
        private GBCheckBox checkEditClearFlurstücke;
        private GBCheckBox checkEditDeleteVorgänge;
        private GBCheckBox checkEditClearStammdaten;
        private GBRadioButton checkEditAuftragsdatenLöschen;
        private GBRadioButton checkEditAufträgeLöschen;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlItem layoutControlItem24;
        private LayoutControlItem layoutControlItem11;
        private LayoutControlItem layoutControlItem25;
        private LayoutControlItem layoutControlItem26;
        private LayoutControlItem layoutControlItem27;
        private LayoutControlItem layoutControlItem28;
        private LayoutControlItem layoutControlItem29;
        private LayoutControlItem layoutControlItem30;
        private LayoutControlItem layoutControlItem31;
        private LayoutControlItem layoutControlItem32;
        private LayoutControlItem layoutControlItem33;
        private LayoutControlItem layoutControlItem34;
        private LayoutControlItem layoutControlItem35;
        private LayoutControlItem layoutControlItem36;
        private LayoutControlItem layoutControlItem37;
        private ImageComboBoxEdit imageComboBoxEditBemerkungenTyp;
        private LayoutControlItem layoutControlItem1;
        private PictureEdit pictureEditInfoStammdaten;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem1;
        private PictureEdit pictureEditInfoVorgänge;
        private LayoutControlItem layoutControlItem3;
        private PictureEdit pictureEditInfoFlurstücke;
        private LayoutControlItem layoutControlItem4;
        private EmptySpaceItem emptySpaceItem4;
        private PictureEdit pictureEditInfoAdresszuordnung;
        private PictureEdit pictureEditInfoAuftragslisten;
        private PictureEdit pictureEditInfoStunden;
        private PictureEdit pictureEditInfoNebenkosten;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem7;
        private EmptySpaceItem emptySpaceItem5;
        private LayoutControlItem layoutControlItem12;
        private EmptySpaceItem emptySpaceItem6;
        private LayoutControlItem layoutControlItem13;
        private EmptySpaceItem emptySpaceItem7;
        private PictureEdit pictureEditInfoBemerkungen;
        private PictureEdit pictureEditInfoSchätzung;
        private PictureEdit pictureEditInfoGrafik;
        private PictureEdit pictureEditInfoAktenwanderung;
        private PictureEdit pictureEditInfoTermine;
        private PictureEdit pictureEditInfoDokumente;
        private PictureEdit pictureEditInfoRechnungsansätze;
        private PictureEdit pictureEditInfoKomplettLöschen;
        private LayoutControlItem layoutControlItem14;
        private EmptySpaceItem emptySpaceItem9;
        private LayoutControlItem layoutControlItem15;
        private LayoutControlItem layoutControlItem16;
        private EmptySpaceItem emptySpaceItem8;
        private LayoutControlItem layoutControlItem17;
        private EmptySpaceItem emptySpaceItem10;
        private LayoutControlItem layoutControlItem18;
        private LayoutControlItem layoutControlItem19;
        private EmptySpaceItem emptySpaceItem11;
        private EmptySpaceItem emptySpaceItem12;
        private LayoutControlItem layoutControlItem21;
        private EmptySpaceItem emptySpaceItem14;
        private LayoutControlItem layoutControlItem38;
        private EmptySpaceItem emptySpaceItem16;
        private EmptySpaceItem emptySpaceItem17;
        private EmptySpaceItem emptySpaceItem18;
        private EmptySpaceItem emptySpaceItem19;
    }
}
