namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    partial class AuftragNeuAuftrag
    {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        private string NextNummer;
        private string Increment;

        private VELVORA.Core.Forms.GBPanel panel1;
        private GBLabel gbLabel8;
        private VELVORA.GEObüro.Wizards.FlurstückListe Flurstücke;
        private VELVORA.Core.Forms.GBPanel panel3;
        private GBLabel label1;
        private GBLabel gbLabel1;
        private VELVORA.GEObüro.Controls.PathEdit Technikpfad;
        private GBLabel label8;
        private GBMultiLineTextBox Bemerkung;
        private GBLabel gbLabel7;
        private GBMultiLineTextBox Betreff;
        private GBLabel gbLabel10;
        private VELVORA.Core.Forms.Controls.GBCurrencyTextBox Bodenwert;
        private GBLabel gbLabel6;
        private VELVORA.Core.Forms.Controls.GBCurrencyTextBox Gebäudewert;
        private GBLabel gbLabel4;
        private VELVORA.Core.Forms.Controls.GBTextBox Lage;
        private GBLabel gbLabel3;
        private VELVORA.Core.Forms.Controls.GBTextBox Objekt;
        private GBLabel gbLabel2;

        private VELVORA.GEObüro.Windows.Forms.Controls.TypComboBox Projekt;
        private VELVORA.Core.Forms.Controls.GBTextBox Nummer;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAuftragsart Auftragsart;
        private GBLabel gbLabel13;
        private VELVORA.Core.Forms.GBDateTimePicker Datum;
        private GBLabel label3;
        private VELVORA.Core.Forms.Controls.GBSplitter splitter2;
        private GBLabel gbLabel5;
        private VELVORA.Core.Forms.Controls.GBButton btnNächste;
        private VELVORA.Core.Forms.Controls.GBButton btnVorhanden;
        private GBComboBoxMitarbeiter Mitarbeiter_verantwortlich;
        private GBLabel gbLabel9;
        private VELVORA.Core.Forms.Controls.GBSplitter gbSplitter1;
        private GBGroupBox groupBoxZusAuftragsdaten;
        private GBAuftragUserdaten AuftragUserdaten;
        private CustomTextEditControl textEditHochwert;
        private CustomTextEditControl textEditRechtswert;
        private GBLabel gbLabelHochwert;
        private GBLabel gbLabel1Rechtswert;
        private VELVORA.Core.Forms.GoogleDropDownButton dropDownButtonVisualisierung;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuftragNeuAuftrag));
            this.panel1 = new VELVORA.Core.Forms.GBPanel();
            this.Bodenwert = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
            this.btnVorhanden = new VELVORA.Core.Forms.Controls.GBButton();
            this.Flurstücke = new VELVORA.GEObüro.Wizards.FlurstückListe();
            this.label1 = new GBLabel();
            this.gbLabel6 = new GBLabel();
            this.gbLabel8 = new GBLabel();
            this.panel3 = new VELVORA.Core.Forms.GBPanel();
            this.dropDownButtonVisualisierung = new VELVORA.Core.Forms.GoogleDropDownButton();
            this.gbLabelHochwert = new GBLabel();
            this.gbLabel1Rechtswert = new GBLabel();
            this.textEditHochwert = new VELVORA.GEObüro.Windows.Forms.Controls.CustomTextEditControl();
            this.textEditRechtswert = new VELVORA.GEObüro.Windows.Forms.Controls.CustomTextEditControl();
            this.Mitarbeiter_verantwortlich = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxMitarbeiter();
            this.gbLabel9 = new GBLabel();
            this.gbLabel1 = new GBLabel();
            this.Projekt = new VELVORA.GEObüro.Windows.Forms.Controls.TypComboBox();
            this.btnNächste = new VELVORA.Core.Forms.Controls.GBButton();
            this.Technikpfad = new VELVORA.GEObüro.Controls.PathEdit();
            this.label8 = new GBLabel();
            this.Bemerkung = new GBMultiLineTextBox();
            this.gbLabel7 = new GBLabel();
            this.Betreff = new GBMultiLineTextBox();
            this.gbLabel10 = new GBLabel();
            this.Gebäudewert = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
            this.gbLabel4 = new GBLabel();
            this.Lage = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.gbLabel3 = new GBLabel();
            this.Objekt = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.gbLabel2 = new GBLabel();
            this.Nummer = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.gbLabel5 = new GBLabel();
            this.Auftragsart = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAuftragsart();
            this.gbLabel13 = new GBLabel();
            this.Datum = new VELVORA.Core.Forms.GBDateTimePicker();
            this.label3 = new GBLabel();
            this.splitter2 = new VELVORA.Core.Forms.Controls.GBSplitter();
            this.gbSplitter1 = new VELVORA.Core.Forms.Controls.GBSplitter();
            this.groupBoxZusAuftragsdaten = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.SchrittIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel3)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditHochwert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditRechtswert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxZusAuftragsdaten)).BeginInit();
            this.SuspendLayout();
            // 
            // Schrittname
            // 
            this.Schrittname.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("Schrittname.Appearance.Font")));
            this.Schrittname.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("Schrittname.Appearance.ForeColor")));
            this.Schrittname.Appearance.Options.UseFont = true;
            this.Schrittname.Appearance.Options.UseForeColor = true;
            this.Schrittname.Appearance.Options.UseTextOptions = true;
            this.Schrittname.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.Schrittname.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.Schrittname, "Schrittname");
            // 
            // SchrittIcon
            // 
            resources.ApplyResources(this.SchrittIcon, "SchrittIcon");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Bodenwert);
            this.panel1.Controls.Add(this.btnVorhanden);
            this.panel1.Controls.Add(this.Flurstücke);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.gbLabel6);
            this.panel1.Controls.Add(this.gbLabel8);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // Bodenwert
            // 
            resources.ApplyResources(this.Bodenwert, "Bodenwert");
            this.Bodenwert.BackColor = System.Drawing.SystemColors.Window;
            this.Bodenwert.Name = "Bodenwert";
            this.Bodenwert.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.Bodenwert.Enter += new System.EventHandler(this.Bodenwert_Enter);
            // 
            // btnVorhanden
            // 
            resources.ApplyResources(this.btnVorhanden, "btnVorhanden");
            this.btnVorhanden.Appearance.Options.UseTextOptions = true;
            this.btnVorhanden.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.btnVorhanden.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnVorhanden.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnVorhanden.ImageOptions.Image")));
            this.btnVorhanden.Name = "btnVorhanden";
            this.btnVorhanden.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnVorhanden.UseVisualStyleBackColor = false;
            this.btnVorhanden.Click += new System.EventHandler(this.btnVorhanden_Click);
            // 
            // Flurstücke
            // 
            resources.ApplyResources(this.Flurstücke, "Flurstücke");
            this.Flurstücke.EnableAnsichten = false;
            this.Flurstücke.Name = "Flurstücke";
            this.Flurstücke.Selected += new VELVORA.Core.Forms.Controls.SelectEventHandler(this.Elem_Selected);
            this.Flurstücke.Load += new System.EventHandler(this.Flurstücke_Load);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Appearance.Options.UseTextOptions = true;
            this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.label1.Name = "label1";
            // 
            // gbLabel6
            // 
            resources.ApplyResources(this.gbLabel6, "gbLabel6");
            this.gbLabel6.Name = "gbLabel6";
            // 
            // gbLabel8
            // 
            resources.ApplyResources(this.gbLabel8, "gbLabel8");
            this.gbLabel8.Name = "gbLabel8";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dropDownButtonVisualisierung);
            this.panel3.Controls.Add(this.gbLabelHochwert);
            this.panel3.Controls.Add(this.gbLabel1Rechtswert);
            this.panel3.Controls.Add(this.textEditHochwert);
            this.panel3.Controls.Add(this.textEditRechtswert);
            this.panel3.Controls.Add(this.Mitarbeiter_verantwortlich);
            this.panel3.Controls.Add(this.gbLabel9);
            this.panel3.Controls.Add(this.gbLabel1);
            this.panel3.Controls.Add(this.Projekt);
            this.panel3.Controls.Add(this.btnNächste);
            this.panel3.Controls.Add(this.Technikpfad);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.Bemerkung);
            this.panel3.Controls.Add(this.gbLabel7);
            this.panel3.Controls.Add(this.Betreff);
            this.panel3.Controls.Add(this.gbLabel10);
            this.panel3.Controls.Add(this.Gebäudewert);
            this.panel3.Controls.Add(this.gbLabel4);
            this.panel3.Controls.Add(this.Lage);
            this.panel3.Controls.Add(this.gbLabel3);
            this.panel3.Controls.Add(this.Objekt);
            this.panel3.Controls.Add(this.gbLabel2);
            this.panel3.Controls.Add(this.Nummer);
            this.panel3.Controls.Add(this.gbLabel5);
            this.panel3.Controls.Add(this.Auftragsart);
            this.panel3.Controls.Add(this.gbLabel13);
            this.panel3.Controls.Add(this.Datum);
            this.panel3.Controls.Add(this.label3);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // dropDownButtonVisualisierung
            // 
            this.dropDownButtonVisualisierung.ActAsDropDown = false;
            resources.ApplyResources(this.dropDownButtonVisualisierung, "dropDownButtonVisualisierung");
            this.dropDownButtonVisualisierung.Controller = null;
            this.dropDownButtonVisualisierung.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.dropDownButtonVisualisierung.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("dropDownButtonVisualisierung.ImageOptions.Image")));
            this.dropDownButtonVisualisierung.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.dropDownButtonVisualisierung.Name = "dropDownButtonVisualisierung";
            // 
            // gbLabelHochwert
            // 
            resources.ApplyResources(this.gbLabelHochwert, "gbLabelHochwert");
            this.gbLabelHochwert.Name = "gbLabelHochwert";
            // 
            // gbLabel1Rechtswert
            // 
            resources.ApplyResources(this.gbLabel1Rechtswert, "gbLabel1Rechtswert");
            this.gbLabel1Rechtswert.Name = "gbLabel1Rechtswert";
            // 
            // textEditHochwert
            // 
            resources.ApplyResources(this.textEditHochwert, "textEditHochwert");
            this.textEditHochwert.DezimaltrennzeichenKorrigieren = true;
            this.textEditHochwert.Name = "textEditHochwert";
            this.textEditHochwert.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.textEditHochwert.Properties.Mask.EditMask = resources.GetString("textEditHochwert.Properties.Mask.EditMask");
            this.textEditHochwert.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditHochwert.Properties.Mask.MaskType")));
            this.textEditHochwert.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditHochwert.Properties.Mask.UseMaskAsDisplayFormat")));
            // 
            // textEditRechtswert
            // 
            resources.ApplyResources(this.textEditRechtswert, "textEditRechtswert");
            this.textEditRechtswert.DezimaltrennzeichenKorrigieren = true;
            this.textEditRechtswert.Name = "textEditRechtswert";
            this.textEditRechtswert.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.textEditRechtswert.Properties.Mask.EditMask = resources.GetString("textEditRechtswert.Properties.Mask.EditMask");
            this.textEditRechtswert.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditRechtswert.Properties.Mask.MaskType")));
            this.textEditRechtswert.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("textEditRechtswert.Properties.Mask.ShowPlaceHolders")));
            this.textEditRechtswert.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditRechtswert.Properties.Mask.UseMaskAsDisplayFormat")));
            // 
            // Mitarbeiter_verantwortlich
            // 
            resources.ApplyResources(this.Mitarbeiter_verantwortlich, "Mitarbeiter_verantwortlich");
            this.Mitarbeiter_verantwortlich.FirmaFilterActive = false;
            this.Mitarbeiter_verantwortlich.Name = "Mitarbeiter_verantwortlich";
            // 
            // gbLabel9
            // 
            resources.ApplyResources(this.gbLabel9, "gbLabel9");
            this.gbLabel9.Name = "gbLabel9";
            // 
            // gbLabel1
            // 
            resources.ApplyResources(this.gbLabel1, "gbLabel1");
            this.gbLabel1.Name = "gbLabel1";
            // 
            // Projekt
            // 
            resources.ApplyResources(this.Projekt, "Projekt");
            this.Projekt.BackColor = System.Drawing.SystemColors.Window;
            this.Projekt.Name = "Projekt";
            this.Projekt.ShowColor = false;
            this.Projekt.Typ = "Projekt";
            // 
            // btnNächste
            // 
            this.btnNächste.Appearance.Options.UseTextOptions = true;
            this.btnNächste.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnNächste.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnNächste.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNächste.ImageOptions.Image")));
            this.btnNächste.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            resources.ApplyResources(this.btnNächste, "btnNächste");
            this.btnNächste.Name = "btnNächste";
            this.btnNächste.UseVisualStyleBackColor = false;
            this.btnNächste.Click += new System.EventHandler(this.btnNächste_Click);
            // 
            // Technikpfad
            // 
            this.Technikpfad.AllowDrop = true;
            resources.ApplyResources(this.Technikpfad, "Technikpfad");
            this.Technikpfad.Name = "Technikpfad";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // Bemerkung
            // 
            resources.ApplyResources(this.Bemerkung, "Bemerkung");
            this.Bemerkung.BackColor = System.Drawing.SystemColors.Window;
            this.Bemerkung.Name = "Bemerkung";
            this.Bemerkung.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel7
            // 
            resources.ApplyResources(this.gbLabel7, "gbLabel7");
            this.gbLabel7.Name = "gbLabel7";
            // 
            // Betreff
            // 
            resources.ApplyResources(this.Betreff, "Betreff");
            this.Betreff.BackColor = System.Drawing.SystemColors.Window;
            this.Betreff.Name = "Betreff";
            this.Betreff.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel10
            // 
            resources.ApplyResources(this.gbLabel10, "gbLabel10");
            this.gbLabel10.Name = "gbLabel10";
            // 
            // Gebäudewert
            // 
            this.Gebäudewert.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.Gebäudewert, "Gebäudewert");
            this.Gebäudewert.Name = "Gebäudewert";
            this.Gebäudewert.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel4
            // 
            resources.ApplyResources(this.gbLabel4, "gbLabel4");
            this.gbLabel4.Name = "gbLabel4";
            // 
            // Lage
            // 
            resources.ApplyResources(this.Lage, "Lage");
            this.Lage.BackColor = System.Drawing.SystemColors.Window;
            this.Lage.Name = "Lage";
            this.Lage.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel3
            // 
            resources.ApplyResources(this.gbLabel3, "gbLabel3");
            this.gbLabel3.Name = "gbLabel3";
            // 
            // Objekt
            // 
            resources.ApplyResources(this.Objekt, ObjektName);
            this.Objekt.BackColor = System.Drawing.SystemColors.Window;
            this.Objekt.Name = ObjektName;
            this.Objekt.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel2
            // 
            resources.ApplyResources(this.gbLabel2, "gbLabel2");
            this.gbLabel2.Name = "gbLabel2";
            // 
            // Nummer
            // 
            this.Nummer.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.Nummer, "Nummer");
            this.Nummer.Name = "Nummer";
            this.Nummer.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel5
            // 
            resources.ApplyResources(this.gbLabel5, "gbLabel5");
            this.gbLabel5.Name = "gbLabel5";
            // 
            // Auftragsart
            // 
            resources.ApplyResources(this.Auftragsart, "Auftragsart");
            this.Auftragsart.BackColor = System.Drawing.SystemColors.Window;
            this.Auftragsart.Name = "Auftragsart";
            this.Auftragsart.Typ = "Auftragsart";
            this.Auftragsart.Leave += new System.EventHandler(this.Auftragsart_Leave);
            // 
            // gbLabel13
            // 
            resources.ApplyResources(this.gbLabel13, "gbLabel13");
            this.gbLabel13.Name = "gbLabel13";
            // 
            // Datum
            // 
            resources.ApplyResources(this.Datum, "Datum");
            this.Datum.Name = "Datum";
            this.Datum.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // splitter2
            // 
            this.splitter2.ControlToHide = this.panel1;
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // gbSplitter1
            // 
            this.gbSplitter1.ControlToHide = this.groupBoxZusAuftragsdaten;
            resources.ApplyResources(this.gbSplitter1, "gbSplitter1");
            this.gbSplitter1.Name = "gbSplitter1";
            this.gbSplitter1.TabStop = false;
            // 
            // groupBoxZusAuftragsdaten
            // 
            resources.ApplyResources(this.groupBoxZusAuftragsdaten, "groupBoxZusAuftragsdaten");
            this.groupBoxZusAuftragsdaten.Name = "groupBoxZusAuftragsdaten";
            // 
            // AuftragNeuAuftrag
            // 
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.gbSplitter1);
            this.Controls.Add(this.groupBoxZusAuftragsdaten);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel1);
            this.Name = "AuftragNeuAuftrag";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.splitter2, 0);
            this.Controls.SetChildIndex(this.groupBoxZusAuftragsdaten, 0);
            this.Controls.SetChildIndex(this.gbSplitter1, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SchrittIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel3)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditHochwert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditRechtswert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxZusAuftragsdaten)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion
    }
}
