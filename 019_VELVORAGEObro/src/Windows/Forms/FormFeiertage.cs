/*
 * A modal dialog for choosing holidays by checkbox and for entering up to three named dates of the
 * user's own, converting between that selection and an array of Feiertag objects.
 * SetSelectedFeiertage pushes an incoming array into the controls, and ResultArray reads the
 * controls back into a new array. Both walk the control tree recursively and match holidays by
 * checkbox caption, so the captions applied from resources act as the holiday keys.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	using VELVORA.Core.Forms;
	using VELVORA.Core.Forms.Controls;
	using VELVORA.Core.Data;


	public class FormFeiertage : VELVORA.Core.Forms.ModalForm
	{
		private VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox groupBox1;
		private GBCheckBox chk1Weihnachtstag;
		private GBCheckBox chk2Weihnachtstag;
		private GBCheckBox chkEinheit;
		private GBCheckBox chkPfingstmontag;
		private GBCheckBox chkChristiHimmelfahrt;
		private GBCheckBox chkTagderArbeit;
		private GBCheckBox chkOstermontag;
		private GBCheckBox chkKarfreitag;
		private GBCheckBox chkNeujahr;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox groupBox2;
		private GBCheckBox chkAllerheiligen;
		private GBCheckBox chkReformationsfest;
		private GBCheckBox chkMariäHimmelfahrt;
		private GBCheckBox chkFronleichnam;
		private GBCheckBox chkKönige;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label2;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label3;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label4;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label5;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label6;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label7;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label8;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label10;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label11;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label13;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label14;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label15;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label16;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label17;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label18;
		private GBPanel panel2;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label12;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label9;
		private GBCheckBox chkHeiligabend;
		private GBCheckBox chkSilvester;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label1;
		private GBCheckBox chkOstersonntag;
		private GBCheckBox chkBettag;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label19;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label20;
		private GBCheckBox chkPfingstsonntag;
		private GBDateTimePicker datFrei1;
		private GBDateTimePicker datFrei2;
		private GBTextBox txtFrei1;
		private GBTextBox txtFrei2;
		private GBTextBox txtFrei3;
		private GBDateTimePicker datFrei3;
		private GBButton btnAbbruch;
		private GBButton gbButtonOk;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label21;
		private GBCheckBox chkRosenmontag;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Accumulator for ResultArray; getSelectedFeiertage appends to it, so it must be assigned
		/// before that recursion runs.
		/// </summary>
		private ArrayList fTage;

		/// <summary>
		/// InitializeComponent must run first, because the lookups below pass each checkbox's
		/// resource-supplied caption as the holiday name; renaming a caption changes the lookup
		/// key. Only the listed holidays get a date label, all computed for the year of
		/// DateTime.Today.
		/// </summary>
		public FormFeiertage() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Variablendeklaration
			DateTime DatHeute = DateTime.Today;

			//Suche nach den Daten der Feiertage - Begin
			label3.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkKarfreitag.Text, DatHeute.Year).ToShortDateString();
			label1.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkOstersonntag.Text, DatHeute.Year).ToShortDateString();
			label4.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkOstermontag.Text, DatHeute.Year).ToShortDateString();
			label5.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkChristiHimmelfahrt.Text, DatHeute.Year).ToShortDateString();
			label20.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkPfingstsonntag.Text, DatHeute.Year).ToShortDateString();
			label6.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkPfingstmontag.Text, DatHeute.Year).ToShortDateString();
			label18.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkFronleichnam.Text, DatHeute.Year).ToShortDateString();
			label19.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkBettag.Text, DatHeute.Year).ToShortDateString();
			label21.Text = Core.Data.Feiertag.GetFeiertagsdatumByName(chkRosenmontag.Text, DatHeute.Year).ToShortDateString();
			//Suche nach den Daten der Feiertage - Ende

		}


		/// <summary>
		/// Clean up any resources being used.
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

		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFeiertage));
      this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
      this.label20 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.chkPfingstsonntag = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.label1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.chkOstersonntag = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.label11 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label10 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label8 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label7 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label6 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label5 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label4 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.chk1Weihnachtstag = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chk2Weihnachtstag = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chkEinheit = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chkPfingstmontag = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chkChristiHimmelfahrt = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chkTagderArbeit = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chkOstermontag = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chkKarfreitag = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chkNeujahr = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.groupBox2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
      this.label21 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.chkRosenmontag = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.datFrei3 = new VELVORA.Core.Forms.GBDateTimePicker();
      this.txtFrei3 = new VELVORA.Core.Forms.Controls.GBTextBox();
      this.txtFrei2 = new VELVORA.Core.Forms.Controls.GBTextBox();
      this.txtFrei1 = new VELVORA.Core.Forms.Controls.GBTextBox();
      this.datFrei2 = new VELVORA.Core.Forms.GBDateTimePicker();
      this.datFrei1 = new VELVORA.Core.Forms.GBDateTimePicker();
      this.label19 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.chkBettag = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.label12 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label9 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.chkHeiligabend = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.label18 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label16 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label15 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label14 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.label13 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.chkAllerheiligen = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chkReformationsfest = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chkMariäHimmelfahrt = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chkFronleichnam = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chkKönige = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.chkSilvester = new VELVORA.Core.Forms.Controls.GBCheckBox();
      this.label17 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.panel2 = new VELVORA.Core.Forms.GBPanel();
      this.gbButtonOk = new VELVORA.Core.Forms.Controls.GBButton();
      this.btnAbbruch = new VELVORA.Core.Forms.Controls.GBButton();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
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
      this.groupBox1.TabStop = false;
      // 
      // label20
      // 
      resources.ApplyResources(this.label20, "label20");
      this.label20.ForeColor = System.Drawing.Color.Gray;
      this.label20.Name = "label20";
      // 
      // chkPfingstsonntag
      // 
      this.chkPfingstsonntag.Checked = false;
      resources.ApplyResources(this.chkPfingstsonntag, "chkPfingstsonntag");
      this.chkPfingstsonntag.Name = "chkPfingstsonntag";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.ForeColor = System.Drawing.Color.Gray;
      this.label1.Name = "label1";
      // 
      // chkOstersonntag
      // 
      this.chkOstersonntag.Checked = false;
      resources.ApplyResources(this.chkOstersonntag, "chkOstersonntag");
      this.chkOstersonntag.Name = "chkOstersonntag";
      // 
      // label11
      // 
      resources.ApplyResources(this.label11, "label11");
      this.label11.ForeColor = System.Drawing.Color.Gray;
      this.label11.Name = "label11";
      // 
      // label10
      // 
      resources.ApplyResources(this.label10, "label10");
      this.label10.ForeColor = System.Drawing.Color.Gray;
      this.label10.Name = "label10";
      // 
      // label8
      // 
      resources.ApplyResources(this.label8, "label8");
      this.label8.ForeColor = System.Drawing.Color.Gray;
      this.label8.Name = "label8";
      // 
      // label7
      // 
      resources.ApplyResources(this.label7, "label7");
      this.label7.ForeColor = System.Drawing.Color.Gray;
      this.label7.Name = "label7";
      // 
      // label6
      // 
      resources.ApplyResources(this.label6, "label6");
      this.label6.ForeColor = System.Drawing.Color.Gray;
      this.label6.Name = "label6";
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.ForeColor = System.Drawing.Color.Gray;
      this.label5.Name = "label5";
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.ForeColor = System.Drawing.Color.Gray;
      this.label4.Name = "label4";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.ForeColor = System.Drawing.Color.Gray;
      this.label3.Name = "label3";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.ForeColor = System.Drawing.Color.Gray;
      this.label2.Name = "label2";
      // 
      // chk1Weihnachtstag
      // 
      this.chk1Weihnachtstag.Checked = false;
      resources.ApplyResources(this.chk1Weihnachtstag, "chk1Weihnachtstag");
      this.chk1Weihnachtstag.Name = "chk1Weihnachtstag";
      // 
      // chk2Weihnachtstag
      // 
      this.chk2Weihnachtstag.Checked = false;
      resources.ApplyResources(this.chk2Weihnachtstag, "chk2Weihnachtstag");
      this.chk2Weihnachtstag.Name = "chk2Weihnachtstag";
      // 
      // chkEinheit
      // 
      this.chkEinheit.Checked = false;
      resources.ApplyResources(this.chkEinheit, "chkEinheit");
      this.chkEinheit.Name = "chkEinheit";
      // 
      // chkPfingstmontag
      // 
      this.chkPfingstmontag.Checked = false;
      resources.ApplyResources(this.chkPfingstmontag, "chkPfingstmontag");
      this.chkPfingstmontag.Name = "chkPfingstmontag";
      // 
      // chkChristiHimmelfahrt
      // 
      this.chkChristiHimmelfahrt.Checked = false;
      resources.ApplyResources(this.chkChristiHimmelfahrt, "chkChristiHimmelfahrt");
      this.chkChristiHimmelfahrt.Name = "chkChristiHimmelfahrt";
      // 
      // chkTagderArbeit
      // 
      this.chkTagderArbeit.Checked = false;
      resources.ApplyResources(this.chkTagderArbeit, "chkTagderArbeit");
      this.chkTagderArbeit.Name = "chkTagderArbeit";
      // 
      // chkOstermontag
      // 
      this.chkOstermontag.Checked = false;
      resources.ApplyResources(this.chkOstermontag, "chkOstermontag");
      this.chkOstermontag.Name = "chkOstermontag";
      // 
      // chkKarfreitag
      // 
      this.chkKarfreitag.Checked = false;
      resources.ApplyResources(this.chkKarfreitag, "chkKarfreitag");
      this.chkKarfreitag.Name = "chkKarfreitag";
      // 
      // chkNeujahr
      // 
      this.chkNeujahr.Checked = false;
      resources.ApplyResources(this.chkNeujahr, "chkNeujahr");
      this.chkNeujahr.Name = "chkNeujahr";
      // 
      // groupBox2
      // 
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
      this.groupBox2.TabStop = false;
      // 
      // label21
      // 
      resources.ApplyResources(this.label21, "label21");
      this.label21.ForeColor = System.Drawing.Color.Gray;
      this.label21.Name = "label21";
      // 
      // chkRosenmontag
      // 
      this.chkRosenmontag.Checked = false;
      resources.ApplyResources(this.chkRosenmontag, "chkRosenmontag");
      this.chkRosenmontag.Name = "chkRosenmontag";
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
      // 
      // txtFrei2
      // 
      resources.ApplyResources(this.txtFrei2, "txtFrei2");
      this.txtFrei2.Name = "txtFrei2";
      // 
      // txtFrei1
      // 
      resources.ApplyResources(this.txtFrei1, "txtFrei1");
      this.txtFrei1.Name = "txtFrei1";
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
      this.label19.ForeColor = System.Drawing.Color.Gray;
      this.label19.Name = "label19";
      // 
      // chkBettag
      // 
      this.chkBettag.Checked = false;
      resources.ApplyResources(this.chkBettag, "chkBettag");
      this.chkBettag.Name = "chkBettag";
      // 
      // label12
      // 
      resources.ApplyResources(this.label12, "label12");
      this.label12.ForeColor = System.Drawing.Color.Gray;
      this.label12.Name = "label12";
      // 
      // label9
      // 
      resources.ApplyResources(this.label9, "label9");
      this.label9.ForeColor = System.Drawing.Color.Gray;
      this.label9.Name = "label9";
      // 
      // chkHeiligabend
      // 
      this.chkHeiligabend.Checked = false;
      resources.ApplyResources(this.chkHeiligabend, "chkHeiligabend");
      this.chkHeiligabend.Name = "chkHeiligabend";
      // 
      // label18
      // 
      resources.ApplyResources(this.label18, "label18");
      this.label18.ForeColor = System.Drawing.Color.Gray;
      this.label18.Name = "label18";
      // 
      // label16
      // 
      resources.ApplyResources(this.label16, "label16");
      this.label16.ForeColor = System.Drawing.Color.Gray;
      this.label16.Name = "label16";
      // 
      // label15
      // 
      resources.ApplyResources(this.label15, "label15");
      this.label15.ForeColor = System.Drawing.Color.Gray;
      this.label15.Name = "label15";
      // 
      // label14
      // 
      resources.ApplyResources(this.label14, "label14");
      this.label14.ForeColor = System.Drawing.Color.Gray;
      this.label14.Name = "label14";
      // 
      // label13
      // 
      resources.ApplyResources(this.label13, "label13");
      this.label13.ForeColor = System.Drawing.Color.Gray;
      this.label13.Name = "label13";
      // 
      // chkAllerheiligen
      // 
      this.chkAllerheiligen.Checked = false;
      resources.ApplyResources(this.chkAllerheiligen, "chkAllerheiligen");
      this.chkAllerheiligen.Name = "chkAllerheiligen";
      // 
      // chkReformationsfest
      // 
      this.chkReformationsfest.Checked = false;
      resources.ApplyResources(this.chkReformationsfest, "chkReformationsfest");
      this.chkReformationsfest.Name = "chkReformationsfest";
      // 
      // chkMariäHimmelfahrt
      // 
      this.chkMariäHimmelfahrt.Checked = false;
      resources.ApplyResources(this.chkMariäHimmelfahrt, "chkMariäHimmelfahrt");
      this.chkMariäHimmelfahrt.Name = "chkMariäHimmelfahrt";
      // 
      // chkFronleichnam
      // 
      this.chkFronleichnam.Checked = false;
      resources.ApplyResources(this.chkFronleichnam, "chkFronleichnam");
      this.chkFronleichnam.Name = "chkFronleichnam";
      // 
      // chkKönige
      // 
      this.chkKönige.Checked = false;
      resources.ApplyResources(this.chkKönige, "chkKönige");
      this.chkKönige.Name = "chkKönige";
      // 
      // chkSilvester
      // 
      this.chkSilvester.Checked = false;
      resources.ApplyResources(this.chkSilvester, "chkSilvester");
      this.chkSilvester.Name = "chkSilvester";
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
      this.gbButtonOk.Click += new System.EventHandler(this.gbButtonOk_Click);
      // 
      // btnAbbruch
      // 
      resources.ApplyResources(this.btnAbbruch, "btnAbbruch");
      this.btnAbbruch.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnAbbruch.Name = "btnAbbruch";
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
      this.Name = "FormFeiertage";
      this.groupBox1.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);
    }


		//Rückgabe der Feiertage als Array aus objFeiertag - Begin
		public VELVORA.Core.Data.Feiertag[] ResultArray()
		{
			// A fresh list on every call, so calling ResultArray twice does not repeat entries
			// from the previous call.
			fTage = new ArrayList();

			//Selektiere gesetzte feste Feiertage
			getSelectedFeiertage(this);

			//Freier Feiertag 1
			if (datFrei1.Value is DateTime && txtFrei1.Text.ToString() != String.Empty)
			{
				// A free entry is added only when its picker holds a DateTime and its name box is
				// non-empty. Unlike checkbox entries, which use the name-only constructor, it
				// carries the date and a trailing true.
				fTage.Add(new Feiertag(txtFrei1.Text.ToString(), (DateTime)datFrei1.Value, true));
			}
			//Freier Feiertag 2
			if (datFrei2.Value is DateTime && txtFrei2.Text.ToString() != String.Empty)
			{
				fTage.Add(new Feiertag(txtFrei2.Text.ToString(), (DateTime)datFrei2.Value, true));
			}
			//Freier Feiertag 3
			if (datFrei3.Value is DateTime && txtFrei3.Text.ToString() != String.Empty)
			{
				fTage.Add(new Feiertag(txtFrei3.Text.ToString(), (DateTime)datFrei3.Value, true));
			}

			// The array lists checked boxes in control-tree order, followed by free entries 1 to
			// 3. It is empty, not null, when nothing is selected.
			return (VELVORA.Core.Data.Feiertag[])fTage.ToArray(typeof(VELVORA.Core.Data.Feiertag));
		}


		//Suche nach festen Feiertagen im FormControl
		private void getSelectedFeiertage(Control c) 
		{
			foreach (Control cc in c.Controls)
			{
				if (cc is GBCheckBox)
				{
					// Only a fully Checked state counts, not Indeterminate, and a box with an
					// empty caption is ignored.
					if (((GBCheckBox)cc).CheckState == CheckState.Checked && cc.Text != String.Empty)
						fTage.Add(new VELVORA.Core.Data.Feiertag(cc.Text));
				}

				if (cc.Controls.Count > 0)
				{
					// The checkboxes sit inside groupBox1 and groupBox2, so without this descent
					// none of them would be found.
					this.getSelectedFeiertage(cc);
				}
			}
		}
		//Rückgabe der Feiertage als Array aus objFeiertag - Ende


		//Uebernahme der Feiertage aus der DB als obj-Array in das FormFeiertage - Begin
		public void SetSelectedFeiertage(VELVORA.Core.Data.Feiertag[] arr)
		{
      // arr must not be null, since its Length is read. Each entry is routed by its Frei flag,
      // either to a free slot or to a matching checkbox.
      for (int i = 0; i < arr.Length; i++)
      {
				
        // Freie Feiertage
        if (arr[i].Frei)
        {
					this.setFreiFeiertag(arr[i]);
        }
				// Festgelegte Feiertage
        else
        {
					this.setFestFeiertag(arr[i], this);
				}
			}
		}

		//Ausgabe der freien Feiertage mit Datum in der Datenbank
		private void setFreiFeiertag(Feiertag f)
		{
			// Slots are tested against null, not against an empty string. Every entry that fails
			// both tests lands in the third slot, so with four free entries the fourth replaces
			// the third.
			if (this.txtFrei1.Text == null)
			{
				this.txtFrei1.Text = f.Name;
				this.datFrei1.Value = f.Datum;
			}
			else if (this.txtFrei2.Text == null)
			{
				this.txtFrei2.Text = f.Name;
				this.datFrei2.Value = f.Datum;
			}
			else
			{
				this.txtFrei3.Text = f.Name;
				this.datFrei3.Value = f.Datum;
			}
		}

		//Ausgabe der fest legbaren Feiertage in der Datenbank
		private void setFestFeiertag(Feiertag f, Control c)
		{
			foreach (Control cc in c.Controls)
			{
				if (cc is GBCheckBox && cc.Text == f.Name)
				{
					((GBCheckBox)cc).CheckState = CheckState.Checked;
					// The return exits only this recursion level. The enclosing call keeps
					// scanning its remaining children, so a same-named box in another container
					// can also get checked. If no caption matches, nothing changes.
					return; //die Methode wird verlassen
				}

				if (cc.Controls.Count > 0)
				{
					setFestFeiertag(f, cc);
				}
			}
		}

		/// <summary>
		/// Only closes the form; the Cancel DialogResult set on the button is what marks the dialog
		/// as cancelled.
		/// </summary>
		private void btnSchliessen_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Only closes the form; the OK result comes from the button's DialogResult, after which
		/// ResultArray can read the selection.
		/// </summary>
		private void gbButtonOk_Click(object sender, EventArgs e)
		{
			Close();
		}

	} //Ende class
} //Ende namespace
