/*
 * Form-letter control: the user picks an RTF template from the Serienbrief folder, chooses either
 * an address list or an order list with address types, and sets the EinzelAusgabe check box.
 * Printing runs CheckAll first, then DoPrint fills a SerienbriefModule from the current
 * selections, builds an Autofac container from it and resolves an ISerienbriefGenerator to produce
 * the letters. The Settings property carries the base settings together with EinzelAusgabe, and
 * the check box writes its value back into the shared settings field.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    using Autofac;
    using Autofac.Builder;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;
    using VELVORA.Core.BL;
    using VELVORA.Core.Forms.Controls;
    using VELVORA.Core.Forms.Initializer;
    using VELVORA.GEObüro.Contracts.IO;
    using VELVORA.GEObüro.Dokumente;
    using VELVORA.GEObüro.ML;
    using VELVORA.GEObüro.Serienbriefe;
    using VELVORA.GEObüro.Windows.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class GBSerienbriefe : VorlageSchriftverkehrsControl
    {
        private GBComboBoxVorlage comboVorlagen;
        private GBRadioButton radioAdressliste;
        private GBRadioButton radioAuftragsliste;
        private GBComboBoxAdressliste comboAdresslisten;
        private GBComboBoxAuftragsliste comboAuftragslisten;
        private AdressTypenCheckComboBox comboAdresstypen;
        private CheckEdit checkEditAdressenEinzeln;
        private LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem7;
        private EmptySpaceItem emptySpaceItem1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Holds the EinzelAusgabe value between loads. The constructor's initializer delegate
        /// updates it, and the Settings setter replaces it.
        /// </summary>
        private SerienbriefeSettings settings = new SerienbriefeSettings();

        public override object Settings
        {
            // Copies base.Settings into the field, then returns a new SerienbriefeSettings object
            // built from base.Settings and EinzelAusgabe rather than returning the field itself.
            get
            {
                this.settings.Settings = base.Settings;
                return new SerienbriefeSettings
                {
                    Settings = base.Settings,
                    EinzelAusgabe = this.settings.EinzelAusgabe
                };
            }
            set
            {
                // A SerienbriefeSettings value replaces the field and hands its inner Settings to
                // the base. Any other value goes to the base unchanged, and the previous
                // EinzelAusgabe is kept.
                if (value is SerienbriefeSettings)
                {
                    this.settings = (SerienbriefeSettings)value;
                    base.Settings = this.settings.Settings;
                }
                else
                {
                    base.Settings = value;
                }
                // A null EinzelAusgabe leaves the check box as it is.
                if (this.settings.EinzelAusgabe.HasValue)
                {
                    this.checkEditAdressenEinzeln.Checked = this.settings.EinzelAusgabe.Value;
                }
            }
        }

        public GBSerienbriefe()
        {
            this.InitializeComponent();
            // Templates are listed from the relative folder Serienbrief\ with the pattern *.rtf.
            // CreateRTFParser reuses Pfad as the first part of the search path.
            this.comboVorlagen.Pfad = @"Serienbrief\";
            this.comboVorlagen.Suchmuster = "*.rtf";
            // The delegate stores each bool? it receives from the check box in
            // settings.EinzelAusgabe, so the Settings getter returns what the user last chose.
            new BaseEditStandardSettingInitializer<bool?>(this.checkEditAdressenEinzeln, delegate (bool? einzelAusgabe) {
                this.settings.EinzelAusgabe = einzelAusgabe;
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GBSerienbriefe));
            ColumnDefinition columnDefinition1 = new ColumnDefinition();
            ColumnDefinition columnDefinition2 = new ColumnDefinition();
            RowDefinition rowDefinition1 = new RowDefinition();
            RowDefinition rowDefinition2 = new RowDefinition();
            RowDefinition rowDefinition3 = new RowDefinition();
            this.comboVorlagen = new GBComboBoxVorlage();
            this.comboAdresstypen = new AdressTypenCheckComboBox();
            this.comboAuftragslisten = new GBComboBoxAuftragsliste();
            this.comboAdresslisten = new GBComboBoxAdressliste();
            this.radioAuftragsliste = new GBRadioButton();
            this.layoutControl1 = new LayoutControl();
            this.checkEditAdressenEinzeln = new CheckEdit();
            this.radioAdressliste = new GBRadioButton();
            this.Root = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItem6 = new LayoutControlItem();
            this.layoutControlItem7 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            ((ISupportInitialize)this.radioAuftragsliste.Properties).BeginInit();
            ((ISupportInitialize)this.layoutControl1).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)this.checkEditAdressenEinzeln.Properties).BeginInit();
            ((ISupportInitialize)this.radioAdressliste.Properties).BeginInit();
            ((ISupportInitialize)this.Root).BeginInit();
            ((ISupportInitialize)this.layoutControlItem1).BeginInit();
            ((ISupportInitialize)this.layoutControlItem2).BeginInit();
            ((ISupportInitialize)this.layoutControlGroup1).BeginInit();
            ((ISupportInitialize)this.layoutControlItem3).BeginInit();
            ((ISupportInitialize)this.layoutControlItem4).BeginInit();
            ((ISupportInitialize)this.layoutControlItem5).BeginInit();
            ((ISupportInitialize)this.layoutControlItem6).BeginInit();
            ((ISupportInitialize)this.layoutControlItem7).BeginInit();
            ((ISupportInitialize)this.emptySpaceItem1).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonVorlage
            // 
            resources.ApplyResources(this.ButtonVorlage, "ButtonVorlage");
            this.ButtonVorlage.Click += new EventHandler(this.ButtonVorlage_Click);
            // 
            // ButtonAnsicht
            // 
            this.ButtonAnsicht.Appearance.Options.UseTextOptions = true;
            this.ButtonAnsicht.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ButtonAnsicht.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ButtonAnsicht.ImageOptions.Image = (Image)resources.GetObject("ButtonAnsicht.ImageOptions.Image");
            resources.ApplyResources(this.ButtonAnsicht, "ButtonAnsicht");
            // 
            // ButtonClose
            // 
            this.ButtonClose.Appearance.Options.UseTextOptions = true;
            this.ButtonClose.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ButtonClose.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.ButtonClose, "ButtonClose");
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Appearance.Options.UseTextOptions = true;
            this.ButtonPrint.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ButtonPrint.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ButtonPrint.ImageOptions.Image = (Image)resources.GetObject("ButtonPrint.ImageOptions.Image");
            resources.ApplyResources(this.ButtonPrint, "ButtonPrint");
            // 
            // comboVorlagen
            // 
            this.comboVorlagen.AllowNewValue = false;
            resources.ApplyResources(this.comboVorlagen, "comboVorlagen");
            this.comboVorlagen.Name = "comboVorlagen";
            this.comboVorlagen.SelectedValueChanged += new EventHandler(this.comboVorlagen_SelectedValueChanged);
            // 
            // comboAdresstypen
            // 
            this.comboAdresstypen.DropDownHeigth = 15;
            this.comboAdresstypen.DropDownWidth = 0;
            resources.ApplyResources(this.comboAdresstypen, "comboAdresstypen");
            this.comboAdresstypen.Name = "comboAdresstypen";
            this.comboAdresstypen.OhneGemarkungsAdresstypen = true;
            // 
            // comboAuftragslisten
            // 
            resources.ApplyResources(this.comboAuftragslisten, "comboAuftragslisten");
            this.comboAuftragslisten.Name = "comboAuftragslisten";
            this.comboAuftragslisten.Typ = "Auftragsliste";
            // 
            // comboAdresslisten
            // 
            resources.ApplyResources(this.comboAdresslisten, "comboAdresslisten");
            this.comboAdresslisten.Name = "comboAdresslisten";
            this.comboAdresslisten.Typ = "Adressliste";
            // 
            // radioAuftragsliste
            // 
            resources.ApplyResources(this.radioAuftragsliste, "radioAuftragsliste");
            this.radioAuftragsliste.Name = "radioAuftragsliste";
            this.radioAuftragsliste.Properties.Caption = resources.GetString("radioAuftragsliste.Properties.Caption");
            this.radioAuftragsliste.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioAuftragsliste.StyleController = this.layoutControl1;
            this.radioAuftragsliste.CheckedChanged += new EventHandler(this.radioAuftragsliste_CheckedChanged);
            // 
            // layoutControl1
            // 
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Controls.Add(this.comboAdresstypen);
            this.layoutControl1.Controls.Add(this.comboAuftragslisten);
            this.layoutControl1.Controls.Add(this.checkEditAdressenEinzeln);
            this.layoutControl1.Controls.Add(this.comboAdresslisten);
            this.layoutControl1.Controls.Add(this.radioAuftragsliste);
            this.layoutControl1.Controls.Add(this.comboVorlagen);
            this.layoutControl1.Controls.Add(this.radioAdressliste);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1305, 266, 650, 400);
            this.layoutControl1.Root = this.Root;
            // 
            // checkEditAdressenEinzeln
            // 
            resources.ApplyResources(this.checkEditAdressenEinzeln, "checkEditAdressenEinzeln");
            this.checkEditAdressenEinzeln.Name = "checkEditAdressenEinzeln";
            this.checkEditAdressenEinzeln.Properties.Caption = resources.GetString("checkEditAdressenEinzeln.Properties.Caption");
            this.checkEditAdressenEinzeln.StyleController = this.layoutControl1;
            // 
            // radioAdressliste
            // 
            resources.ApplyResources(this.radioAdressliste, "radioAdressliste");
            this.radioAdressliste.Name = "radioAdressliste";
            this.radioAdressliste.Properties.Caption = resources.GetString("radioAdressliste.Properties.Caption");
            this.radioAdressliste.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioAdressliste.StyleController = this.layoutControl1;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new BaseLayoutItem[] {
                this.layoutControlItem1,
                this.layoutControlItem2,
                this.layoutControlGroup1,
                this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new Size(1196, 160);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.comboVorlagen;
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(571, 24);
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.TextSize = new Size(53, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.checkEditAdressenEinzeln;
            this.layoutControlItem2.Location = new Point(571, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(605, 24);
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                this.layoutControlItem3,
                this.layoutControlItem4,
                this.layoutControlItem5,
                this.layoutControlItem6,
                this.layoutControlItem7});
            this.layoutControlGroup1.LayoutMode = LayoutMode.Table;
            this.layoutControlGroup1.Location = new Point(0, 24);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            columnDefinition1.SizeType = SizeType.Absolute;
            columnDefinition1.Width = 90D;
            columnDefinition2.SizeType = SizeType.Absolute;
            columnDefinition2.Width = 484D;
            this.layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new ColumnDefinition[] {
                columnDefinition1,
                columnDefinition2});
            rowDefinition1.Height = 100D;
            rowDefinition1.SizeType = SizeType.Percent;
            rowDefinition2.Height = 100D;
            rowDefinition2.SizeType = SizeType.Percent;
            rowDefinition3.Height = 24D;
            rowDefinition3.SizeType = SizeType.AutoSize;
            this.layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new RowDefinition[] {
                rowDefinition1,
                rowDefinition2,
                rowDefinition3});
            this.layoutControlGroup1.Size = new Size(598, 116);
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.radioAdressliste;
            this.layoutControlItem3.Location = new Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(90, 25);
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.comboAdresslisten;
            this.layoutControlItem4.Location = new Point(90, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem4.Size = new Size(484, 25);
            this.layoutControlItem4.TextSize = new Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.radioAuftragsliste;
            this.layoutControlItem5.Location = new Point(0, 25);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem5.Size = new Size(90, 25);
            this.layoutControlItem5.TextSize = new Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.comboAuftragslisten;
            this.layoutControlItem6.Location = new Point(90, 25);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem6.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem6.Size = new Size(484, 25);
            this.layoutControlItem6.TextSize = new Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.comboAdresstypen;
            this.layoutControlItem7.Location = new Point(0, 50);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.OptionsTableLayoutItem.ColumnSpan = 2;
            this.layoutControlItem7.OptionsTableLayoutItem.RowIndex = 2;
            this.layoutControlItem7.Size = new Size(574, 24);
            resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
            this.layoutControlItem7.TextSize = new Size(53, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(598, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.OptionsTableLayoutItem.ColumnSpan = 2;
            this.emptySpaceItem1.OptionsTableLayoutItem.RowIndex = 2;
            this.emptySpaceItem1.Size = new Size(578, 116);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // GBSerienbriefe
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "GBSerienbriefe";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.ButtonClose, 0);
            this.Controls.SetChildIndex(this.ButtonAnsicht, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.ButtonVorlage, 0);
            this.Controls.SetChildIndex(this.layoutControl1, 0);
            ((ISupportInitialize)this.radioAuftragsliste.Properties).EndInit();
            ((ISupportInitialize)this.layoutControl1).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)this.checkEditAdressenEinzeln.Properties).EndInit();
            ((ISupportInitialize)this.radioAdressliste.Properties).EndInit();
            ((ISupportInitialize)this.Root).EndInit();
            ((ISupportInitialize)this.layoutControlItem1).EndInit();
            ((ISupportInitialize)this.layoutControlItem2).EndInit();
            ((ISupportInitialize)this.layoutControlGroup1).EndInit();
            ((ISupportInitialize)this.layoutControlItem3).EndInit();
            ((ISupportInitialize)this.layoutControlItem4).EndInit();
            ((ISupportInitialize)this.layoutControlItem5).EndInit();
            ((ISupportInitialize)this.layoutControlItem6).EndInit();
            ((ISupportInitialize)this.layoutControlItem7).EndInit();
            ((ISupportInitialize)this.emptySpaceItem1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Only radioAuftragsliste raises this handler. It enables the address-list combo from
        /// radioAdressliste, and both the order-list and address-type combos from
        /// radioAuftragsliste.
        /// </summary>
        private void radioAuftragsliste_CheckedChanged(object sender, EventArgs e)
        {
            this.comboAdresslisten.Enabled = this.radioAdressliste.Checked;
            this.comboAuftragslisten.Enabled = this.radioAuftragsliste.Checked;
            this.comboAdresstypen.Enabled = this.radioAuftragsliste.Checked;
        }

        private void comboVorlagen_SelectedValueChanged(object sender, EventArgs e)
        {
            // When no DateiInformation is selected, the Vorlage button keeps its current enabled
            // state.
            if (this.comboVorlagen.SelectedItem is FileListComboBox.DateiInformation dateiInformation)
            {
                this.ButtonVorlage.Enabled = DokumentenManagement.IsFileAccessible(dateiInformation.Datei);
            }
        }

        private void ButtonVorlage_Click(object sender, EventArgs e)
        {
            // Checks the index before casting SelectedItem. With no selection it shows an error
            // instead of opening a template.
            if (this.comboVorlagen.SelectedIndex > -1)
            {
                string datei = ((FileListComboBox.DateiInformation)this.comboVorlagen.SelectedItem).Datei;
                this.openVorlage(datei);
            }
            else
            {
                base.ErrorMessage(ml.ml_string(0x991, "Keine Vorlage angegeben."));
            }
        }

        private bool IsVorlageAusgewählt()
        {
            if (this.comboVorlagen.SelectedIndex == -1)
            {
                base.ErrorMessage(ml.ml_string(0x992, "Sie haben keine Vorlage ausgewählt."));
                return false;
            }
            return true;
        }

        private bool IsAdressListeAusgewählt()
        {
            if (this.radioAdressliste.Checked && (this.comboAdresslisten.SelectedIndex == -1))
            {
                base.ErrorMessage(ml.ml_string(0x993, "Keine Adressliste angegeben"));
                return false;
            }
            return true;
        }

        private bool IsAuftragsListeAusgewählt()
        {
            if (this.radioAuftragsliste.Checked && (this.comboAuftragslisten.SelectedIndex == -1))
            {
                base.ErrorMessage(ml.ml_string(0x995, "Keine Auftragsliste angegeben"));
                return false;
            }
            return true;
        }

        private bool IsAdresstypAusgewählt()
        {
            // An empty Value string means no address type is checked.
            if (this.comboAdresstypen.Value.ToString() == string.Empty)
            {
                base.ErrorMessage(ml.ml_string(0x996, "Mindestens einen Adresstyp angeben"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when a check failed. The base checks run first. Because of
        /// short-circuiting, only the first failing check shows its message. Example: a template is
        /// chosen, the order-list radio is on and no order list is picked, so
        /// IsAuftragsListeAusgewählt reports the error, IsAdresstypAusgewählt is skipped, and the
        /// method returns true.
        /// </summary>
        public override bool CheckAll()
        {
            bool checkFailed = base.CheckAll();
            if (!checkFailed)
            {
                checkFailed = (!this.IsVorlageAusgewählt() || !this.IsAdressListeAusgewählt() || (this.radioAuftragsliste.Checked && (!this.IsAuftragsListeAusgewählt() || !this.IsAdresstypAusgewählt()))) ? true : false;
            }
            return checkFailed;
        }

        protected override void DoPrint(bool voransicht)
        {
            // Generation runs only when CheckAll reports no failure.
            if (!this.CheckAll())
            {
                base.DoPrint(voransicht);
                try
                {
                    // The finally block reloads the DruckController and hides the wait view even
                    // if building or generating throws.
                    global::VELVORA.Core.Forms.Views.WaitView.WaitController.Show("Serienbriefe", "Generieren...", null);
                    ContainerBuilder builder = new ContainerBuilder();
                    SerienbriefModule module = this.CreateModule(voransicht);
                    builder.RegisterModule(module);
                    // The container is disposed right after Generate, so the objects it resolves
                    // live only for this one print run.
                    using (Autofac.IContainer container = builder.Build(ContainerBuildOptions.None))
                    {
                        container.Resolve<ISerienbriefGenerator>().Generate();
                    }
                }
                finally
                {
                    GEObüroMain.gbform.DruckController.Load();
                    global::VELVORA.Core.Forms.Views.WaitView.WaitController.Hide();
                }
            }
        }

        /// <summary>
        /// Reads the current selections. Address types, order IDs and address IDs are passed as
        /// delegates, so their values are read when the generator calls them, not here. Spaces in
        /// the address types become commas, so "A B" turns into "A,B". The RtfFileName cast relies
        /// on CheckAll having confirmed that a template is selected.
        /// </summary>
        private SerienbriefModule CreateModule(bool voransicht)
        {
            return new SerienbriefModule {
                AdressListenAusgabeAktiv = this.radioAdressliste.Checked,
                DatenFileName = Path.Combine(GEObüroMain.TempVerzeichnis, "serienbriefAdressen.dat"),
                RtfFileName = ((FileListComboBox.DateiInformation)this.comboVorlagen.SelectedItem).Datei,
                Voransicht = voransicht,
                CreateRtfParser = new Func<bool, ISchriftverkehrsParser>(this.CreateRTFParser),
                Adresstypen = () => this.comboAdresstypen.Value.Replace(" ", ","),
                SelectAuftragsIds = () => this.comboAuftragslisten.GetSelectAuftragsIDs(),
                SelectAdressIds = () => this.comboAdresslisten.GetSelectAdressIDs(),
                EinzelAusgabe = this.checkEditAdressenEinzeln.Checked
            };
        }

        /// <summary>
        /// Sets the date to today. The search path joins the combo's folder and the configured
        /// template path with ';', for example "Serienbrief\;" followed by the Vorlagenpfad.
        /// </summary>
        private GBSchriftverkehrAssistent CreateRTFParser(bool nurAdressen)
        {
            GBSchriftverkehrAssistent assistent = this.getNewSchriftverkehrsAssistent(nurAdressen);
            assistent.Datum = DateTime.Today;
            assistent.Suchpfad = this.comboVorlagen.Pfad + ';' + GEObüroMain.GBEinstellungen.Vorlagenpfad;
            return assistent;
        }
    }
}
