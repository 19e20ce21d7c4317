/*
 * A modal dialog for choosing holidays: the user ticks named holidays and can enter up to three
 * extra ones, each as a name with a date. The constructor fills some gray labels with this year's
 * date for the holiday named by the neighbouring checkbox. ResultArray walks the whole control
 * tree and turns every checked checkbox into a Feiertag. It then appends the free entries.
 * SetSelectedFeiertage does the reverse. Checkbox captions are the only link between the UI and
 * Feiertag names, so a caption that does not match a known name breaks both directions.
 */
using System;
using System.Collections;

using System.Windows.Forms;


namespace VELVORA.GEObüro.Windows.Forms
{
    public class FormFeiertage : VELVORA.Core.Forms.ModalForm
    {
        private GEObüro.Windows.Forms.Controls.GBGroupBox groupBox1;
        private VELVORA.Core.Forms.Controls.GBCheckBox chk1Weihnachtstag;
        private VELVORA.Core.Forms.Controls.GBCheckBox chk2Weihnachtstag;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkEinheit;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkPfingstmontag;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkChristiHimmelfahrt;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkTagderArbeit;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkOstermontag;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkKarfreitag;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkNeujahr;
        private GEObüro.Windows.Forms.Controls.GBGroupBox groupBox2;
        private GEObüro.Windows.Forms.Controls.GBLabel label2;
        private GEObüro.Windows.Forms.Controls.GBLabel label3;
        private GEObüro.Windows.Forms.Controls.GBLabel label4;
        private GEObüro.Windows.Forms.Controls.GBLabel label5;
        private GEObüro.Windows.Forms.Controls.GBLabel label6;
        private GEObüro.Windows.Forms.Controls.GBLabel label7;
        private GEObüro.Windows.Forms.Controls.GBLabel label8;
        private GEObüro.Windows.Forms.Controls.GBLabel label10;
        private GEObüro.Windows.Forms.Controls.GBLabel label11;
        private GEObüro.Windows.Forms.Controls.GBLabel label13;
        private GEObüro.Windows.Forms.Controls.GBLabel label14;
        private GEObüro.Windows.Forms.Controls.GBLabel label15;
        private GEObüro.Windows.Forms.Controls.GBLabel label16;
        private GEObüro.Windows.Forms.Controls.GBLabel label17;
        private GEObüro.Windows.Forms.Controls.GBLabel label18;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkAllerheiligen;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkReformationsfest;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkMariäHimmelfahrt;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkFronleichnam;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkKönige;
        /// <summary>
        /// datFrei1–3 pair with txtFrei1–3 by number; each pair is one slot for a holiday the user
        /// enters by hand.
        /// </summary>
        private VELVORA.Core.Forms.GBDateTimePicker datFrei1;
        private VELVORA.Core.Forms.GBDateTimePicker datFrei2;
        private VELVORA.Core.Forms.Controls.GBTextBox txtFrei1;
        private VELVORA.Core.Forms.Controls.GBTextBox txtFrei2;
        private VELVORA.Core.Forms.Controls.GBTextBox txtFrei3;
        private VELVORA.Core.Forms.GBDateTimePicker datFrei3;
        private VELVORA.Core.Forms.GBPanel panel2;
        private VELVORA.Core.Forms.Controls.GBButton btnAbbruch;
        private VELVORA.Core.Forms.Controls.GBButton gbButtonOk;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkRosenmontag;
        private GEObüro.Windows.Forms.Controls.GBLabel label12;
        private GEObüro.Windows.Forms.Controls.GBLabel label9;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkHeiligabend;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkSilvester;
        private GEObüro.Windows.Forms.Controls.GBLabel label1;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkOstersonntag;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkBettag;
        private GEObüro.Windows.Forms.Controls.GBLabel label19;
        private GEObüro.Windows.Forms.Controls.GBLabel label20;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkPfingstsonntag;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Output list shared by ResultArray and getSelectedFeiertage. ResultArray replaces it on
        /// each call, so getSelectedFeiertage must not run before it is set.
        /// </summary>
        private System.Collections.ArrayList fTage;
        private GEObüro.Windows.Forms.Controls.GBLabel label21;
        private GEObüro.Windows.Forms.Controls.GBLabel gbLabelFrauentag;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkWeltfrauentag;

