/*
 * Builds an appointment from defaults and database lookups, then creates a vCalendar file and
 * stores the appointment in the calendar tables. The constructor fills the controls from
 * KalenderData, from the order's type and number, and from the chosen date of the process record.
 * Send either shows the form modally or calls doSend directly; the OK button also calls doSend.
 * doSend validates time and duration, then runs doOutlook before doTerminkalender. doOutlook opens
 * the file for the current user or mails it through MAPI. doTerminkalender writes the GBTermin row
 * and its resource rows, but only when the appointment type is positive. kalenderData and the
 * three IDs are shared state that these steps read.
 */
#region Using Directives

using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using Win32Mapi;
using System.Data.OleDb;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.IO; // StreamWriter
using System.Data;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using System.Collections.Generic;
using VELVORA.Core.Forms.Controls;
using System.Linq;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Extensions;
using DevExpress.XtraScheduler.Xml;
using DevExpress.Utils.Serializing;

#endregion

namespace VELVORA.GEObüro.Windows.Forms
{
	/// <exclude/>
	public class KalenderSendForm : OkCancelFormOld
	{
		/// <summary>
		/// The InitializeComponent shown here never assigns this, so Dispose's null check skips it.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Placeholder token in the persons field for the logged-in user: it makes doOutlook open
		/// the vCal file locally instead of mailing it.
		/// </summary>
		private const string currentUserMail = "$USR";
		/// <summary>
		/// Placeholder token for the address record's recipient, resolved to a mail address by
		/// GetAdressatenMail.
		/// </summary>
		private const string currentReceiverMail = "$ADR";
		protected GBMultiLineTextBox gbMultiLineTextBoxText;
		protected GBTextBox gbTextBoxBetreff;
		protected GBLabel gbLabel5;
		protected GBLabel gbLabel6;
		private VELVORA.Core.Forms.GBDateTimePicker gbDateTimePicker;
		protected VELVORA.Core.Forms.Controls.GBButton btnSelect;
		protected GBTextBox gbTextBoxEmails;
		protected GBTextBox gbTextBoxPersonen;
		protected VELVORA.Core.Forms.Controls.GBFloatTextBox gbFloatTextBoxDauer;
		protected GBLabel gbLabel1;
		protected GBTextBox gbTextBoxOrt;
		protected GBLabel gbLabel3;
		protected VELVORA.Core.Forms.Controls.GBTimeTextBox gbTimeTextBoxUhrzeit;
		protected GBLabel gbLabel4;
		protected GBLabel gbLabel77;
		protected GBLabel gbLabel10;
		protected GBLabel gbLabel8;
		protected GBLabel gbLabel2;
		private DevExpress.XtraEditors.CheckEdit checkEditReminder;
		private DevExpress.XtraScheduler.UI.DurationEdit durationEditReminder;

		/// <summary>
		/// Must be non-null before doSend runs, because SaveTermin, doTerminkalender and doOutlook
		/// read it directly; only the parameterless constructor leaves it null.
		/// </summary>
		protected KalenderForm.KalenderData kalenderData;
		private IDbConnector connector;
		/// <summary>
		/// -1 means not set; SaveTermin writes the process and order links only for values greater
		/// than zero.
		/// </summary>
		private int adressID = -1;
		private int auftragsID = -1;
		private int vorgangsID = -1;
		/// <summary>
		/// Set by gbform_Activated and polled by WaitUntilActivated.
		/// </summary>
		bool activated = false;

