/*
 * A modal dialog that fills in a chosen RTF template once for each (order, address, address type)
 * triple it was given, either as a preview or as a print. The constructor stores the triples,
 * points the template combo at its search path and enables the buttons by access right. It then
 * registers the form with the settings controller. OnCreateControl sets today's date the first
 * time. Both buttons call Drucken. Drucken passes each triple to DoFormular, and those calls share
 * one GBSchriftverkehrAssistent that is closed once the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class FormExpressSchriftverkehr : GBForm
    {
        /// <summary>
        /// Triples of order ID (Item1), address ID (Item2) and address type (Item3). Drucken reads
        /// them again on every click, so the sequence should be one that can be enumerated more
        /// than once.
        /// </summary>
        private IEnumerable<Tuple<int, int, string>> auftragAdresseAdresstypElemente;

        /// <summary>
        /// initialisiert die Formularklasse
        /// </summary>
        public FormExpressSchriftverkehr(IEnumerable<Tuple<int, int, string>> auftragAdresseAdresstypElemente, Core.Contracts.Data.IDbConnector connector, IGEObüroParameter parameter)
        {
            InitializeComponent();

            // In the designer the form stops here, so the permission lookup and the settings
            // registration are skipped.
            if (Designer.DesignMode)
                return;

            this.SetModal();

            this.auftragAdresseAdresstypElemente = auftragAdresseAdresstypElemente;

            // DoFormular copies the same path string into the assistant's Suchpfad, so the list
            // and the assistant search the same place.
            Vorlagen.Pfad = ".;Adressen\\";
            Vorlagen.Suchmuster = "*.rtf";

            // A null Drucken or Ansicht entry disables its button just as a denied right does.
            GBZugriffsrecht permisson = GEObüroMain.getZugriffsRecht("FormExpressSchriftverkehr", true);
            ButtonPrint.Enabled = (permisson.Drucken != null && permisson.Drucken.Erlaubt);
            ButtonAnsicht.Enabled = (permisson.Ansicht != null && permisson.Ansicht.Erlaubt);

            InitializeSettings(connector, parameter);
        }

        /// <summary>
        /// Binds this form's settings to the current user ID through a settings controller, under
        /// two fixed keys.
        /// </summary>
        private void InitializeSettings(Core.Contracts.Data.IDbConnector connector, IGEObüroParameter parameter)
        {
            const string settingTypeItemName = "F973E70E-E2BA-49FC-AB76-9AF2A83639B2";

            var settingsInitializer = new VELVORA.GEObüro.Forms.Initializer.FormSettingsInitializer(this, settingTypeItemName, connector, parameter.UserID);

            var settingItem = new Core.Forms.Settings.FormSettingsItem(this);

            var settingsController = settingsInitializer.SettingsController;

            const string settingName = "263F3665-492B-4D85-B0BB-0109E91E59EF";
            settingsController.SettingItemProvider.AddSettingItem(settingName, settingItem);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region im Windows Form Designer erzeugter Code

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private GBComboBoxVorlage Vorlagen;
        private DevExpress.XtraLayout.LayoutControl FormExpressSchriftverkehrlayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem Datumitem;
        private DevExpress.XtraLayout.LayoutControlItem Vorlagenitem;
        private DevExpress.XtraLayout.LayoutControlItem ButtonAnsichtitem;
        private DevExpress.XtraLayout.LayoutControlItem ButtonCloseitem;
        private DevExpress.XtraLayout.LayoutControlItem ButtonPrintitem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
        protected VELVORA.Core.Forms.Controls.GBButton ButtonAnsicht;
        protected VELVORA.Core.Forms.Controls.GBButton ButtonPrint;
        protected VELVORA.Core.Forms.Controls.GBButton ButtonClose;
        private VELVORA.Core.Forms.GBDateTimePicker Datum;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExpressSchriftverkehr));
            this.Vorlagen = new GBComboBoxVorlage();
            this.ButtonPrint = new VELVORA.Core.Forms.Controls.GBButton();
            this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.Datum = new VELVORA.Core.Forms.GBDateTimePicker();
            this.ButtonAnsicht = new VELVORA.Core.Forms.Controls.GBButton();
            this.ButtonClose = new VELVORA.Core.Forms.Controls.GBButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.Datumitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.Vorlagenitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.ButtonAnsichtitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.ButtonCloseitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.ButtonPrintitem = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout)).BeginInit();
            this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Datumitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Vorlagenitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonAnsichtitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonCloseitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonPrintitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // Vorlagen
            // 
            this.Vorlagen.AllowNewValue = false;
            resources.ApplyResources(this.Vorlagen, "Vorlagen");
            this.Vorlagen.Name = "Vorlagen";
            // 
            // ButtonPrint
            // 
            resources.ApplyResources(this.ButtonPrint, "ButtonPrint");
            this.ButtonPrint.Appearance.Options.UseTextOptions = true;
            this.ButtonPrint.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ButtonPrint.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ButtonPrint.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ButtonPrint.ImageOptions.Image")));
            this.ButtonPrint.Name = "ButtonPrint";
            this.ButtonPrint.StyleController = this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout;
            this.ButtonPrint.UseVisualStyleBackColor = false;
            this.ButtonPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
            // 
            // FormExpressSchriftverkehrlayoutControl1ConvertedLayout
            // 
            this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Controls.Add(this.Datum);
            this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Controls.Add(this.Vorlagen);
            this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Controls.Add(this.ButtonAnsicht);
            this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Controls.Add(this.ButtonClose);
            this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Controls.Add(this.ButtonPrint);
            resources.ApplyResources(this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout, "FormExpressSchriftverkehrlayoutControl1ConvertedLayout");
            this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Name = "FormExpressSchriftverkehrlayoutControl1ConvertedLayout";
            this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            // 
            // Datum
            // 
            resources.ApplyResources(this.Datum, "Datum");
            this.Datum.Name = "Datum";
            this.Datum.StyleController = this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout;
            // 
            // ButtonAnsicht
            // 
            resources.ApplyResources(this.ButtonAnsicht, "ButtonAnsicht");
            this.ButtonAnsicht.Appearance.Options.UseTextOptions = true;
            this.ButtonAnsicht.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ButtonAnsicht.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ButtonAnsicht.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ButtonAnsicht.ImageOptions.Image")));
            this.ButtonAnsicht.Name = "ButtonAnsicht";
            this.ButtonAnsicht.StyleController = this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout;
            this.ButtonAnsicht.UseVisualStyleBackColor = false;
            this.ButtonAnsicht.Click += new System.EventHandler(this.ButtonAnsicht_Click);
            // 
            // ButtonClose
            // 
            resources.ApplyResources(this.ButtonClose, "ButtonClose");
            this.ButtonClose.Appearance.Options.UseTextOptions = true;
            this.ButtonClose.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ButtonClose.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.StyleController = this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout;
            this.ButtonClose.UseVisualStyleBackColor = false;
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.Datumitem,
            this.Vorlagenitem,
            this.ButtonAnsichtitem,
            this.ButtonCloseitem,
            this.ButtonPrintitem,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(368, 128);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // Datumitem
            // 
            this.Datumitem.Control = this.Datum;
            this.Datumitem.Location = new System.Drawing.Point(0, 0);
            this.Datumitem.Name = "Datumitem";
            this.Datumitem.Size = new System.Drawing.Size(348, 24);
            resources.ApplyResources(this.Datumitem, "Datumitem");
            this.Datumitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.Datumitem.TextSize = new System.Drawing.Size(40, 13);
            // 
            // Vorlagenitem
            // 
            this.Vorlagenitem.Control = this.Vorlagen;
            this.Vorlagenitem.Location = new System.Drawing.Point(0, 24);
            this.Vorlagenitem.Name = "Vorlagenitem";
            this.Vorlagenitem.Size = new System.Drawing.Size(348, 25);
            resources.ApplyResources(this.Vorlagenitem, "Vorlagenitem");
            this.Vorlagenitem.TextLocation = DevExpress.Utils.Locations.Left;
            this.Vorlagenitem.TextSize = new System.Drawing.Size(40, 13);
            // 
            // ButtonAnsichtitem
            // 
            this.ButtonAnsichtitem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.ButtonAnsichtitem.Control = this.ButtonAnsicht;
            this.ButtonAnsichtitem.Location = new System.Drawing.Point(0, 49);
            this.ButtonAnsichtitem.Name = "ButtonAnsichtitem";
            this.ButtonAnsichtitem.Size = new System.Drawing.Size(104, 59);
            this.ButtonAnsichtitem.TextSize = new System.Drawing.Size(0, 0);
            this.ButtonAnsichtitem.TextVisible = false;
            // 
            // ButtonCloseitem
            // 
            this.ButtonCloseitem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.ButtonCloseitem.Control = this.ButtonClose;
            this.ButtonCloseitem.Location = new System.Drawing.Point(244, 49);
            this.ButtonCloseitem.Name = "ButtonCloseitem";
            this.ButtonCloseitem.Size = new System.Drawing.Size(104, 59);
            this.ButtonCloseitem.TextSize = new System.Drawing.Size(0, 0);
            this.ButtonCloseitem.TextVisible = false;
            // 
            // ButtonPrintitem
            // 
            this.ButtonPrintitem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.ButtonPrintitem.Control = this.ButtonPrint;
            this.ButtonPrintitem.Location = new System.Drawing.Point(104, 49);
            this.ButtonPrintitem.Name = "ButtonPrintitem";
            this.ButtonPrintitem.Size = new System.Drawing.Size(104, 59);
            this.ButtonPrintitem.TextSize = new System.Drawing.Size(0, 0);
            this.ButtonPrintitem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(208, 49);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(36, 59);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // FormExpressSchriftverkehr
            // 
            this.AcceptButton = this.ButtonPrint;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout);
            this.IsShown = true;
            this.Name = "FormExpressSchriftverkehr";
            this.MaximumSize = new System.Drawing.Size(int.MaxValue, 160);
            ((System.ComponentModel.ISupportInitialize)(this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout)).EndInit();
            this.FormExpressSchriftverkehrlayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Datumitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Vorlagenitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonAnsichtitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonCloseitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonPrintitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Guards against OnCreateControl running more than once, so a date the user has changed is
        /// not reset to today.
        /// </summary>
        bool isCreateControl = false;

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (Designer.DesignMode)
                return;

            if (isCreateControl)
                return;

            isCreateControl = true;

            Datum.Value = DateTime.Today;
        }

        private void ButtonAnsicht_Click(object sender, EventArgs e)
        {
            Drucken(true);
        }

        private void ButtonPrint_Click(object sender, EventArgs e)
        {
            Drucken(false);
        }

        /// <summary>
        /// vorschau is true for the Ansicht button and false for the print button.
        /// </summary>
        private void Drucken(bool vorschau)
        {
            if (Vorlagen.SelectedIndex > -1)
            {
                // Passed by ref so the first DoFormular call can create the assistant and later
                // calls reuse it. If the triple list is empty, no assistant exists, yet a print
                // still closes the form.
                GBSchriftverkehrAssistent ass = null;
                foreach (var tuple in auftragAdresseAdresstypElemente)
                {
                    int auftragId = tuple.Item1;
                    int adressId = tuple.Item2;
                    string adresstyp = tuple.Item3;

                    DoFormular(vorschau, ref ass, adressId, auftragId, adresstyp);
                }

                if (ass != null)
                {
                    ass.Close();
                    ass.Dispose();
                    ass = null;
                }

                // After a preview the dialog stays open so the user can print afterwards.
                if (!vorschau)
                    FindForm().Close();
            }
            else
            {
                // The message is shown when no template is selected, and focus then moves to the
                // template box.
                MessageBox.Show(this, ml.ml_string(2782, "Feld darf nicht leer sein."), ml.ml_string(2210, "Fehler"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Vorlagen.Focus();
            }
        }

        /// <summary>
        /// Returns what DoRtfFile returns, or true when the selected entry has no file. Drucken
        /// ignores this result.
        /// </summary>
        private bool DoFormular(bool voransicht, ref GBSchriftverkehrAssistent ass, int adressId, int auftragId, string adressTyp)
        {
            var vorlage = ((Core.Forms.Controls.FileListComboBox.DateiInformation)Vorlagen.SelectedItem).Datei;
            if (vorlage != null)
            {
                if (ass == null)
                {
                    ass = new GBSchriftverkehrAssistent(false);
                    ass.Suchpfad = Vorlagen.Pfad;
                    ass.Owner = this;
                    ass.Show();
                }
                ass.Adresse.ID = adressId;
                ass.AuftragId = auftragId;
                ass.Adresstyp = adressTyp;
                ass.ParentName = "Express";
                // If the picker holds no DateTime, the assistant keeps whatever date it had
                // before.
                if (Datum.Value is DateTime)
                    ass.Datum = (DateTime)Datum.Value;

                return ass.DoRtfFile(vorlage, voransicht);
            }
            return true;
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            FindForm().Close();
        }
    }
}