        public FormFeiertage()
        {
            // Must come first: the date lookups below read checkbox captions that
            // InitializeComponent loads from resources.
            InitializeComponent();

            // Dates are computed once, for the year the form is opened in, and are not refreshed.
            // Each lookup passes the checkbox's localized caption as the holiday name.
            label3.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkKarfreitag.Text, DateTime.Today.Year).ToShortDateString();
            label1.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkOstersonntag.Text, DateTime.Today.Year).ToShortDateString();
            label4.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkOstermontag.Text, DateTime.Today.Year).ToShortDateString();
            label5.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkChristiHimmelfahrt.Text, DateTime.Today.Year).ToShortDateString();
            label20.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkPfingstsonntag.Text, DateTime.Today.Year).ToShortDateString();
            label6.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkPfingstmontag.Text, DateTime.Today.Year).ToShortDateString();
            label18.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkFronleichnam.Text, DateTime.Today.Year).ToShortDateString();
            label19.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkBettag.Text, DateTime.Today.Year).ToShortDateString();
            label21.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkRosenmontag.Text, DateTime.Today.Year).ToShortDateString();
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFeiertage));
            this.groupBox1 = new GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.label20 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.chkPfingstsonntag = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.label1 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.chkOstersonntag = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.label11 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label10 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label8 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label7 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label6 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label5 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label4 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label3 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label2 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.chk1Weihnachtstag = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chk2Weihnachtstag = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chkEinheit = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chkPfingstmontag = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chkChristiHimmelfahrt = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chkTagderArbeit = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chkOstermontag = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chkKarfreitag = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chkNeujahr = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.groupBox2 = new GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.gbLabelFrauentag = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.chkWeltfrauentag = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.label21 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.chkRosenmontag = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.datFrei3 = new VELVORA.Core.Forms.GBDateTimePicker();
            this.txtFrei3 = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.txtFrei2 = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.txtFrei1 = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.datFrei2 = new VELVORA.Core.Forms.GBDateTimePicker();
            this.datFrei1 = new VELVORA.Core.Forms.GBDateTimePicker();
            this.label19 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.chkBettag = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.label12 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label9 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.chkHeiligabend = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.label18 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label16 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label15 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label14 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.label13 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.chkAllerheiligen = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chkReformationsfest = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chkMariäHimmelfahrt = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chkFronleichnam = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chkKönige = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.chkSilvester = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.label17 = new GEObüro.Windows.Forms.Controls.GBLabel();
            this.panel2 = new VELVORA.Core.Forms.GBPanel();
            this.gbButtonOk = new VELVORA.Core.Forms.Controls.GBButton();
            this.btnAbbruch = new VELVORA.Core.Forms.Controls.GBButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPfingstsonntag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOstersonntag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk1Weihnachtstag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk2Weihnachtstag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEinheit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPfingstmontag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChristiHimmelfahrt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTagderArbeit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOstermontag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkKarfreitag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNeujahr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkWeltfrauentag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRosenmontag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBettag.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHeiligabend.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllerheiligen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReformationsfest.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMariäHimmelfahrt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFronleichnam.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkKönige.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSilvester.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.chkPfingstsonntag);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.chkOstersonntag);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.chk1Weihnachtstag);
            this.groupBox1.Controls.Add(this.chk2Weihnachtstag);
            this.groupBox1.Controls.Add(this.chkEinheit);
            this.groupBox1.Controls.Add(this.chkPfingstmontag);
            this.groupBox1.Controls.Add(this.chkChristiHimmelfahrt);
            this.groupBox1.Controls.Add(this.chkTagderArbeit);
            this.groupBox1.Controls.Add(this.chkOstermontag);
            this.groupBox1.Controls.Add(this.chkKarfreitag);
            this.groupBox1.Controls.Add(this.chkNeujahr);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label20.Appearance.Options.UseForeColor = true;
            this.label20.Name = "label20";
            // 
            // chkPfingstsonntag
            // 
            this.chkPfingstsonntag.Checked = false;
            resources.ApplyResources(this.chkPfingstsonntag, "chkPfingstsonntag");
            this.chkPfingstsonntag.Name = "chkPfingstsonntag";
            this.chkPfingstsonntag.Properties.Caption = resources.GetString("chkPfingstsonntag.Properties.Caption");
            this.chkPfingstsonntag.Properties.ValueGrayed = false;
            this.chkPfingstsonntag.ThreeState = false;
            this.chkPfingstsonntag.UseVisualStyleBackColor = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label1.Appearance.Options.UseForeColor = true;
            this.label1.Name = "label1";
            // 
            // chkOstersonntag
            // 
            this.chkOstersonntag.Checked = false;
            resources.ApplyResources(this.chkOstersonntag, "chkOstersonntag");
            this.chkOstersonntag.Name = "chkOstersonntag";
            this.chkOstersonntag.Properties.Caption = resources.GetString("chkOstersonntag.Properties.Caption");
            this.chkOstersonntag.Properties.ValueGrayed = false;
            this.chkOstersonntag.ThreeState = false;
            this.chkOstersonntag.UseVisualStyleBackColor = false;
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label11.Appearance.Options.UseForeColor = true;
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label10.Appearance.Options.UseForeColor = true;
            this.label10.Name = "label10";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label8.Appearance.Options.UseForeColor = true;
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label7.Appearance.Options.UseForeColor = true;
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label6.Appearance.Options.UseForeColor = true;
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label5.Appearance.Options.UseForeColor = true;
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label4.Appearance.Options.UseForeColor = true;
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label3.Appearance.Options.UseForeColor = true;
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label2.Appearance.Options.UseForeColor = true;
            this.label2.Name = "label2";
            // 
            // chk1Weihnachtstag
            // 
            this.chk1Weihnachtstag.Checked = false;
            resources.ApplyResources(this.chk1Weihnachtstag, "chk1Weihnachtstag");
            this.chk1Weihnachtstag.Name = "chk1Weihnachtstag";
            this.chk1Weihnachtstag.Properties.Caption = resources.GetString("chk1Weihnachtstag.Properties.Caption");
            this.chk1Weihnachtstag.Properties.ValueGrayed = false;
            this.chk1Weihnachtstag.ThreeState = false;
            this.chk1Weihnachtstag.UseVisualStyleBackColor = false;
            // 
            // chk2Weihnachtstag
            // 
            this.chk2Weihnachtstag.Checked = false;
            resources.ApplyResources(this.chk2Weihnachtstag, "chk2Weihnachtstag");
            this.chk2Weihnachtstag.Name = "chk2Weihnachtstag";
            this.chk2Weihnachtstag.Properties.Caption = resources.GetString("chk2Weihnachtstag.Properties.Caption");
            this.chk2Weihnachtstag.Properties.ValueGrayed = false;
            this.chk2Weihnachtstag.ThreeState = false;
            this.chk2Weihnachtstag.UseVisualStyleBackColor = false;
            // 
            // chkEinheit
            // 
            this.chkEinheit.Checked = false;
            resources.ApplyResources(this.chkEinheit, "chkEinheit");
            this.chkEinheit.Name = "chkEinheit";
            this.chkEinheit.Properties.Caption = resources.GetString("chkEinheit.Properties.Caption");
            this.chkEinheit.Properties.ValueGrayed = false;
            this.chkEinheit.ThreeState = false;
            this.chkEinheit.UseVisualStyleBackColor = false;
            // 
            // chkPfingstmontag
            // 
            this.chkPfingstmontag.Checked = false;
            resources.ApplyResources(this.chkPfingstmontag, "chkPfingstmontag");
            this.chkPfingstmontag.Name = "chkPfingstmontag";
            this.chkPfingstmontag.Properties.Caption = resources.GetString("chkPfingstmontag.Properties.Caption");
            this.chkPfingstmontag.Properties.ValueGrayed = false;
            this.chkPfingstmontag.ThreeState = false;
            this.chkPfingstmontag.UseVisualStyleBackColor = false;
            // 
            // chkChristiHimmelfahrt
            // 
            this.chkChristiHimmelfahrt.Checked = false;
            resources.ApplyResources(this.chkChristiHimmelfahrt, "chkChristiHimmelfahrt");
            this.chkChristiHimmelfahrt.Name = "chkChristiHimmelfahrt";
            this.chkChristiHimmelfahrt.Properties.Caption = resources.GetString("chkChristiHimmelfahrt.Properties.Caption");
            this.chkChristiHimmelfahrt.Properties.ValueGrayed = false;
            this.chkChristiHimmelfahrt.ThreeState = false;
            this.chkChristiHimmelfahrt.UseVisualStyleBackColor = false;
            // 
            // chkTagderArbeit
            // 
            this.chkTagderArbeit.Checked = false;
            resources.ApplyResources(this.chkTagderArbeit, "chkTagderArbeit");
            this.chkTagderArbeit.Name = "chkTagderArbeit";
            this.chkTagderArbeit.Properties.Caption = resources.GetString("chkTagderArbeit.Properties.Caption");
            this.chkTagderArbeit.Properties.ValueGrayed = false;
            this.chkTagderArbeit.ThreeState = false;
            this.chkTagderArbeit.UseVisualStyleBackColor = false;
            // 
            // chkOstermontag
            // 
            this.chkOstermontag.Checked = false;
            resources.ApplyResources(this.chkOstermontag, "chkOstermontag");
            this.chkOstermontag.Name = "chkOstermontag";
            this.chkOstermontag.Properties.Caption = resources.GetString("chkOstermontag.Properties.Caption");
            this.chkOstermontag.Properties.ValueGrayed = false;
            this.chkOstermontag.ThreeState = false;
            this.chkOstermontag.UseVisualStyleBackColor = false;
            // 
            // chkKarfreitag
            // 
            this.chkKarfreitag.Checked = false;
            resources.ApplyResources(this.chkKarfreitag, "chkKarfreitag");
            this.chkKarfreitag.Name = "chkKarfreitag";
            this.chkKarfreitag.Properties.Caption = resources.GetString("chkKarfreitag.Properties.Caption");
            this.chkKarfreitag.Properties.ValueGrayed = false;
            this.chkKarfreitag.ThreeState = false;
            this.chkKarfreitag.UseVisualStyleBackColor = false;
            // 
            // chkNeujahr
            // 
            this.chkNeujahr.Checked = false;
            resources.ApplyResources(this.chkNeujahr, "chkNeujahr");
            this.chkNeujahr.Name = "chkNeujahr";
            this.chkNeujahr.Properties.Caption = resources.GetString("chkNeujahr.Properties.Caption");
            this.chkNeujahr.Properties.ValueGrayed = false;
            this.chkNeujahr.ThreeState = false;
            this.chkNeujahr.UseVisualStyleBackColor = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gbLabelFrauentag);
            this.groupBox2.Controls.Add(this.chkWeltfrauentag);
            this.groupBox2.Controls.Add(this.label21);
            this.groupBox2.Controls.Add(this.chkRosenmontag);
            this.groupBox2.Controls.Add(this.datFrei3);
            this.groupBox2.Controls.Add(this.txtFrei3);
            this.groupBox2.Controls.Add(this.txtFrei2);
            this.groupBox2.Controls.Add(this.txtFrei1);
            this.groupBox2.Controls.Add(this.datFrei2);
            this.groupBox2.Controls.Add(this.datFrei1);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.chkBettag);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.chkHeiligabend);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.chkAllerheiligen);
            this.groupBox2.Controls.Add(this.chkReformationsfest);
            this.groupBox2.Controls.Add(this.chkMariäHimmelfahrt);
            this.groupBox2.Controls.Add(this.chkFronleichnam);
            this.groupBox2.Controls.Add(this.chkKönige);
            this.groupBox2.Controls.Add(this.chkSilvester);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            // 
            // gbLabelFrauentag
            // 
            resources.ApplyResources(this.gbLabelFrauentag, "gbLabelFrauentag");
            this.gbLabelFrauentag.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.gbLabelFrauentag.Appearance.Options.UseForeColor = true;
            this.gbLabelFrauentag.Name = "gbLabelFrauentag";
            // 
            // chkWeltfrauentag
            // 
            this.chkWeltfrauentag.Checked = false;
            resources.ApplyResources(this.chkWeltfrauentag, "chkWeltfrauentag");
            this.chkWeltfrauentag.Name = "chkWeltfrauentag";
            this.chkWeltfrauentag.Properties.Caption = resources.GetString("gbCheckBox1.Properties.Caption");
            this.chkWeltfrauentag.Properties.ValueGrayed = false;
            this.chkWeltfrauentag.ThreeState = false;
            this.chkWeltfrauentag.UseVisualStyleBackColor = false;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label21.Appearance.Options.UseForeColor = true;
            this.label21.Name = "label21";
            // 
            // chkRosenmontag
            // 
            this.chkRosenmontag.Checked = false;
            resources.ApplyResources(this.chkRosenmontag, "chkRosenmontag");
            this.chkRosenmontag.Name = "chkRosenmontag";
            this.chkRosenmontag.Properties.Caption = resources.GetString("chkRosenmontag.Properties.Caption");
            this.chkRosenmontag.Properties.ValueGrayed = false;
            this.chkRosenmontag.ThreeState = false;
            this.chkRosenmontag.UseVisualStyleBackColor = false;
            // 
            // datFrei3
            // 
            resources.ApplyResources(this.datFrei3, "datFrei3");
            this.datFrei3.Name = "datFrei3";
            // 
            // txtFrei3
            // 
            resources.ApplyResources(this.txtFrei3, "txtFrei3");
            this.txtFrei3.Name = "txtFrei3";
            this.txtFrei3.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // txtFrei2
            // 
            resources.ApplyResources(this.txtFrei2, "txtFrei2");
            this.txtFrei2.Name = "txtFrei2";
            this.txtFrei2.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // txtFrei1
            // 
            resources.ApplyResources(this.txtFrei1, "txtFrei1");
            this.txtFrei1.Name = "txtFrei1";
            this.txtFrei1.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // datFrei2
            // 
            resources.ApplyResources(this.datFrei2, "datFrei2");
            this.datFrei2.Name = "datFrei2";
            // 
            // datFrei1
            // 
            resources.ApplyResources(this.datFrei1, "datFrei1");
            this.datFrei1.Name = "datFrei1";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label19.Appearance.Options.UseForeColor = true;
            this.label19.Name = "label19";
            // 
            // chkBettag
            // 
            this.chkBettag.Checked = false;
            resources.ApplyResources(this.chkBettag, "chkBettag");
            this.chkBettag.Name = "chkBettag";
            this.chkBettag.Properties.Caption = resources.GetString("chkBettag.Properties.Caption");
            this.chkBettag.Properties.ValueGrayed = false;
            this.chkBettag.ThreeState = false;
            this.chkBettag.UseVisualStyleBackColor = false;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label12.Appearance.Options.UseForeColor = true;
            this.label12.Name = "label12";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label9.Appearance.Options.UseForeColor = true;
            this.label9.Name = "label9";
            // 
            // chkHeiligabend
            // 
            this.chkHeiligabend.Checked = false;
            resources.ApplyResources(this.chkHeiligabend, "chkHeiligabend");
            this.chkHeiligabend.Name = "chkHeiligabend";
            this.chkHeiligabend.Properties.Caption = resources.GetString("chkHeiligabend.Properties.Caption");
            this.chkHeiligabend.Properties.ValueGrayed = false;
            this.chkHeiligabend.ThreeState = false;
            this.chkHeiligabend.UseVisualStyleBackColor = false;
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label18.Appearance.Options.UseForeColor = true;
            this.label18.Name = "label18";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label16.Appearance.Options.UseForeColor = true;
            this.label16.Name = "label16";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label15.Appearance.Options.UseForeColor = true;
            this.label15.Name = "label15";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label14.Appearance.Options.UseForeColor = true;
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.label13.Appearance.Options.UseForeColor = true;
            this.label13.Name = "label13";
            // 
            // chkAllerheiligen
            // 
            this.chkAllerheiligen.Checked = false;
            resources.ApplyResources(this.chkAllerheiligen, "chkAllerheiligen");
            this.chkAllerheiligen.Name = "chkAllerheiligen";
            this.chkAllerheiligen.Properties.Caption = resources.GetString("chkAllerheiligen.Properties.Caption");
            this.chkAllerheiligen.Properties.ValueGrayed = false;
            this.chkAllerheiligen.ThreeState = false;
            this.chkAllerheiligen.UseVisualStyleBackColor = false;
            // 
            // chkReformationsfest
            // 
            this.chkReformationsfest.Checked = false;
            resources.ApplyResources(this.chkReformationsfest, "chkReformationsfest");
            this.chkReformationsfest.Name = "chkReformationsfest";
            this.chkReformationsfest.Properties.Caption = resources.GetString("chkReformationsfest.Properties.Caption");
            this.chkReformationsfest.Properties.ValueGrayed = false;
            this.chkReformationsfest.ThreeState = false;
            this.chkReformationsfest.UseVisualStyleBackColor = false;
            // 
            // chkMariäHimmelfahrt
            // 
            this.chkMariäHimmelfahrt.Checked = false;
            resources.ApplyResources(this.chkMariäHimmelfahrt, "chkMariäHimmelfahrt");
            this.chkMariäHimmelfahrt.Name = "chkMariäHimmelfahrt";
            this.chkMariäHimmelfahrt.Properties.Caption = resources.GetString("chkMariäHimmelfahrt.Properties.Caption");
            this.chkMariäHimmelfahrt.Properties.ValueGrayed = false;
            this.chkMariäHimmelfahrt.ThreeState = false;
            this.chkMariäHimmelfahrt.UseVisualStyleBackColor = false;
            // 
            // chkFronleichnam
            // 
            this.chkFronleichnam.Checked = false;
            resources.ApplyResources(this.chkFronleichnam, "chkFronleichnam");
            this.chkFronleichnam.Name = "chkFronleichnam";
            this.chkFronleichnam.Properties.Caption = resources.GetString("chkFronleichnam.Properties.Caption");
            this.chkFronleichnam.Properties.ValueGrayed = false;
            this.chkFronleichnam.ThreeState = false;
            this.chkFronleichnam.UseVisualStyleBackColor = false;
            // 
            // chkKönige
            // 
            this.chkKönige.Checked = false;
            resources.ApplyResources(this.chkKönige, "chkKönige");
            this.chkKönige.Name = "chkKönige";
            this.chkKönige.Properties.Caption = resources.GetString("chkKönige.Properties.Caption");
            this.chkKönige.Properties.ValueGrayed = false;
            this.chkKönige.ThreeState = false;
            this.chkKönige.UseVisualStyleBackColor = false;
            // 
            // chkSilvester
            // 
            this.chkSilvester.Checked = false;
            resources.ApplyResources(this.chkSilvester, "chkSilvester");
            this.chkSilvester.Name = "chkSilvester";
            this.chkSilvester.Properties.Caption = resources.GetString("chkSilvester.Properties.Caption");
            this.chkSilvester.Properties.ValueGrayed = false;
            this.chkSilvester.ThreeState = false;
            this.chkSilvester.UseVisualStyleBackColor = false;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gbButtonOk);
            this.panel2.Controls.Add(this.btnAbbruch);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // gbButtonOk
            // 
            resources.ApplyResources(this.gbButtonOk, "gbButtonOk");
            this.gbButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gbButtonOk.Name = "gbButtonOk";
            this.gbButtonOk.UseVisualStyleBackColor = false;
            this.gbButtonOk.Click += new System.EventHandler(this.gbButtonOk_Click);
            // 
            // btnAbbruch
            // 
            resources.ApplyResources(this.btnAbbruch, "btnAbbruch");
            this.btnAbbruch.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAbbruch.Name = "btnAbbruch";
            this.btnAbbruch.UseVisualStyleBackColor = false;
            this.btnAbbruch.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // FormFeiertage
            // 
            this.AcceptButton = this.gbButtonOk;
            this.CancelButton = this.btnAbbruch;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel2);
            this.IsShown = true;
            this.Name = "FormFeiertage";
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPfingstsonntag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOstersonntag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk1Weihnachtstag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk2Weihnachtstag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEinheit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPfingstmontag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChristiHimmelfahrt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTagderArbeit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOstermontag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkKarfreitag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNeujahr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkWeltfrauentag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRosenmontag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBettag.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHeiligabend.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllerheiligen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReformationsfest.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMariäHimmelfahrt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFronleichnam.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkKönige.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSilvester.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Result order is checked checkboxes in control-tree order, then slots 1 to 3. For
        /// example, with two boxes checked and only slot 2 filled, the array has three items: the
        /// two checked holidays first, then the slot 2 entry.
        /// </summary>
        public Core.Data.Feiertag[] ResultArray()
        {
            fTage = new ArrayList();
            getSelectedFeiertage(this);
            // A slot counts only if its picker Value is a DateTime and its text is non-empty. A
            // half-filled slot is dropped without notice.
            if ((datFrei1.Value is System.DateTime) && (txtFrei1.Text.ToString() != string.Empty))
                fTage.Add(new Core.Data.Feiertag(txtFrei1.Text.ToString(), (System.DateTime)datFrei1.Value, true));
            if ((datFrei2.Value is System.DateTime) && (txtFrei2.Text.ToString() != string.Empty))
                fTage.Add(new Core.Data.Feiertag(txtFrei2.Text.ToString(), (System.DateTime)datFrei2.Value, true));
            if ((datFrei3.Value is System.DateTime) && (txtFrei3.Text.ToString() != string.Empty))
                fTage.Add(new Core.Data.Feiertag(txtFrei3.Text.ToString(), (System.DateTime)datFrei3.Value, true));

            // Converts the untyped list into a typed array for callers.
            return (Core.Data.Feiertag[])this.fTage.ToArray(typeof(Core.Data.Feiertag));
        }

        /// <summary>
        /// Depth-first recursion, so checkboxes inside group boxes or panels are found. Only the
        /// Checked state counts, and checkboxes without text are ignored.
        /// </summary>
        private void getSelectedFeiertage(Control c)
        {
            foreach (Control item in c.Controls)
            {
                if ((item is VELVORA.Core.Forms.Controls.GBCheckBox) && (((VELVORA.Core.Forms.Controls.GBCheckBox)item).CheckState == CheckState.Checked) && (item.Text != string.Empty))
                    fTage.Add(new Core.Data.Feiertag(item.Text));
                if (item.Controls.Count > 0)
                    getSelectedFeiertage(item);
            }
        }

        /// <summary>
        /// arr must not be null. Nothing is cleared first, so this only adds to what is already
        /// checked or filled in.
        /// </summary>
        public void SetSelectedFeiertage(Core.Data.Feiertag[] arr)
        {
            for (int i = 0; i < arr.Length; i++)
                if (arr[i].Frei)
                    setFreiFeiertag(arr[i]);
                else
                    setFestFeiertag(arr[i], this);
        }

        /// <summary>
        /// Fills the first slot whose Text is null. If slots 1 and 2 both have text, slot 3 is
        /// written, so a fourth free holiday overwrites the third.
        /// </summary>
        private void setFreiFeiertag(Core.Data.Feiertag f)
        {
            if (txtFrei1.Text == null)
            {
                txtFrei1.Text = f.Name;
                datFrei1.Value = f.Datum;
                return;
            }
            if (txtFrei2.Text == null)
            {
                txtFrei2.Text = f.Name;
                datFrei2.Value = f.Datum;
                return;
            }
            txtFrei3.Text = f.Name;
            datFrei3.Value = f.Datum;
        }

        /// <summary>
        /// Checks the first checkbox found whose caption equals the name. A name with no matching
        /// checkbox changes nothing.
        /// </summary>
        private void setFestFeiertag(Core.Data.Feiertag f, Control c)
        {
            foreach (Control item in c.Controls)
            {
                if ((item is VELVORA.Core.Forms.Controls.GBCheckBox) && (item.Text == f.Name))
                {
                    ((VELVORA.Core.Forms.Controls.GBCheckBox)item).CheckState = CheckState.Checked;
                    // This return exits only the current level; outer recursion levels continue
                    // their loops.
                    return;
                }
                if (item.Controls.Count > 0)
                    setFestFeiertag(f, item);
            }

        }

        /// <summary>
        /// The designer sets DialogResult.Cancel on this button, so the caller can tell that the
        /// choice was discarded.
        /// </summary>
        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// DialogResult.OK comes from the designer; ResultArray reads the controls directly, so
        /// nothing is copied here.
        /// </summary>
        private void gbButtonOk_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