		/// <exclude/>
		public KalenderSendForm() : base()
		{
			// Für die Windows Form-Designerunterstützung ist dieser Aufruf erforderlich.
			InitializeComponent();
		}
		/// <exclude/>
		public KalenderSendForm(int vorgangID, int auftragsID, int adressID, KalenderForm.KalenderData kalenderData) : this()
		{
            connector = VELVORA.GEObüro.Data.OleDb.GBDB.Instance;

            vorgangsID = vorgangID;

            this.kalenderData = kalenderData;
            // kalenderData is assigned first because SetData reads it. The time SetData puts into
            // the time box may be overwritten further down by the time of the process date.
            this.SetData();

			// KalenderData in den Controls anzeigen

			this.adressID = adressID;
			this.auftragsID = auftragsID;
			// betreff
			string sql = "select GBAuftrag.Nummer, GBAuftrag.Abschnitt, GBAuftragsart.Name from GBAuftrag join GBAuftragsart on GBAuftrag.#Auftragsart=GBAuftragsart.ID where GBAuftrag.ID=" + auftragsID.ToString();
            // Subject becomes "<type name> Auftrag: <Nummer>", plus "+<Abschnitt>" only when that
            // column holds an int; for example "Survey Auftrag: 123+2". Without a matching row the
            // subject stays empty.
            using (var dr = connector.CreateCommand(sql).ExecuteReader())
            {
                if (dr.Read())
                {
                    string betreff = dr["name"].ToString() + " Auftrag: " + dr["nummer"].ToString();
                    if (dr["Abschnitt"] is int)
                        betreff += "+" + dr["Abschnitt"].ToString();
                    gbTextBoxBetreff.Text = betreff;
                }
            }

			string selBezeichnung;
			// Picks the process column from the requested date kind: Start reads Datum, Frist
			// reads Frist, anything else reads Ende.
			if( kalenderData.datum == KalenderForm.KalenderData.VorgangDatum.Start )
			{
				selBezeichnung = "Datum";
			}
			else
			{
                if (kalenderData.datum == KalenderForm.KalenderData.VorgangDatum.Frist)
                    selBezeichnung = "Frist";
                else
				    selBezeichnung = "Ende";
			}

            // isnull falls back to Datum when the chosen column is NULL. The column name comes
            // only from the three fixed strings above.
            sql = "select isnull("+selBezeichnung+",Datum) from GBVorgang where ID="+vorgangID.ToString();
			object datumWert = connector.CreateCommand(sql).ExecuteScalar();		
			// With no row or a NULL result the scalar is not a DateTime, and the picker keeps its
			// default value.
			if(datumWert is DateTime)
			{
				DateTime dt = (DateTime)datumWert;
				gbDateTimePicker.Value = dt;

				// A midnight value is treated as having no time. Duration() makes the difference
				// absolute, so a value within one minute of now also leaves the time from SetData
				// in place. For example, 14:30 two days ahead puts "14:30" into the time box.
				if( dt.TimeOfDay != TimeSpan.Zero )
				{
					if( DateTime.Now.Subtract(dt).Duration() > new TimeSpan(0,1,0) )
					{	// das Datum ist in der falschen Zeitzone
						gbTimeTextBoxUhrzeit.Text = dt.ToShortTimeString();
					}
				}

			}

			// Constructed only for its effect on the two reminder controls; the reference is not
			// kept.
			new DurationEditInitializer(durationEditReminder, checkEditReminder);

            // Icons are set on Load rather than here, and the handler unsubscribes itself so it
            // runs only once.
            this.Load += KalenderSendForm_Load_SetButtonIcons;
        }

        #region Form load/init

        private void KalenderSendForm_Load_SetButtonIcons(object sender, EventArgs e)
        {
            this.Load -= KalenderSendForm_Load_SetButtonIcons;
            SetButtonImage();
        }

