namespace VELVORA.GEObüro.Auftrag.Forms
{
    using VELVORA.Core.Forms;
    using VELVORA.Core.Forms.Configure;
    using VELVORA.Core.Forms.Controls;
    using VELVORA.Core.Forms.Editors;
    using VELVORA.Core.Forms.Initializer;
    using DevExpress.Utils;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraEditors.Repository;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    public class AuftragsStammdatenControl : DevExpress.XtraEditors.XtraUserControl
    {
        public AuftragsStammdatenControl()
        {
            this.InitializeComponent();

            //Designer stürzte bei jedem Öffnen ab, wenn der DockManager nicht Auskommentiert ist.
            if (DesignMode == true) return;

            ConfigureDockManager.Configure(this.dockManager);

            this.simpleButtonVisualisierenMitGoogle.ToolTip = "Lage in Google Maps";
            this.gbButtonVisualisieren.ToolTip = "Visualisieren der Koordinate oder der Lage\r\n\r\nSie können die Genauigkeit der Lagebestimmung mit einem Google API-Schlüssel erhöhen, den Sie in den GEObüro-Einstellungen hinterlegen.";

#if true
            this.layoutControlGrunddaten.LayoutVersion = "2"; //Version ändern um alte Layouts zu löschen.
            new LayoutAutoResetInitializer(this.layoutControlGrunddaten);
#endif



        }


#region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AuftragsStammdatenControl));
            var editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            var serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            var serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            layoutControlGrunddaten = new DevExpress.XtraLayout.LayoutControl();
            simpleButtonVisualisierenMitGoogle = new DevExpress.XtraEditors.SimpleButton();
            gbButtonCalcRouteKoordinaten = new Core.Forms.Controls.GBButton();
            gbButtonCalcRoute = new Core.Forms.Controls.GBButton();
            gbButtonVisualisieren = new Core.Forms.Controls.GBButton();
            textEditNormalherstellungskosten = new DevExpress.XtraEditors.TextEdit();
            buttonEditDatenVerzeichnis = new DevExpress.XtraEditors.ButtonEdit();
            textEditHochwert = new Windows.Forms.Controls.CustomTextEditControl();
            editorWrapperControlLagerort = new Core.Forms.Editors.EditorWrapperControl();
            editorWrapperControlVerantwortlich = new Core.Forms.Editors.EditorWrapperControl();
            textEditRechtswert = new Windows.Forms.Controls.CustomTextEditControl();
            editorWrapperControlProjekt = new Core.Forms.Editors.EditorWrapperControl();
            textEditGebäudewert = new DevExpress.XtraEditors.TextEdit();
            editorWrapperControlAuftragsart = new Core.Forms.Editors.EditorWrapperControl();
            textEditBodenwert = new DevExpress.XtraEditors.TextEdit();
            textEditObjekt = new DevExpress.XtraEditors.TextEdit();
            textEditLagebezeichnung = new DevExpress.XtraEditors.TextEdit();
            memoEditBetreff = new DevExpress.XtraEditors.MemoEdit();
            gesperrt_seit = new Core.Forms.GBDateTimePicker();
            Archiviert = new Core.Forms.Controls.GBCheckBox();
            gbButtonUmkreissuche = new Core.Forms.Controls.GBButton();
            buttonTransformieren = new Core.Forms.Controls.GBButton();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem33 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem34 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem35 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItemBodenwert = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemGebäudewert = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup8 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemLagerort = new DevExpress.XtraLayout.LayoutControlItem();
            dockManager = new DockManager(components);
            hideContainerRight = new AutoHideContainer();
            dockPanelXRechnung = new DockPanel();
            dockPanel2_Container = new ControlContainer();
            propertyGridControlXRechnung = new Windows.Forms.Controls.CustomPropertyGridControl();
            panelContainer1 = new DockPanel();
            dockPanelNotizen = new DockPanel();
            dockPanel1_Container = new ControlContainer();
            rtfTextBoxNotizen = new Core.Forms.GBRtfTextBox();
            dockPanelZusAuftragsdaten = new DockPanel();
            controlContainer1 = new ControlContainer();
            ((System.ComponentModel.ISupportInitialize)layoutControlGrunddaten).BeginInit();
            layoutControlGrunddaten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)textEditNormalherstellungskosten.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonEditDatenVerzeichnis.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditHochwert.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditRechtswert.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditGebäudewert.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditBodenwert.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditObjekt.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEditLagebezeichnung.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)memoEditBetreff.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Archiviert.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem20).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem16).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem17).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem33).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem34).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem35).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemBodenwert).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemGebäudewert).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem22).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem18).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemLagerort).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dockManager).BeginInit();
            hideContainerRight.SuspendLayout();
            dockPanelXRechnung.SuspendLayout();
            dockPanel2_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)propertyGridControlXRechnung).BeginInit();
            panelContainer1.SuspendLayout();
            dockPanelNotizen.SuspendLayout();
            dockPanel1_Container.SuspendLayout();
            dockPanelZusAuftragsdaten.SuspendLayout();
            SuspendLayout();
            // 
            // layoutControlGrunddaten
            // 
            layoutControlGrunddaten.AllowCustomization = false;
            layoutControlGrunddaten.Controls.Add(simpleButtonVisualisierenMitGoogle);
            layoutControlGrunddaten.Controls.Add(gbButtonCalcRouteKoordinaten);
            layoutControlGrunddaten.Controls.Add(gbButtonCalcRoute);
            layoutControlGrunddaten.Controls.Add(gbButtonVisualisieren);
            layoutControlGrunddaten.Controls.Add(textEditNormalherstellungskosten);
            layoutControlGrunddaten.Controls.Add(buttonEditDatenVerzeichnis);
            layoutControlGrunddaten.Controls.Add(textEditHochwert);
            layoutControlGrunddaten.Controls.Add(editorWrapperControlLagerort);
            layoutControlGrunddaten.Controls.Add(editorWrapperControlVerantwortlich);
            layoutControlGrunddaten.Controls.Add(textEditRechtswert);
            layoutControlGrunddaten.Controls.Add(editorWrapperControlProjekt);
            layoutControlGrunddaten.Controls.Add(textEditGebäudewert);
            layoutControlGrunddaten.Controls.Add(editorWrapperControlAuftragsart);
            layoutControlGrunddaten.Controls.Add(textEditBodenwert);
            layoutControlGrunddaten.Controls.Add(textEditObjekt);
            layoutControlGrunddaten.Controls.Add(textEditLagebezeichnung);
            layoutControlGrunddaten.Controls.Add(memoEditBetreff);
            layoutControlGrunddaten.Controls.Add(gesperrt_seit);
            layoutControlGrunddaten.Controls.Add(Archiviert);
            layoutControlGrunddaten.Controls.Add(gbButtonUmkreissuche);
            layoutControlGrunddaten.Controls.Add(buttonTransformieren);
            layoutControlGrunddaten.Dock = DockStyle.Fill;
            layoutControlGrunddaten.LayoutVersion = "3";
            layoutControlGrunddaten.Location = new Point(0, 0);
            layoutControlGrunddaten.Margin = new System.Windows.Forms.Padding(0);
            layoutControlGrunddaten.Name = "layoutControlGrunddaten";
            layoutControlGrunddaten.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1592, 345, 488, 848);
            layoutControlGrunddaten.OptionsFocus.ActivateSelectedControlOnGotFocus = false;
            layoutControlGrunddaten.OptionsFocus.EnableAutoTabOrder = false;
            layoutControlGrunddaten.OptionsView.ControlDefaultMaxSizeCalcMode = DevExpress.XtraLayout.ControlMaxSizeCalcMode.UseControlMaximumSizeIfNotZero;
            layoutControlGrunddaten.Root = layoutControlGroup2;
            layoutControlGrunddaten.Size = new Size(851, 901);
            layoutControlGrunddaten.TabIndex = 1;
            layoutControlGrunddaten.Text = "layoutControl2";
            // 
            // simpleButtonVisualisierenMitGoogle
            // 
            simpleButtonVisualisierenMitGoogle.ImageOptions.Image = (Image)resources.GetObject("simpleButtonVisualisierenMitGoogle.ImageOptions.Image");
            simpleButtonVisualisierenMitGoogle.ImageOptions.Location = ImageLocation.MiddleCenter;
            simpleButtonVisualisierenMitGoogle.ImageOptions.SvgImageSize = new Size(16, 16);
            simpleButtonVisualisierenMitGoogle.Location = new Point(367, 448);
            simpleButtonVisualisierenMitGoogle.MaximumSize = new Size(26, 0);
            simpleButtonVisualisierenMitGoogle.MinimumSize = new Size(26, 0);
            simpleButtonVisualisierenMitGoogle.Name = "simpleButtonVisualisierenMitGoogle";
            simpleButtonVisualisierenMitGoogle.Size = new Size(26, 22);
            simpleButtonVisualisierenMitGoogle.StyleController = layoutControlGrunddaten;
            simpleButtonVisualisierenMitGoogle.TabIndex = 17;
            // 
            // gbButtonCalcRouteKoordinaten
            // 
            gbButtonCalcRouteKoordinaten.ImageOptions.Image = (Image)resources.GetObject("gbButtonCalcRouteKoordinaten.ImageOptions.Image");
            gbButtonCalcRouteKoordinaten.ImageOptions.Location = ImageLocation.MiddleCenter;
            gbButtonCalcRouteKoordinaten.Location = new Point(427, 448);
            gbButtonCalcRouteKoordinaten.MaximumSize = new Size(26, 0);
            gbButtonCalcRouteKoordinaten.MinimumSize = new Size(26, 0);
            gbButtonCalcRouteKoordinaten.Name = "gbButtonCalcRouteKoordinaten";
            gbButtonCalcRouteKoordinaten.Size = new Size(26, 22);
            gbButtonCalcRouteKoordinaten.StyleController = layoutControlGrunddaten;
            gbButtonCalcRouteKoordinaten.TabIndex = 19;
            gbButtonCalcRouteKoordinaten.ToolTipText = "Route (mit Koordinaten)";
            gbButtonCalcRouteKoordinaten.UseVisualStyleBackColor = false;
            // 
            // gbButtonCalcRoute
            // 
            gbButtonCalcRoute.ImageOptions.Image = (Image)resources.GetObject("gbButtonCalcRoute.ImageOptions.Image");
            gbButtonCalcRoute.ImageOptions.Location = ImageLocation.MiddleCenter;
            gbButtonCalcRoute.Location = new Point(397, 448);
            gbButtonCalcRoute.MaximumSize = new Size(26, 0);
            gbButtonCalcRoute.MinimumSize = new Size(26, 0);
            gbButtonCalcRoute.Name = "gbButtonCalcRoute";
            gbButtonCalcRoute.Size = new Size(26, 22);
            gbButtonCalcRoute.StyleController = layoutControlGrunddaten;
            gbButtonCalcRoute.TabIndex = 18;
            gbButtonCalcRoute.ToolTipText = "Route";
            gbButtonCalcRoute.UseVisualStyleBackColor = false;
            // 
            // gbButtonVisualisieren
            // 
            gbButtonVisualisieren.ImageOptions.Image = (Image)resources.GetObject("gbButtonVisualisieren.ImageOptions.Image");
            gbButtonVisualisieren.ImageOptions.Location = ImageLocation.MiddleCenter;
            gbButtonVisualisieren.Location = new Point(337, 448);
            gbButtonVisualisieren.MaximumSize = new Size(26, 0);
            gbButtonVisualisieren.MinimumSize = new Size(26, 0);
            gbButtonVisualisieren.Name = "gbButtonVisualisieren";
            gbButtonVisualisieren.Size = new Size(26, 22);
            gbButtonVisualisieren.StyleController = layoutControlGrunddaten;
            gbButtonVisualisieren.TabIndex = 16;
            gbButtonVisualisieren.ToolTipText = "Visualisieren";
            gbButtonVisualisieren.UseVisualStyleBackColor = false;
            // 
            // textEditNormalherstellungskosten
            // 
            textEditNormalherstellungskosten.Location = new Point(153, 254);
            textEditNormalherstellungskosten.MaximumSize = new Size(120, 0);
            textEditNormalherstellungskosten.MinimumSize = new Size(120, 0);
            textEditNormalherstellungskosten.Name = "textEditNormalherstellungskosten";
            textEditNormalherstellungskosten.Properties.Mask.UseMaskAsDisplayFormat = true;
            textEditNormalherstellungskosten.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            textEditNormalherstellungskosten.Properties.MaskSettings.Set("mask", "c");
            textEditNormalherstellungskosten.Size = new Size(120, 20);
            textEditNormalherstellungskosten.StyleController = layoutControlGrunddaten;
            textEditNormalherstellungskosten.TabIndex = 7;
            // 
            // buttonEditDatenVerzeichnis
            // 
            buttonEditDatenVerzeichnis.Location = new Point(153, 374);
            buttonEditDatenVerzeichnis.Name = "buttonEditDatenVerzeichnis";
            buttonEditDatenVerzeichnis.Properties.AllowNullInput = DefaultBoolean.True;
            buttonEditDatenVerzeichnis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "...", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default) });
            buttonEditDatenVerzeichnis.Size = new Size(684, 22);
            buttonEditDatenVerzeichnis.StyleController = layoutControlGrunddaten;
            buttonEditDatenVerzeichnis.TabIndex = 10;
            // 
            // textEditHochwert
            // 
            textEditHochwert.DezimaltrennzeichenKorrigieren = true;
            textEditHochwert.Location = new Point(153, 448);
            textEditHochwert.MaximumSize = new Size(120, 0);
            textEditHochwert.MinimumSize = new Size(120, 0);
            textEditHochwert.Name = "textEditHochwert";
            textEditHochwert.Properties.AllowNullInput = DefaultBoolean.True;
            textEditHochwert.Size = new Size(120, 20);
            textEditHochwert.StyleController = layoutControlGrunddaten;
            textEditHochwert.TabIndex = 12;
            // 
            // editorWrapperControlLagerort
            // 
            editorWrapperControlLagerort.ActiveFilter = true;
            editorWrapperControlLagerort.Location = new Point(153, 516);
            editorWrapperControlLagerort.Name = "editorWrapperControlLagerort";
            editorWrapperControlLagerort.ResolveName = "GBLagerort";
            editorWrapperControlLagerort.Size = new Size(684, 15);
            editorWrapperControlLagerort.TabellenName = "GBLagerort";
            editorWrapperControlLagerort.TabIndex = 17;
            // 
            // editorWrapperControlVerantwortlich
            // 
            editorWrapperControlVerantwortlich.ActiveFilter = true;
            editorWrapperControlVerantwortlich.Location = new Point(153, 498);
            editorWrapperControlVerantwortlich.Name = "editorWrapperControlVerantwortlich";
            editorWrapperControlVerantwortlich.ResolveName = "GBMitarbeiter#Verantwortlich";
            editorWrapperControlVerantwortlich.Size = new Size(684, 14);
            editorWrapperControlVerantwortlich.TabellenName = "GBMitarbeiter";
            editorWrapperControlVerantwortlich.TabIndex = 16;
            // 
            // textEditRechtswert
            // 
            textEditRechtswert.DezimaltrennzeichenKorrigieren = true;
            textEditRechtswert.Location = new Point(153, 424);
            textEditRechtswert.MaximumSize = new Size(120, 0);
            textEditRechtswert.MinimumSize = new Size(120, 0);
            textEditRechtswert.Name = "textEditRechtswert";
            textEditRechtswert.Properties.AllowNullInput = DefaultBoolean.True;
            textEditRechtswert.Size = new Size(120, 20);
            textEditRechtswert.StyleController = layoutControlGrunddaten;
            textEditRechtswert.TabIndex = 11;
            // 
            // editorWrapperControlProjekt
            // 
            editorWrapperControlProjekt.ActiveFilter = true;
            editorWrapperControlProjekt.Location = new Point(153, 14);
            editorWrapperControlProjekt.Name = "editorWrapperControlProjekt";
            editorWrapperControlProjekt.ResolveName = "GBProjekt";
            editorWrapperControlProjekt.Size = new Size(684, 15);
            editorWrapperControlProjekt.TabellenName = "GBProjekt";
            editorWrapperControlProjekt.TabIndex = 0;
            // 
            // textEditGebäudewert
            // 
            textEditGebäudewert.Location = new Point(153, 230);
            textEditGebäudewert.MaximumSize = new Size(120, 0);
            textEditGebäudewert.MinimumSize = new Size(120, 0);
            textEditGebäudewert.Name = "textEditGebäudewert";
            textEditGebäudewert.Properties.AllowNullInput = DefaultBoolean.True;
            textEditGebäudewert.Properties.Mask.UseMaskAsDisplayFormat = true;
            textEditGebäudewert.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            textEditGebäudewert.Properties.MaskSettings.Set("mask", "c");
            textEditGebäudewert.Size = new Size(120, 20);
            textEditGebäudewert.StyleController = layoutControlGrunddaten;
            textEditGebäudewert.TabIndex = 6;
            // 
            // editorWrapperControlAuftragsart
            // 
            editorWrapperControlAuftragsart.ActiveFilter = true;
            editorWrapperControlAuftragsart.Location = new Point(153, 33);
            editorWrapperControlAuftragsart.Name = "editorWrapperControlAuftragsart";
            editorWrapperControlAuftragsart.ResolveName = "GBAuftragsart";
            editorWrapperControlAuftragsart.Size = new Size(684, 14);
            editorWrapperControlAuftragsart.TabellenName = "GBAuftragsart";
            editorWrapperControlAuftragsart.TabIndex = 1;
            // 
            // textEditBodenwert
            // 
            textEditBodenwert.Location = new Point(153, 206);
            textEditBodenwert.MaximumSize = new Size(120, 0);
            textEditBodenwert.MinimumSize = new Size(120, 0);
            textEditBodenwert.Name = "textEditBodenwert";
            textEditBodenwert.Properties.AllowNullInput = DefaultBoolean.True;
            textEditBodenwert.Properties.DisplayFormat.FormatString = "{0:C}/m²";
            textEditBodenwert.Properties.DisplayFormat.FormatType = FormatType.Custom;
            textEditBodenwert.Properties.EditFormat.FormatString = "{0:C}/m²";
            textEditBodenwert.Properties.EditFormat.FormatType = FormatType.Custom;
            textEditBodenwert.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            textEditBodenwert.Properties.MaskSettings.Set("mask", "c");
            textEditBodenwert.Size = new Size(120, 20);
            textEditBodenwert.StyleController = layoutControlGrunddaten;
            textEditBodenwert.TabIndex = 5;
            // 
            // textEditObjekt
            // 
            textEditObjekt.Location = new Point(153, 51);
            textEditObjekt.Name = "textEditObjekt";
            textEditObjekt.Properties.AllowNullInput = DefaultBoolean.True;
            textEditObjekt.Size = new Size(684, 20);
            textEditObjekt.StyleController = layoutControlGrunddaten;
            textEditObjekt.TabIndex = 2;
            // 
            // textEditLagebezeichnung
            // 
            textEditLagebezeichnung.Location = new Point(153, 75);
            textEditLagebezeichnung.Name = "textEditLagebezeichnung";
            textEditLagebezeichnung.Properties.AllowNullInput = DefaultBoolean.True;
            textEditLagebezeichnung.Size = new Size(684, 20);
            textEditLagebezeichnung.StyleController = layoutControlGrunddaten;
            textEditLagebezeichnung.TabIndex = 3;
            // 
            // memoEditBetreff
            // 
            memoEditBetreff.Location = new Point(153, 99);
            memoEditBetreff.MinimumSize = new Size(0, 75);
            memoEditBetreff.Name = "memoEditBetreff";
            memoEditBetreff.Properties.AllowNullInput = DefaultBoolean.True;
            memoEditBetreff.Size = new Size(684, 79);
            memoEditBetreff.StyleController = layoutControlGrunddaten;
            memoEditBetreff.TabIndex = 4;
            // 
            // gesperrt_seit
            // 
            gesperrt_seit.EditValue = null;
            gesperrt_seit.Location = new Point(153, 302);
            gesperrt_seit.MaximumSize = new Size(120, 0);
            gesperrt_seit.MinimumSize = new Size(120, 0);
            gesperrt_seit.Name = "gesperrt_seit";
            gesperrt_seit.Size = new Size(120, 20);
            gesperrt_seit.StyleController = layoutControlGrunddaten;
            gesperrt_seit.TabIndex = 8;
            // 
            // Archiviert
            // 
            Archiviert.Checked = false;
            Archiviert.ImeMode = ImeMode.NoControl;
            Archiviert.Location = new Point(153, 326);
            Archiviert.Name = "Archiviert";
            Archiviert.Properties.Appearance.Options.UseTextOptions = true;
            Archiviert.Properties.Caption = "";
            Archiviert.Properties.ValueGrayed = false;
            Archiviert.Size = new Size(120, 20);
            Archiviert.StyleController = layoutControlGrunddaten;
            Archiviert.TabIndex = 9;
            Archiviert.ThreeState = false;
            Archiviert.UseVisualStyleBackColor = false;
            // 
            // gbButtonUmkreissuche
            // 
            gbButtonUmkreissuche.Appearance.Options.UseTextOptions = true;
            gbButtonUmkreissuche.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            gbButtonUmkreissuche.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            gbButtonUmkreissuche.Location = new Point(277, 448);
            gbButtonUmkreissuche.MaximumSize = new Size(26, 0);
            gbButtonUmkreissuche.MinimumSize = new Size(26, 0);
            gbButtonUmkreissuche.Name = "gbButtonUmkreissuche";
            gbButtonUmkreissuche.Size = new Size(26, 22);
            gbButtonUmkreissuche.StyleController = layoutControlGrunddaten;
            gbButtonUmkreissuche.TabIndex = 14;
            gbButtonUmkreissuche.Text = "&U";
            gbButtonUmkreissuche.ToolTipText = "Koordinaten für Umkreissuche verwenden";
            gbButtonUmkreissuche.UseVisualStyleBackColor = false;
            // 
            // buttonTransformieren
            // 
            buttonTransformieren.Appearance.Options.UseTextOptions = true;
            buttonTransformieren.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            buttonTransformieren.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            buttonTransformieren.Location = new Point(307, 448);
            buttonTransformieren.MaximumSize = new Size(26, 0);
            buttonTransformieren.MinimumSize = new Size(26, 0);
            buttonTransformieren.Name = "buttonTransformieren";
            buttonTransformieren.Size = new Size(26, 22);
            buttonTransformieren.StyleController = layoutControlGrunddaten;
            buttonTransformieren.TabIndex = 15;
            buttonTransformieren.Text = "&T";
            buttonTransformieren.ToolTipText = "Koordinaten transformieren";
            buttonTransformieren.UseVisualStyleBackColor = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.CustomizationFormText = "layoutControlGroup2";
            layoutControlGroup2.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup4 });
            layoutControlGroup2.Name = "Root";
            layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup2.Size = new Size(851, 901);
            layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            layoutControlGroup4.CustomizationFormText = "Grunddaten";
            layoutControlGroup4.GroupBordersVisible = false;
            layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem8, layoutControlGroup1, layoutControlGroup3, layoutControlGroup5, layoutControlGroup6, layoutControlGroup7, layoutControlGroup8 });
            layoutControlGroup4.Location = new Point(0, 0);
            layoutControlGroup4.Name = "layoutControlGroup4";
            layoutControlGroup4.Size = new Size(851, 901);
            layoutControlGroup4.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup4.Text = "Grunddaten";
            // 
            // emptySpaceItem8
            // 
            emptySpaceItem8.Location = new Point(0, 545);
            emptySpaceItem8.Name = "emptySpaceItem8";
            emptySpaceItem8.Size = new Size(851, 356);
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem13, layoutControlItem20, emptySpaceItem7, layoutControlItem16, layoutControlItem17, layoutControlItem33, layoutControlItem34, layoutControlItem35, emptySpaceItem2, layoutControlItem3 });
            layoutControlGroup1.Location = new Point(0, 410);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new Size(851, 74);
            layoutControlGroup1.Text = "Koordinaten";
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = textEditRechtswert;
            layoutControlItem13.CustomizationFormText = "Rechtswert:";
            layoutControlItem13.Location = new Point(0, 0);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Size = new Size(263, 24);
            layoutControlItem13.Text = "Rechtswert:";
            layoutControlItem13.TextSize = new Size(127, 13);
            // 
            // layoutControlItem20
            // 
            layoutControlItem20.Control = textEditHochwert;
            layoutControlItem20.CustomizationFormText = "Hochwert:";
            layoutControlItem20.Location = new Point(0, 24);
            layoutControlItem20.Name = "layoutControlItem20";
            layoutControlItem20.Size = new Size(263, 26);
            layoutControlItem20.Text = "Hochwert:";
            layoutControlItem20.TextSize = new Size(127, 13);
            // 
            // emptySpaceItem7
            // 
            emptySpaceItem7.CustomizationFormText = "emptySpaceItem7";
            emptySpaceItem7.Location = new Point(263, 0);
            emptySpaceItem7.Name = "emptySpaceItem7";
            emptySpaceItem7.Size = new Size(180, 24);
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = gbButtonUmkreissuche;
            layoutControlItem16.CustomizationFormText = "layoutControlItem16";
            layoutControlItem16.Location = new Point(263, 24);
            layoutControlItem16.Name = "layoutControlItem16";
            layoutControlItem16.Size = new Size(30, 26);
            layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            layoutControlItem17.Control = buttonTransformieren;
            layoutControlItem17.CustomizationFormText = "layoutControlItem17";
            layoutControlItem17.Location = new Point(293, 24);
            layoutControlItem17.Name = "layoutControlItem17";
            layoutControlItem17.Size = new Size(30, 26);
            layoutControlItem17.TextVisible = false;
            // 
            // layoutControlItem33
            // 
            layoutControlItem33.Control = gbButtonVisualisieren;
            layoutControlItem33.Location = new Point(323, 24);
            layoutControlItem33.Name = "layoutControlItem33";
            layoutControlItem33.Size = new Size(30, 26);
            layoutControlItem33.TextVisible = false;
            // 
            // layoutControlItem34
            // 
            layoutControlItem34.Control = gbButtonCalcRoute;
            layoutControlItem34.Location = new Point(383, 24);
            layoutControlItem34.Name = "layoutControlItem34";
            layoutControlItem34.Size = new Size(30, 26);
            layoutControlItem34.TextVisible = false;
            // 
            // layoutControlItem35
            // 
            layoutControlItem35.Control = gbButtonCalcRouteKoordinaten;
            layoutControlItem35.Location = new Point(413, 24);
            layoutControlItem35.Name = "layoutControlItem35";
            layoutControlItem35.Size = new Size(30, 26);
            layoutControlItem35.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.Location = new Point(443, 0);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(384, 50);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = simpleButtonVisualisierenMitGoogle;
            layoutControlItem3.Location = new Point(353, 24);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(30, 26);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItemBodenwert, layoutControlItemGebäudewert, layoutControlItem22, emptySpaceItem1 });
            layoutControlGroup3.Location = new Point(0, 192);
            layoutControlGroup3.Name = "layoutControlGroup3";
            layoutControlGroup3.Size = new Size(851, 96);
            layoutControlGroup3.Text = "Werte";
            layoutControlGroup3.TextVisible = false;
            // 
            // layoutControlItemBodenwert
            // 
            layoutControlItemBodenwert.Control = textEditBodenwert;
            layoutControlItemBodenwert.CustomizationFormText = "Bodenwert:";
            layoutControlItemBodenwert.Location = new Point(0, 0);
            layoutControlItemBodenwert.Name = "layoutControlItemBodenwert";
            layoutControlItemBodenwert.Size = new Size(263, 24);
            layoutControlItemBodenwert.Text = "Bodenwert:";
            layoutControlItemBodenwert.TextSize = new Size(127, 13);
            // 
            // layoutControlItemGebäudewert
            // 
            layoutControlItemGebäudewert.Control = textEditGebäudewert;
            layoutControlItemGebäudewert.CustomizationFormText = "Gebäudewert:";
            layoutControlItemGebäudewert.Location = new Point(0, 24);
            layoutControlItemGebäudewert.Name = "layoutControlItemGebäudewert";
            layoutControlItemGebäudewert.Size = new Size(263, 24);
            layoutControlItemGebäudewert.Text = "Gebäudewert:";
            layoutControlItemGebäudewert.TextSize = new Size(127, 13);
            // 
            // layoutControlItem22
            // 
            layoutControlItem22.AllowHtmlStringInCaption = true;
            layoutControlItem22.Control = textEditNormalherstellungskosten;
            layoutControlItem22.Location = new Point(0, 48);
            layoutControlItem22.Name = "layoutControlItem22";
            layoutControlItem22.Size = new Size(263, 24);
            layoutControlItem22.Text = "Normalherstellungskosten:";
            layoutControlItem22.TextSize = new Size(127, 13);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.Location = new Point(263, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(564, 72);
            // 
            // layoutControlGroup5
            // 
            layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, layoutControlItem7, layoutControlItem4, layoutControlItem5 });
            layoutControlGroup5.Location = new Point(0, 0);
            layoutControlGroup5.Name = "layoutControlGroup5";
            layoutControlGroup5.Size = new Size(851, 192);
            layoutControlGroup5.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = editorWrapperControlProjekt;
            layoutControlItem1.CustomizationFormText = "Projekt:";
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(827, 19);
            layoutControlItem1.Text = "Projekt:";
            layoutControlItem1.TextSize = new Size(127, 13);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = editorWrapperControlAuftragsart;
            layoutControlItem2.CustomizationFormText = "Auftragsart:";
            layoutControlItem2.FillControlToClientArea = false;
            layoutControlItem2.Location = new Point(0, 19);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(827, 18);
            layoutControlItem2.Text = "Auftragsart:";
            layoutControlItem2.TextSize = new Size(127, 13);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = textEditObjekt;
            layoutControlItem7.CustomizationFormText = "Objekt:";
            layoutControlItem7.Location = new Point(0, 37);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new Size(827, 24);
            layoutControlItem7.Text = "Objekt:";
            layoutControlItem7.TextSize = new Size(127, 13);
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = textEditLagebezeichnung;
            layoutControlItem4.CustomizationFormText = "Lagebez.:";
            layoutControlItem4.FillControlToClientArea = false;
            layoutControlItem4.Location = new Point(0, 61);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size(827, 24);
            layoutControlItem4.Text = "Lagebez.:";
            layoutControlItem4.TextSize = new Size(127, 13);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutControlItem5.AppearanceItemCaption.TextOptions.VAlignment = VertAlignment.Top;
            layoutControlItem5.Control = memoEditBetreff;
            layoutControlItem5.CustomizationFormText = "Betreff:";
            layoutControlItem5.Location = new Point(0, 85);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new Size(827, 83);
            layoutControlItem5.Text = "Betreff:";
            layoutControlItem5.TextSize = new Size(127, 13);
            // 
            // layoutControlGroup6
            // 
            layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem10, layoutControlItem11, emptySpaceItem6 });
            layoutControlGroup6.Location = new Point(0, 288);
            layoutControlGroup6.Name = "layoutControlGroup6";
            layoutControlGroup6.Size = new Size(851, 72);
            layoutControlGroup6.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = gesperrt_seit;
            layoutControlItem10.CustomizationFormText = "Gesperrt ab:";
            layoutControlItem10.Location = new Point(0, 0);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new Size(263, 24);
            layoutControlItem10.Text = "Gesperrt ab:";
            layoutControlItem10.TextSize = new Size(127, 13);
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = Archiviert;
            layoutControlItem11.CustomizationFormText = "Archiviert:";
            layoutControlItem11.Location = new Point(0, 24);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new Size(263, 24);
            layoutControlItem11.Text = "Archiviert:";
            layoutControlItem11.TextSize = new Size(127, 13);
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.CustomizationFormText = "emptySpaceItem6";
            emptySpaceItem6.Location = new Point(263, 0);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new Size(564, 48);
            // 
            // layoutControlGroup7
            // 
            layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem6 });
            layoutControlGroup7.Location = new Point(0, 360);
            layoutControlGroup7.Name = "layoutControlGroup7";
            layoutControlGroup7.Size = new Size(851, 50);
            layoutControlGroup7.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = buttonEditDatenVerzeichnis;
            layoutControlItem6.CustomizationFormText = "Datenverz.:";
            layoutControlItem6.Location = new Point(0, 0);
            layoutControlItem6.MinSize = new Size(193, 24);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new Size(827, 26);
            layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem6.Text = "Datenverz.:";
            layoutControlItem6.TextSize = new Size(127, 13);
            // 
            // layoutControlGroup8
            // 
            layoutControlGroup8.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem18, layoutControlItemLagerort });
            layoutControlGroup8.Location = new Point(0, 484);
            layoutControlGroup8.Name = "layoutControlGroup8";
            layoutControlGroup8.Size = new Size(851, 61);
            layoutControlGroup8.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            layoutControlItem18.Control = editorWrapperControlVerantwortlich;
            layoutControlItem18.CustomizationFormText = "Verantwortlich:";
            layoutControlItem18.Location = new Point(0, 0);
            layoutControlItem18.Name = "layoutControlItem18";
            layoutControlItem18.Size = new Size(827, 18);
            layoutControlItem18.Text = "Verantwortlich:";
            layoutControlItem18.TextSize = new Size(127, 13);
            // 
            // layoutControlItemLagerort
            // 
            layoutControlItemLagerort.Control = editorWrapperControlLagerort;
            layoutControlItemLagerort.CustomizationFormText = "Lagerort:";
            layoutControlItemLagerort.Location = new Point(0, 18);
            layoutControlItemLagerort.Name = "layoutControlItemLagerort";
            layoutControlItemLagerort.Size = new Size(827, 19);
            layoutControlItemLagerort.Text = "Lagerort:";
            layoutControlItemLagerort.TextSize = new Size(127, 13);
            // 
            // dockManager
            // 
            dockManager.AutoHideContainers.AddRange(new AutoHideContainer[] { hideContainerRight });
            dockManager.DockingOptions.ShowCloseButton = false;
            dockManager.Form = this;
            dockManager.RootPanels.AddRange(new DockPanel[] { panelContainer1 });
            dockManager.TopZIndexControls.AddRange(new string[] { "DevExpress.XtraBars.BarDockControl", "DevExpress.XtraBars.StandaloneBarDockControl", "System.Windows.Forms.MenuStrip", "System.Windows.Forms.StatusStrip", "System.Windows.Forms.StatusBar", "DevExpress.XtraBars.Ribbon.RibbonStatusBar", "DevExpress.XtraBars.Ribbon.RibbonControl", "DevExpress.XtraBars.Navigation.OfficeNavigationBar", "DevExpress.XtraBars.Navigation.TileNavPane", "DevExpress.XtraBars.TabFormControl", "DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl", "DevExpress.XtraBars.ToolbarForm.ToolbarFormControl" });
            // 
            // hideContainerRight
            // 
            hideContainerRight.BackColor = Color.FromArgb(240, 240, 240);
            hideContainerRight.Controls.Add(dockPanelXRechnung);
            hideContainerRight.Dock = DockStyle.Right;
            hideContainerRight.Location = new Point(1151, 0);
            hideContainerRight.Name = "hideContainerRight";
            hideContainerRight.Size = new Size(21, 901);
            // 
            // dockPanelXRechnung
            // 
            dockPanelXRechnung.Controls.Add(dockPanel2_Container);
            dockPanelXRechnung.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            dockPanelXRechnung.ID = new Guid("47ef381b-0e36-41ba-824b-7fe5f1ca33c8");
            dockPanelXRechnung.Location = new Point(0, 0);
            dockPanelXRechnung.Name = "dockPanelXRechnung";
            dockPanelXRechnung.OriginalSize = new Size(247, 200);
            dockPanelXRechnung.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            dockPanelXRechnung.SavedIndex = 0;
            dockPanelXRechnung.SavedSizeFactor = 0.99889D;
            dockPanelXRechnung.Size = new Size(247, 901);
            dockPanelXRechnung.Text = "E-Rechnung";
            dockPanelXRechnung.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // dockPanel2_Container
            // 
            dockPanel2_Container.Controls.Add(propertyGridControlXRechnung);
            dockPanel2_Container.Location = new Point(4, 26);
            dockPanel2_Container.Name = "dockPanel2_Container";
            dockPanel2_Container.Size = new Size(240, 872);
            dockPanel2_Container.TabIndex = 0;
            // 
            // propertyGridControlXRechnung
            // 
            propertyGridControlXRechnung.Cursor = Cursors.Default;
            propertyGridControlXRechnung.CustomSortingActive = false;
            propertyGridControlXRechnung.Dock = DockStyle.Fill;
            propertyGridControlXRechnung.Location = new Point(0, 0);
            propertyGridControlXRechnung.Name = "propertyGridControlXRechnung";
            propertyGridControlXRechnung.OptionsBehavior.ResizeRowHeaders = false;
            propertyGridControlXRechnung.OptionsView.AllowReadOnlyRowAppearance = DefaultBoolean.True;
            propertyGridControlXRechnung.Size = new Size(240, 872);
            propertyGridControlXRechnung.TabIndex = 8;
            // 
            // panelContainer1
            // 
            panelContainer1.Controls.Add(dockPanelNotizen);
            panelContainer1.Controls.Add(dockPanelZusAuftragsdaten);
            panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            panelContainer1.ID = new Guid("c85462d4-fb15-4f6f-a58d-15b252f4eccd");
            panelContainer1.Location = new Point(851, 0);
            panelContainer1.Name = "panelContainer1";
            panelContainer1.OriginalSize = new Size(300, 451);
            panelContainer1.Size = new Size(300, 901);
            panelContainer1.Text = "panelContainer1";
            // 
            // dockPanelNotizen
            // 
            dockPanelNotizen.Controls.Add(dockPanel1_Container);
            dockPanelNotizen.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanelNotizen.ID = new Guid("accecc90-1c3e-4af4-a106-0752bf848105");
            dockPanelNotizen.Location = new Point(0, 0);
            dockPanelNotizen.Name = "dockPanelNotizen";
            dockPanelNotizen.OriginalSize = new Size(573, 289);
            dockPanelNotizen.Size = new Size(300, 450);
            dockPanelNotizen.Text = "Notizen";
            // 
            // dockPanel1_Container
            // 
            dockPanel1_Container.Controls.Add(rtfTextBoxNotizen);
            dockPanel1_Container.Location = new Point(4, 26);
            dockPanel1_Container.Name = "dockPanel1_Container";
            dockPanel1_Container.Size = new Size(293, 420);
            dockPanel1_Container.TabIndex = 0;
            // 
            // rtfTextBoxNotizen
            // 
            rtfTextBoxNotizen.AutoScroll = true;
            rtfTextBoxNotizen.AutoScrollMinSize = new Size(200, 40);
            rtfTextBoxNotizen.Dock = DockStyle.Fill;
            rtfTextBoxNotizen.EditValue = "";
            rtfTextBoxNotizen.ForwardPaste = false;
            rtfTextBoxNotizen.Location = new Point(0, 0);
            rtfTextBoxNotizen.Name = "rtfTextBoxNotizen";
            rtfTextBoxNotizen.PlainTextOnly = false;
            rtfTextBoxNotizen.ShowToolbarOnEnter = true;
            rtfTextBoxNotizen.Size = new Size(293, 420);
            rtfTextBoxNotizen.TabIndex = 21;
            rtfTextBoxNotizen.TextbausteinPfad = null;
            // 
            // dockPanelZusAuftragsdaten
            // 
            dockPanelZusAuftragsdaten.Controls.Add(controlContainer1);
            dockPanelZusAuftragsdaten.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanelZusAuftragsdaten.ID = new Guid("82af6092-62d5-4e3a-9779-71102d7c2c6c");
            dockPanelZusAuftragsdaten.Location = new Point(0, 450);
            dockPanelZusAuftragsdaten.Name = "dockPanelZusAuftragsdaten";
            dockPanelZusAuftragsdaten.OriginalSize = new Size(300, 451);
            dockPanelZusAuftragsdaten.Size = new Size(300, 451);
            dockPanelZusAuftragsdaten.Text = "Zusätzliche Auftragsdaten";
            // 
            // controlContainer1
            // 
            controlContainer1.Location = new Point(4, 26);
            controlContainer1.Name = "controlContainer1";
            controlContainer1.Size = new Size(293, 422);
            controlContainer1.TabIndex = 0;
            // 
            // AuftragsStammdatenControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControlGrunddaten);
            Controls.Add(panelContainer1);
            Controls.Add(hideContainerRight);
            Name = "AuftragsStammdatenControl";
            Size = new Size(1172, 901);
            ((System.ComponentModel.ISupportInitialize)layoutControlGrunddaten).EndInit();
            layoutControlGrunddaten.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)textEditNormalherstellungskosten.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonEditDatenVerzeichnis.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditHochwert.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditRechtswert.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditGebäudewert.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditBodenwert.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditObjekt.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEditLagebezeichnung.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)memoEditBetreff.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)Archiviert.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem8).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem20).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem16).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem17).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem33).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem34).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem35).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemBodenwert).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemGebäudewert).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem22).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup8).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem18).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItemLagerort).EndInit();
            ((System.ComponentModel.ISupportInitialize)dockManager).EndInit();
            hideContainerRight.ResumeLayout(false);
            dockPanelXRechnung.ResumeLayout(false);
            dockPanel2_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)propertyGridControlXRechnung).EndInit();
            panelContainer1.ResumeLayout(false);
            dockPanelNotizen.ResumeLayout(false);
            dockPanel1_Container.ResumeLayout(false);
            dockPanelZusAuftragsdaten.ResumeLayout(false);
            ResumeLayout(false);
        }