        #endregion

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KalenderSendForm));
            this.gbMultiLineTextBoxText = new VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox();
            this.gbTextBoxBetreff = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.gbLabel5 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel6 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbDateTimePicker = new VELVORA.Core.Forms.GBDateTimePicker();
            this.btnSelect = new VELVORA.Core.Forms.Controls.GBButton();
            this.gbTextBoxEmails = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.gbTextBoxPersonen = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.gbFloatTextBoxDauer = new VELVORA.Core.Forms.Controls.GBFloatTextBox();
            this.gbLabel1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbTextBoxOrt = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.gbLabel3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbTimeTextBoxUhrzeit = new VELVORA.Core.Forms.Controls.GBTimeTextBox();
            this.gbLabel4 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel77 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel10 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel8 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.checkEditReminder = new DevExpress.XtraEditors.CheckEdit();
            this.durationEditReminder = new DevExpress.XtraScheduler.UI.DurationEdit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditReminder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.durationEditReminder.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Appearance.Options.UseTextOptions = true;
            this.buttonOk.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.buttonOk.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // gbMultiLineTextBoxText
            // 
            resources.ApplyResources(this.gbMultiLineTextBoxText, "gbMultiLineTextBoxText");
            this.gbMultiLineTextBoxText.Name = "gbMultiLineTextBoxText";
            this.gbMultiLineTextBoxText.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbTextBoxBetreff
            // 
            resources.ApplyResources(this.gbTextBoxBetreff, "gbTextBoxBetreff");
            this.gbTextBoxBetreff.Name = "gbTextBoxBetreff";
            this.gbTextBoxBetreff.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel5
            // 
            this.gbLabel5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbLabel5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel5, "gbLabel5");
            this.gbLabel5.Name = "gbLabel5";
            // 
            // gbLabel6
            // 
            this.gbLabel6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbLabel6.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel6, "gbLabel6");
            this.gbLabel6.Name = "gbLabel6";
            // 
            // gbDateTimePicker
            // 
            resources.ApplyResources(this.gbDateTimePicker, "gbDateTimePicker");
            this.gbDateTimePicker.Name = "gbDateTimePicker";
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // gbTextBoxEmails
            // 
            resources.ApplyResources(this.gbTextBoxEmails, "gbTextBoxEmails");
            this.gbTextBoxEmails.Name = "gbTextBoxEmails";
            this.gbTextBoxEmails.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbTextBoxPersonen
            // 
            resources.ApplyResources(this.gbTextBoxPersonen, "gbTextBoxPersonen");
            this.gbTextBoxPersonen.Name = "gbTextBoxPersonen";
            this.gbTextBoxPersonen.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbFloatTextBoxDauer
            // 
            this.gbFloatTextBoxDauer.Format = "g";
            resources.ApplyResources(this.gbFloatTextBoxDauer, "gbFloatTextBoxDauer");
            this.gbFloatTextBoxDauer.Name = "gbFloatTextBoxDauer";
            this.gbFloatTextBoxDauer.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel1
            // 
            this.gbLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel1, "gbLabel1");
            this.gbLabel1.Name = "gbLabel1";
            // 
            // gbTextBoxOrt
            // 
            resources.ApplyResources(this.gbTextBoxOrt, "gbTextBoxOrt");
            this.gbTextBoxOrt.Name = "gbTextBoxOrt";
            this.gbTextBoxOrt.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel3
            // 
            this.gbLabel3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbLabel3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel3, "gbLabel3");
            this.gbLabel3.Name = "gbLabel3";
            // 
            // gbTimeTextBoxUhrzeit
            // 
            resources.ApplyResources(this.gbTimeTextBoxUhrzeit, "gbTimeTextBoxUhrzeit");
            this.gbTimeTextBoxUhrzeit.Name = "gbTimeTextBoxUhrzeit";
            this.gbTimeTextBoxUhrzeit.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel4
            // 
            this.gbLabel4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbLabel4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel4, "gbLabel4");
            this.gbLabel4.Name = "gbLabel4";
            // 
            // gbLabel77
            // 
            this.gbLabel77.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbLabel77.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel77, "gbLabel77");
            this.gbLabel77.Name = "gbLabel77";
            // 
            // gbLabel10
            // 
            this.gbLabel10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbLabel10.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel10, "gbLabel10");
            this.gbLabel10.Name = "gbLabel10";
            // 
            // gbLabel8
            // 
            this.gbLabel8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbLabel8.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel8, "gbLabel8");
            this.gbLabel8.Name = "gbLabel8";
            // 
            // gbLabel2
            // 
            this.gbLabel2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbLabel2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel2, "gbLabel2");
            this.gbLabel2.Name = "gbLabel2";
            // 
            // checkEditReminder
            // 
            resources.ApplyResources(this.checkEditReminder, "checkEditReminder");
            this.checkEditReminder.Name = "checkEditReminder";
            this.checkEditReminder.Properties.Caption = resources.GetString("checkEditReminder.Properties.Caption");
            // 
            // durationEditReminder
            // 
            resources.ApplyResources(this.durationEditReminder, "durationEditReminder");
            this.durationEditReminder.Name = "durationEditReminder";
            this.durationEditReminder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("durationEdit1.Properties.Buttons"))))});
            this.durationEditReminder.Properties.DisabledStateText = null;
            // 
            // KalenderSendForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.durationEditReminder);
            this.Controls.Add(this.checkEditReminder);
            this.Controls.Add(this.gbLabel2);
            this.Controls.Add(this.gbDateTimePicker);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.gbTextBoxEmails);
            this.Controls.Add(this.gbTextBoxPersonen);
            this.Controls.Add(this.gbFloatTextBoxDauer);
            this.Controls.Add(this.gbLabel1);
            this.Controls.Add(this.gbTextBoxOrt);
            this.Controls.Add(this.gbLabel3);
            this.Controls.Add(this.gbTimeTextBoxUhrzeit);
            this.Controls.Add(this.gbLabel4);
            this.Controls.Add(this.gbLabel77);
            this.Controls.Add(this.gbLabel10);
            this.Controls.Add(this.gbLabel8);
            this.Controls.Add(this.gbMultiLineTextBoxText);
            this.Controls.Add(this.gbTextBoxBetreff);
            this.Controls.Add(this.gbLabel5);
            this.Controls.Add(this.gbLabel6);
            this.Name = "KalenderSendForm";
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.gbLabel6, 0);
            this.Controls.SetChildIndex(this.gbLabel5, 0);
            this.Controls.SetChildIndex(this.gbTextBoxBetreff, 0);
            this.Controls.SetChildIndex(this.gbMultiLineTextBoxText, 0);
            this.Controls.SetChildIndex(this.gbLabel8, 0);
            this.Controls.SetChildIndex(this.gbLabel10, 0);
            this.Controls.SetChildIndex(this.gbLabel77, 0);
            this.Controls.SetChildIndex(this.gbLabel4, 0);
            this.Controls.SetChildIndex(this.gbTimeTextBoxUhrzeit, 0);
            this.Controls.SetChildIndex(this.gbLabel3, 0);
            this.Controls.SetChildIndex(this.gbTextBoxOrt, 0);
            this.Controls.SetChildIndex(this.gbLabel1, 0);
            this.Controls.SetChildIndex(this.gbFloatTextBoxDauer, 0);
            this.Controls.SetChildIndex(this.gbTextBoxPersonen, 0);
            this.Controls.SetChildIndex(this.gbTextBoxEmails, 0);
            this.Controls.SetChildIndex(this.btnSelect, 0);
            this.Controls.SetChildIndex(this.gbDateTimePicker, 0);
            this.Controls.SetChildIndex(this.gbLabel2, 0);
            this.Controls.SetChildIndex(this.checkEditReminder, 0);
            this.Controls.SetChildIndex(this.durationEditReminder, 0);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditReminder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.durationEditReminder.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

        private void SetButtonImage()
        {
            // Keeps the designer from loading resource images.
            if (DesignMode) return;
            buttonOk.Image = VELVORA.Ressource.Icons16.MIME_Outlook_16x16;
            btnSelect.Image = VELVORA.Ressource.Icons16.Search_16x16;
        }

        /// <summary>
		/// Domino-Methode: speichert die Daten in der Datenbank und verschickt Termin per 
		/// Mail an Betreffenden
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// Resetting DialogResult to None keeps the modal dialog open after a failed validation
			// or send, so the user can correct the input.
			if( !doSend() )
			{
				DialogResult = DialogResult.None;
				return;
			}
		}

		private void btnSelect_Click(object sender, System.EventArgs e)
		{
			// The current entries are passed to the picker as its preselection.
			var vorhandenePersonen = GetAusgewähltePersonen();

			using (FormObjektAuswahl f = new FormObjektAuswahl("Mitarbeiter", "Name", "Name", vorhandenePersonen.ToArray()))
			{
				// The two placeholder tokens are offered as selectable entries next to the
				// employees.
				f.addObject("aktueller Benutzer (" + currentUserMail + ")", currentUserMail);
				f.addObject("Adressat (" + currentReceiverMail + ")", currentReceiverMail);
				// Closing fires on every close of the picker, so the persons field is always
				// replaced with the picker's ToString text.
				f.Closing += new System.ComponentModel.CancelEventHandler(f_Closing);
				f.ShowDialog();
			}
		}

		private void f_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			gbTextBoxPersonen.Text = sender.ToString();
		}

		/// <summary>
		/// Short-circuits, so only the first missing field is reported.
		/// </summary>
		private bool checkEingaben()
		{
			return
				check(gbTimeTextBoxUhrzeit.Value, ml.ml_string(2650, "Bitte geben Sie die Uhrzeit an.")) &&
				check(gbFloatTextBoxDauer.Text, ml.ml_string(2651, "Bitte geben Sie die Dauer an."));
		}

		/// <summary>
		/// Returns true when the value has text. A numeric zero counts as given, because its string
		/// "0" is not empty. Null or empty input shows the error box and returns false.
		/// </summary>
		private bool check(object o, string errorMessage)
		{
			bool ret = o == null || o.ToString().Length == 0;
			if(ret)
			{
				MessageBox.Show(FindForm(), errorMessage, ml.ml_string(2652, "Eingabefehler..."), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			return !ret;
		}

		/// <summary>
		/// setzt Defaultwerte (gilt für Terminkalender, nicht für Outlook)
		/// </summary>
		private void SetData()
		{
			if (kalenderData != null)
			{
				this.gbTextBoxOrt.Text = kalenderData.ort;
                gbFloatTextBoxDauer.Text = kalenderData.dauer.ToString();
                gbTimeTextBoxUhrzeit.Value = kalenderData.uhrzeit;
				gbMultiLineTextBoxText.Text = kalenderData.text;

				checkEditReminder.Checked = kalenderData.Reminding;
				// ReminderTimeSpan is taken as a tick count.
				durationEditReminder.Duration = new TimeSpan(kalenderData.ReminderTimeSpan);
				// Stored persons are separated by spaces. Entries containing "@" go to the mail
				// field and all others to the persons field, each followed by a semicolon and a space.
				string[] personen = kalenderData.personen.Split(" ".ToCharArray());
				for(int n=0; n<personen.Length; n++)
				{
					if( personen[n].Trim() != string.Empty )
					{
						if( personen[n].IndexOf("@") == -1 )
						{
							gbTextBoxPersonen.Text += personen[n] + "; ";
						}
						else
						{
							gbTextBoxEmails.Text += personen[n] + "; ";
						}
					}
				}
			}
			else
			{
				// Defaults used only when no KalenderData was given.
				gbTimeTextBoxUhrzeit.Value = 7;
				gbFloatTextBoxDauer.Text = "1";
			}
		}
		/// <summary>
		/// Domino-Methode zum Termin-stellen ohne Formular-Eingabe
		/// </summary>
		public void Send()
		{

			// With null data nothing happens. In the dialog case, the OK button later calls
			// doSend; otherwise the prefilled values are sent without showing the form, although
			// validation can still show a message box.
			if( kalenderData != null )
			{
				if( kalenderData.kalendereintrag == true )
				{
					this.ShowDialog(Form.ActiveForm);
					return;
				}
                else
                {
                    doSend();
                }
			}
		}
		/// <summary>
		/// speichert die Daten in der Datenbank und verschickt Termin per 
		/// Mail an Betreffenden
		/// </summary>
		private bool doSend()
		{
			if( !checkEingaben() )
				return false;

            try { 
			    // Mailing runs before the database write. A mail failure therefore prevents the
			    // row from being written, while a database failure comes after the mail was
			    // already sent.
			    doOutlook();
			    doTerminkalender();
			    return true;
            }
            catch (Exception ex)
            {
                var communicator = CoreFactory.CreateUserCommunicatorLazy(this);
                // A violation of this foreign key while no employee is linked to the logged-in
                // user (ID -1) gets a specific explanation. ApplicationException from the address
                // lookups and MAPI errors are shown and return false; anything else is rethrown
                // with its stack intact.
                if (ex.Message.Contains("FK_GBTerminMitarbeiter1") && GEObüroMain.MitarbeiterID == -1)
                {
                    communicator.Value.Error("Termin setzen", "Dem angemeldeten Benutzer wurde kein Mitarbeiter zugewiesen.\r\nÖffnen Sie den Mitarbeiter-Dialog und erstellen Sie einen Mitarbeiter dem Sie den derzeitigen Benutzer zuweisen.", ex);
                    return false;
                }
                else if (ex is ApplicationException || ex is Mapi.MapiException)
                {
                    communicator.Value.Error("Termin setzen", ex);
                    return false;
                }
                else
                {
                    throw;
                }
            }
		}

		private void SaveTerminRessourcen(KalenderForm.KalenderData kalenderData, int id)
		{
			// A copy is used so kalenderData.Ressourcen is not modified. The current employee is
			// added at most once.
			List<int> liste = new List<int>();
			liste.AddRange(kalenderData.Ressourcen);
			if(kalenderData.AktuellerUser && !liste.Contains(GEObüroMain.MitarbeiterID))
				liste.Add(GEObüroMain.MitarbeiterID);
			
			if(liste.Count > 0)
			{
				// The filter on -1 is meant to return no rows, so the repository provides only the
				// column layout for the new rows.
				DataTableRepository repo = new DataTableRepository(VELVORA.GEObüro.Data.OleDb.GBDB.Instance, "SELECT * FROM GBTerminRessource WHERE #Termin=-1");
				repo.Load();
				foreach(int mitarbType in liste)
				{
					DataRow dr = repo.DataTable.NewRow();
					dr["#Termin"] = id;
					dr["#Ressource"] = mitarbType;
					// Each resource row gets the same reminder XML.
					if (IsErinnerungActive())
					{
						dr["ReminderInfo"] = GetReminderInfo(kalenderData);
					}
					repo.DataTable.Rows.Add(dr);
				}

				repo.Save();
			}
		}

		/// <summary>
		/// AlertTime is the start minus the reminder minutes. For example, a 10:00 start with 15
		/// minutes gives an alert at 09:45 and TimeBeforeStart 00:15. The collection is serialized
		/// with the DevExpress XML helper.
		/// </summary>
		private string GetReminderInfo(KalenderForm.KalenderData data)
		{
			ReminderInfoCollection coll = new ReminderInfoCollection();
			ReminderInfo info = new ReminderInfo();
			int min = GetErinnerungInMinutes();
			TimeSpan span = new TimeSpan(0, min, 0);
			info.AlertTime = GetStart() - span;
			info.TimeBeforeStart = span;

			coll.Add(info);
			return new ReminderInfoCollectionXmlPersistenceHelper(coll).ToXml();
		}

		/// <summary>
		/// Combines the picker's calendar day with the time of day from the time box: a day at
		/// 00:00 plus 08:30 gives that day at 08:30.
		/// </summary>
		private DateTime GetStart()
		{
			DateTime date = (DateTime)gbDateTimePicker.Value;
			DateTime day = date.Date;
			return day.AddTicks(gbTimeTextBoxUhrzeit.DateTime.TimeOfDay.Ticks);
		}

		private int SaveTermin()
		{
			DataTableRepository repo = new DataTableRepository(VELVORA.GEObüro.Data.OleDb.GBDB.Instance, "SELECT * FROM GBTermin WHERE ID=-1");
			repo.Load();
			DataTable tab = repo.DataTable;
			DataRow dr = tab.NewRow();

			DateTime von = GetStart();
			dr["Datum_von"] = von;
			// Dauer is in hours and may be fractional: 1.5 gives an end 90 minutes after the
			// start.
			dr["Datum_bis"] = von.AddHours(gbFloatTextBoxDauer.Value);
			dr["#Terminart"] = kalenderData.Terminart;
			dr["Ort"] = gbTextBoxOrt.Text as string;
			dr["Betreff"] = gbTextBoxBetreff.Text as string ?? string.Empty;
			dr["Beschreibung"] = gbMultiLineTextBoxText.Text as string;
			dr["erzeugt"] = DateTime.Now;
			dr["#Mitarbeiter#erzeugt_von"] = GEObüroMain.MitarbeiterID;
			// Uses the appointment type's display status and falls back to 2 when the lookup
			// returns null or a non-int.
			dr["Status"] = GetStatusId(kalenderData.Terminart) ?? 2;
			if (vorgangsID > 0)
				dr["#Vorgang"] = vorgangsID;
			if (auftragsID > 0)
				dr["#Auftrag"] = auftragsID;


			tab.Rows.Add(dr);
			repo.Save();

			// The ID is read back after Save; the cast expects Save to have filled in the
			// generated key.
			return (int)dr["ID"];
		}

		/// <summary>
		/// Determines the StatusId for the given TerminArt
		/// </summary>
		/// <param name="terminart"></param>
		private int? GetStatusId(int terminart)
		{
			// The "as int?" cast yields null for DBNull, for a missing row or for a non-int column
			// type.
			return connector.CreateCommand(String.Format("select [#AppointmentStatus#Anzeigen_als] from GBTerminart where ID = {0}", terminart)).ExecuteScalar() as int?;
		}

		private void doTerminkalender()
		{
			// A type of zero or less skips the database entirely, leaving only the mail and file
			// part.
			if( kalenderData.Terminart > 0 )
			{
				int id = SaveTermin();
				
				SaveTerminRessourcen(kalenderData, id);

				if(kalenderData.BearbeitenNachSpeichern)
				{
					Action action = () =>
					{
						GEObüroMain.gbform.Edit("Termin", id);
					};

					// Inside a transaction the editor is opened only after commit. Otherwise
					// BeginInvoke posts it to the main form's message loop, so it runs after the
					// current handler.
					if (connector.ExistTransaction())
						connector.AfterCommit.Add(action);
					else
						GEObüroMain.gbform.BeginInvoke(action);
				}
			}
		}


		/// <summary>
		/// Order of the result: the recipient first, then the employees' addresses, then the typed
		/// addresses. Duplicates are not removed, and the $ADR match ignores case.
		/// </summary>
		private IEnumerable<string> GetMailAdressen()
		{
			List<string> listMailAdressen = new List<string>();
			var pList = GetAusgewähltePersonen();
			var mList = GetContentList(gbTextBoxEmails, ";");

			if (pList.Count(o => o.ToUpper() == currentReceiverMail) > 0)
			{
				listMailAdressen.Add(GetAdressatenMail());
			}

			listMailAdressen.AddRange(GetMailsFromMitarbeiterkurznamen(pList));
			listMailAdressen.AddRange(mList);
			return listMailAdressen;
		}

		private IEnumerable<string> GetAusgewähltePersonen()
		{
			return GetContentList(gbTextBoxPersonen, ";");
		}

		private string GetAdressatenMail()
		{
			AdressDataManager adressDataManager = new AdressDataManager();
			string email = null;
			string name1 = null;
			// Because the condition on ak.Typ sits in WHERE, an address without a matching
			// communication row returns no row at all, so name1 is null in the exception message.
			string sqlSelectMail = "select ak.Wert 'email'," + adressDataManager.FirmaOderPerson + " Name1 from GBAdresse LEFT JOIN (" + adressDataManager.AdressKommunikationFirstSELECT + ") ak on ak.#adresse=GBADRESSE.ID where ak.Typ = 3 AND GBAdresse.ID=" + adressID.ToString();
			using(OleDbDataReader dr = GBDB.Instance.CreateCommand(sqlSelectMail).ExecuteReader())
			{
				if(dr.Read())
				{
					email = dr["email"] as string;
					name1 = dr["Name1"] as string;
				}
			}

			// The ApplicationException is caught in doSend and shown to the user.
			if(!String.IsNullOrEmpty(email))
				return email;
			else
				throw new ApplicationException("Adressat <" + name1 + ">: keine E-Mail-Adresse definiert!");
		}

		private IEnumerable<string> GetMailsFromMitarbeiterkurznamen(IEnumerable<string> personen)
		{
			List<string> mails = new List<string>();
			List<string> mitarbeiter = personen.ToList();
			// Remove drops only the first occurrence of each token, and only when the case matches
			// exactly.
			mitarbeiter.Remove(currentReceiverMail);
			mitarbeiter.Remove(currentUserMail);

			if (mitarbeiter.Count() > 0)
			{
				// Doubles single quotes for the SQL literal; for example, ABC and O'Neil become
				// ('ABC','O''Neil'). Names without a matching employee row add nothing, while a
				// row with an empty email throws.
				var inParam = String.Join("','", mitarbeiter.Select(m => m.Replace("'", "''")));
				string select = "select email, name from gbmitarbeiter where name in ('" + inParam + "')";
				using (OleDbDataReader dr = GBDB.Instance.CreateCommand(select).ExecuteReader())
				{
					while (dr.Read())
					{
						var email = dr["email"] as string;
						if (email != null && email != string.Empty)
						{
							mails.Add(email);
						}
						else
						{
							throw new ApplicationException(String.Format("Mitarbeiter <{0}>: keine Büro-E-Mail-Adresse definiert!\nBitte definieren Sie eine Büro-E-Mail-Adresse für Mitarbeiter {0}", dr["name"]));
						}
					}
				}
			}

			return mails;
		}

		private IEnumerable<string> GetContentList(GBTextBox textbox, string seperator)
		{
			// Null text gives an empty list; each character of the separator string splits.
			var list = ((textbox.Text != null ? textbox.Text.ToString().Split(seperator.ToCharArray()).ToList() : new List<string>()) as IEnumerable<string>);

			// Entries are trimmed and blank ones dropped: " a; ;b " becomes ["a","b"].
			return list.Where(entry => entry.Trim().Length > 0).Select(entry => entry.Trim()).ToList();
		}

		private void ExecuteTerminForCurrentUser(string tempVCalFile)
		{
			// UseShellExecute opens the .vcs file with whatever application is registered for it.
			Process process = new Process
				{
					StartInfo =
					{
						FileName = tempVCalFile,
						RedirectStandardOutput = false,
						UseShellExecute = true					
					}
				};
			process.Start();

			// Blocks until this form or its owner is activated again, then releases the Process
			// object without closing the started application.
			WaitUntilActivated();
			process.Dispose();
		}

		private bool ExistsUSRAdresse()
		{
			return GetContentList(gbTextBoxPersonen, ";").Count(o => o.ToUpper() == currentUserMail) > 0;
		}

		private void doOutlook()
		{
			var mails = GetMailAdressen();
			// A fixed file name in the temp folder, overwritten on every send.
			string tempDateiname = Path.GetTempPath() + "temp.vcs";

			// The file is written only when someone needs it, either mail recipients or the
			// current user.
			if(mails.Count() > 0 || ExistsUSRAdresse())
			{
				string vCal = createVCal();
				using(StreamWriter sw = new StreamWriter(tempDateiname, false, System.Text.Encoding.UTF8))
				{
					sw.Write(vCal);
				}
			}
			if (ExistsUSRAdresse())
			{
				ExecuteTerminForCurrentUser(tempDateiname);
			}

			if( mails.Count() > 0 )
			{
				Mapi mapi = new Mapi();
				mapi.Logon(new IntPtr(0));
				foreach(var entry in mails)
				{
					mapi.AddRecip(entry, null, MapiRecipientType.To);
				}
				string msgText = VELVORA.GEObüro.ML.ml.ml_string(3280, "Die angefügte Datei enthält einen Kalendereintrag für MS-Outlook\n(oder kompatible Systeme).\nWenn Sie die Datei öffnen und dann speichern,\nwird der Eintrag in Ihren Kalender übernommen.");
				mapi.Attach(tempDateiname);
				// The subject is "Termin: " plus Betreff; the file written above is the only
				// attachment.
				mapi.Send("Termin: " + gbTextBoxBetreff.Text, msgText, kalenderData.email);
				mapi.Logoff();
			}
		}

		private void WaitUntilActivated()
		{
			// Resets the flag before each wait. The parent is taken from Owner, then ActiveForm,
			// then the first open form. The loop polls every 100 ms, and DoEvents lets Activated
			// fire; there is no timeout.
			activated = false;
			Form parent = this.Owner;
			if (parent == null)
				parent = ActiveForm;
			if (parent == null && Application.OpenForms.Count > 0)
				parent = Application.OpenForms[0];
			if (parent != null)
				parent.Activated += new System.EventHandler(gbform_Activated);
			this.Activated += new System.EventHandler(gbform_Activated);
			do
			{
				System.Threading.Thread.Sleep(100);
				Application.DoEvents();
			}
			while (activated == false);
			// Removal with a new delegate instance works because delegates compare equal by target
			// and method.
			if (parent != null)
				parent.Activated -= new System.EventHandler(gbform_Activated);
			this.Activated -= new System.EventHandler(gbform_Activated);
		}

		private void gbform_Activated(object sender, System.EventArgs e)
		{
			activated = true;
		}

		private string createVCal()
		{
			// Uses the same start and end computation as GetStart and SaveTermin, so the file and
			// the database row agree.
			DateTime date = (DateTime)gbDateTimePicker.Value;
			DateTime day = date.Date;
			DateTime von = day.AddTicks(gbTimeTextBoxUhrzeit.DateTime.TimeOfDay.Ticks);
			DateTime bis = von.AddHours(gbFloatTextBoxDauer.Value);
			string ort = gbTextBoxOrt.Text as string;
			if(ort == null)
				ort = "";
			string text = gbMultiLineTextBoxText.Text as string;
			if(text == null)
				text = "";
			string betreff = gbTextBoxBetreff.Text as string;
			if(betreff == null)
				betreff = "";

			string reminder = GetVCalAlarm();
			string vCal = "BEGIN:VCALENDAR\r\n" + 
				"VERSION:2.0\r\n"+
				"BEGIN:VEVENT\r\n" +
				"DTSTART:" + formatVCalTime(von) + "\r\n" +
				"DTEND:" + formatVCalTime(bis) + "\r\n" +
				"LOCATION;ENCODING=QUOTED-PRINTABLE;CHARSET=utf-8:" + formatVCalText(ort) + "\r\n" +
				"DESCRIPTION;ENCODING=QUOTED-PRINTABLE;CHARSET=utf-8:" + formatVCalText(text) + "\r\n" +
				"SUMMARY;ENCODING=QUOTED-PRINTABLE;CHARSET=utf-8:" + formatVCalText(betreff) + "\r\n" +
				"PRIORITY:3\r\n" + 
				reminder +
				"END:VEVENT\r\n" +
				"END:VCALENDAR\r\n";
			return vCal;
		}

		private string GetVCalAlarm()
		{
			if (!IsErinnerungActive())
			{
				return string.Empty;
			}

			// The trigger is a negative duration before the start; 15 minutes gives
			// "TRIGGER:-PT15M".
			return string.Format("BEGIN:VALARM\r\n" +
			"ACTION:DISPLAY\r\n" +
			"DESCRIPTION:REMINDER\r\n" +
				"TRIGGER:-PT{0}M\r\n" +
			"END:VALARM\r\n", GetErinnerungInMinutes());
		}

		private int GetErinnerungInMinutes()
		{
			// The cast truncates: 90 seconds gives 1.
			return (int)durationEditReminder.Duration.TotalMinutes;
		}

		private bool IsErinnerungActive()
		{
			return checkEditReminder.Checked;
		}

		private string formatVCalTime(DateTime time)
		{
			// The value is treated as local time and written in UTC with a Z suffix; 10:00 local
			// at UTC+1 gives "…T090000Z".
			DateTime utcTime = time.ToUniversalTime();
			return String.Format("{0:0000}{1:00}{2:00}T{3:00}{4:00}{5:00}Z",
				utcTime.Year, utcTime.Month, utcTime.Day,
				utcTime.Hour, utcTime.Minute, utcTime.Second);
		}

		private string formatVCalText(string text)
		{
			// Umlauts and ß are transliterated, CR is dropped and LF becomes =0D=0A, so
			// "Straße\r\nNr" becomes "Strasse=0D=0ANr". No other characters are encoded.
			text = text.Replace("ä", "ae");
			text = text.Replace("ö", "oe");
			text = text.Replace("ü", "ue");
			text = text.Replace("Ä", "Ae");
			text = text.Replace("Ö", "Oe");
			text = text.Replace("Ü", "Ue");
			text = text.Replace("ß", "ss");
			text = text.Replace("\r", "");
			text = text.Replace("\n", "=0D=0A");
			return text;
		}

	}
}