#endregion

        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DockPanel dockPanelNotizen;
        private ControlContainer dockPanel1_Container;
        private DockPanel dockPanelXRechnung;
        private ControlContainer dockPanel2_Container;
        public GBButton gbButtonCalcRouteKoordinaten;
        public GBButton gbButtonCalcRoute;
        public GBButton gbButtonVisualisieren;
        public DevExpress.XtraEditors.TextEdit textEditNormalherstellungskosten;
        public DevExpress.XtraEditors.ButtonEdit buttonEditDatenVerzeichnis;
        public Windows.Forms.Controls.CustomTextEditControl textEditHochwert;
        public EditorWrapperControl editorWrapperControlLagerort;
        public EditorWrapperControl editorWrapperControlVerantwortlich;
        public Windows.Forms.Controls.CustomTextEditControl textEditRechtswert;
        public EditorWrapperControl editorWrapperControlProjekt;
        public DevExpress.XtraEditors.TextEdit textEditGebäudewert;
        public EditorWrapperControl editorWrapperControlAuftragsart;
        public DevExpress.XtraEditors.TextEdit textEditBodenwert;
        public DevExpress.XtraEditors.TextEdit textEditObjekt;
        public DevExpress.XtraEditors.TextEdit textEditLagebezeichnung;
        public DevExpress.XtraEditors.MemoEdit memoEditBetreff;
        public GBDateTimePicker gesperrt_seit;

        public GBCheckBox Archiviert;
        public GBButton gbButtonUmkreissuche;
        public GBButton buttonTransformieren;
        public GBRtfTextBox rtfTextBoxNotizen;
        public Windows.Forms.Controls.CustomPropertyGridControl propertyGridControlXRechnung;
        public DockPanel dockPanelZusAuftragsdaten;
        public ControlContainer controlContainer1;
        public DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        public DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        public DevExpress.XtraLayout.LayoutControl layoutControlGrunddaten;
        public DevExpress.XtraLayout.LayoutControlItem layoutControlItemGebäudewert;
        public DevExpress.XtraLayout.LayoutControlItem layoutControlItemBodenwert;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        public DockManager dockManager;
        private AutoHideContainer hideContainerRight;
        private DockPanel panelContainer1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        public DevExpress.XtraLayout.LayoutControlItem layoutControlItemLagerort;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        public DevExpress.XtraEditors.SimpleButton simpleButtonVisualisierenMitGoogle;
    }
}
