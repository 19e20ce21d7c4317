/*
 * Upgrades the database from its stored data version to DatenVersionNeu one numbered step at a
 * time, showing and logging each statement. CheckConvert reads the stored version, returns at once
 * when nothing is to be done, and otherwise opens an append-mode log and runs this form in its own
 * message loop. button1_Click then loops: inside a transaction it re-reads the version N, runs
 * ConvertN, stores N+1 in gbparameter and commits, until the target is reached. Most steps send
 * SQL through doSQL, which echoes it via showMessage to the status box and the static log writer,
 * so they need CheckConvert's writer to be open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Text;
using System.Xml;
using System.Collections;
using System.Data;
using System.Reflection;

using DevExpress.XtraEditors;

using VELVORA.Core.Contracts;
using VELVORA.Core.Data;

using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class GBConvert : Form
    {
		private GBLabel	label1;
		private GBLabel label2;
		private VELVORA.Core.Forms.Controls.GBTextBox textBox1;
		private VELVORA.Core.Forms.Controls.GBTextBox textBox2;
		private GBLabel label3;
		private VELVORA.Core.Forms.Controls.GBButton button1;
		private VELVORA.Core.Forms.Controls.GBButton button2;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container	components;

		/// <summary>
		/// Read-only log pane. button1_Click resets it to a header at the start of each version
		/// step, and showMessage appends every statement below that header, so it only shows the
		/// current step.
		/// </summary>
		private System.Windows.Forms.TextBox	status;
		/// <summary>
		/// Checked by default in the designer code; doSQL reads it before every statement, so
		/// changing it during a run affects only the statements that follow.
		/// </summary>
		private VELVORA.Core.Forms.Controls.GBCheckBox chkTimeout;
		/// <summary>
		/// Public skip button. CheckConvert shows it only when its admin argument is true, and its
		/// handler accepts the current stored version as final.
		/// </summary>
		public VELVORA.Core.Forms.Controls.GBButton gbButtonWeiter;
		/// <summary>
		/// Shown only while readBlz loads the bank code file; its range is that file's length in
		/// bytes.
		/// </summary>
		private System.Windows.Forms.ProgressBar progressBar1;

		/// <summary>
		/// Version currently stored in the database. CheckConvert sets it from the DatenVersion
		/// parameter, button1_Click re-reads and increments it on each pass, and
		/// gbButtonWeiter_Click copies it into DatenVersionNeu. Being static, it outlives the form
		/// instance.
		/// </summary>
		private static int	DatenVersionAlt = 0;
		/// <summary>
		/// Shared log writer, non-null only inside CheckConvert's using block. showMessage writes
		/// to it without a null check, so doSQL and showMessage can only run while CheckConvert has
		/// the dialog open. ImportLänder sends its commands directly and does not need it.
		/// </summary>
		private static StreamWriter	GBConvertLogfile = null;

		/// <summary>
		/// Target data version. button1_Click needs a case for every version from the stored one up
		/// to this value minus one, which is why the last case is 172 while this is 173. Raising it
		/// requires a matching ConvertN method and case.
		/// </summary>
		public static int	DatenVersionNeu = 173;

		/// <summary>
		/// Builds one dialog for CheckConvert. The designer layout is loaded first because the
		/// lines below read and change its texts.
		/// </summary>
		public GBConvert()
		{
			// Erforderlich für die Windows Form-Designerunterstützung
			InitializeComponent();

			// The caption and label2 texts from the resources are used as format strings, with the
			// product name filling their {0} placeholder.
			Text = string.Format(Text, Application.ProductName);
			label2.Text = string.Format(label2.Text, Application.ProductName);

			// The window icon is read from a resource embedded in the assembly of the main form
			// type, so the resource name has to match exactly.
			Icon = new Icon( System.Reflection.Assembly.GetAssembly(typeof(GEObüroMain)).GetManifestResourceStream("VELVORA.GEObüro.GEObüro.ico") );

			// The two read-only boxes show the stored and the target version; textBox1 is advanced
			// after every finished step in button1_Click.
			textBox1.Text = DatenVersionAlt;
			textBox2.Text = DatenVersionNeu;

			// Cancel is the default result, so closing the dialog by any path other than a
			// completed conversion or the skip button makes CheckConvert return false.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}


		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool	disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode mit dem Code-Editor nicht ändern.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBConvert));
			this.label1 = new GBLabel();
			this.label2 = new GBLabel();
			this.textBox1 = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.textBox2 = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.label3 = new GBLabel();
			this.button1 = new VELVORA.Core.Forms.Controls.GBButton();
			this.button2 = new VELVORA.Core.Forms.Controls.GBButton();
			this.status = new System.Windows.Forms.TextBox();
			this.chkTimeout = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.gbButtonWeiter = new VELVORA.Core.Forms.Controls.GBButton();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			// 
			// textBox2
			// 
			resources.ApplyResources(this.textBox2, "textBox2");
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			resources.ApplyResources(this.button2, "button2");
			this.button2.Name = "button2";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// status
			// 
			resources.ApplyResources(this.status, "status");
			this.status.Name = "status";
			this.status.ReadOnly = true;
			// 
			// chkTimeout
			// 
			this.chkTimeout.Checked = true;
			this.chkTimeout.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkTimeout, "chkTimeout");
			this.chkTimeout.Name = "chkTimeout";
			// 
			// gbButtonWeiter
			// 
			resources.ApplyResources(this.gbButtonWeiter, "gbButtonWeiter");
			this.gbButtonWeiter.Name = "gbButtonWeiter";
			this.gbButtonWeiter.Click += new System.EventHandler(this.gbButtonWeiter_Click);
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Name = "progressBar1";
			// 
			// GBConvert
			// 
			this.AcceptButton = this.button2;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.gbButtonWeiter);
			this.Controls.Add(this.chkTimeout);
			this.Controls.Add(this.status);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label2);
			this.Name = "GBConvert";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Called before the application's main work. Returns true at once when the stored version
		/// already equals DatenVersionNeu; otherwise it shows the conversion dialog and returns
		/// true only if the dialog closed with OK, which happens after every step succeeded or
		/// after the skip button was used. The admin flag decides whether that skip button is
		/// visible.
		/// </summary>
		public static bool CheckConvert(bool admin)
		{
			// Reads the version from the same gbparameter row named DatenVersion that
			// button1_Click updates after each step.
			DatenVersionAlt = Parameter.ReadIntParameter("DatenVersion", true);

			// Fast path: no log file is created and no dialog appears when nothing needs
			// converting.
			if( DatenVersionNeu == DatenVersionAlt ) return true;

			bool ergebnis = false;

			// The file name is appended to the configured base path by plain concatenation, so
			// that path is used as it stands; only the application-directory fallback gets a
			// backslash appended.
			string	logPfad = GEObüroMain.GBEinstellungen.Basispfad;
			if( !Directory.Exists(logPfad) ) logPfad = AppDomain.CurrentDomain.BaseDirectory + "\\";

			// The writer appends, using the system default ANSI encoding, so every run adds its
			// header and statements to the same GBConvert.log; the using block closes the file
			// once the dialog has finished.
			using( GBConvertLogfile = new StreamWriter(logPfad + "GBConvert.log", true, Encoding.Default) )
			{
				// Header line with date, time, product name and version, and the old and new data
				// version.
				GBConvertLogfile.Write(string.Format(ML.ml.ml_string(2257, 
					"--- Datum: {0} {1}, {2}, Konvertierung von Datenversion {3} auf Datenversion {4}"), 
					DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), 
					Application.ProductName + " V" + GBForm.GEObüroParameter.ProductVersion,
					DatenVersionAlt, DatenVersionNeu) );
				GBConvertLogfile.Write(Environment.NewLine);
				
				// Non-admins don't see the skip button and are left with the convert and cancel
				// buttons.
				GBConvert	c = new GBConvert();
				c.gbButtonWeiter.Visible = admin;

				c.ShowInTaskbar = true;

				// The splash screen is hidden so it does not cover the dialog and is shown again
				// after the dialog closes.
				if( GEObüroMain.splashForm != null ) GEObüroMain.splashForm.Hide();
				// Application.Run starts a message loop on this thread and blocks until the form
				// closes. Windows Forms rejects a second message loop on the same thread, so this
				// method has to be called before the main loop is running.
				Application.Run(c);
				// DialogResult is still Cancel unless button1_Click completed every step or
				// gbButtonWeiter_Click set OK.
				ergebnis = ( c.DialogResult == DialogResult.OK );
				if( GEObüroMain.splashForm != null ) GEObüroMain.splashForm.Show();
			}

			// The disposed writer is dropped here; showMessage must not be called after this
			// point.
			GBConvertLogfile = null;

			return ergebnis;
		}

		/// <summary>
		/// When GEObüroParameter.OnlyKonvert is true, the conversion starts without user input by
		/// simulating a click on the convert button, and this happens every time the form is
		/// activated.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated (e);
			if( GBForm.GEObüroParameter.OnlyKonvert )
			{
				button1.PerformClick();
			}
		}

		/// <summary>
		/// Der Klick-Event-Handler für den OK-Knopf besteht aus einem Konvert-Case für alte Versionsnummern
		/// und Verbindungsaufbauten zum Initialisieren und Schließen aller relevanten Verbindungen.
		/// Die Versionsnummer wird notifiziert und für den nächstenmal zurückgeschrieben, falls der Aufruf schief
		/// läuft werden alle Transaktionen abgebrochen.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			// The wait cursor is set once for the whole run; the window stays responsive during
			// long steps only through the Application.DoEvents call in showMessage.
			Cursor.Current = Cursors.WaitCursor;
			
			try 
			{
				// Each pass converts exactly one version. Example: stored 170, target 173 — pass
				// one runs Convert170 and stores 171, pass two runs Convert171 and stores 172,
				// pass three runs Convert172 and stores 173, and the loop ends. Every pass commits
				// on its own, so earlier passes stay applied when a later one fails, and a retry
				// resumes at the failed version.
				while( DatenVersionAlt != DatenVersionNeu )
				{
					// A step and its version update share one transaction, so a failing step
					// leaves the stored version unchanged.
					GBDB.Instance.BeginTransaction();
					// The version is read again from the database inside the transaction rather
					// than taken from the static field, so the step chosen always matches what is
					// stored; when it already equals the target, the pass commits an empty
					// transaction and the loop ends.
					DatenVersionAlt = Parameter.ReadIntParameter("DatenVersion", true);
					if( DatenVersionAlt != DatenVersionNeu )
					{
						// The status box is reset to a header naming this step's source and target
						// version; showMessage appends the statements under it.
						status.Text = string.Format(ML.ml.ml_string(4008, "Konvertierung von Version {0} nach Version {1}:\r\n"), DatenVersionAlt, DatenVersionAlt+1);

						// Dispatch by stored version: case N runs ConvertN and leads to version
						// N+1. A stored version without a case, such as one above the target or a
						// negative one, reaches default and throws, and the pass is rolled back.
						switch( DatenVersionAlt )
						{
							case 0: Convert0(); break;
							case 1: Convert1(); break;
							case 2: Convert2(); break;
							case 3: Convert3(); break;
							case 4: Convert4(); break;
							case 5: Convert5(); break;
							case 6: Convert6(); break;
							case 7: Convert7(); break;
							case 8: Convert8(); break;
							case 9: Convert9(); break;
							case 10: Convert10(); break;
							case 11: Convert11(); break;
							case 12: Convert12(); break;
							case 13: Convert13(); break;
							case 14: Convert14(); break;
							case 15: Convert15(); break;
							case 16: Convert16(); break;
							case 17: Convert17(); break;
							case 18: Convert18(); break;
							case 19: Convert19(); break;
							case 20: Convert20(); break;
							case 21: Convert21(); break;
							case 22: Convert22(); break;
							case 23: Convert23(); break;
							case 24: Convert24(); break;
							case 25: Convert25(); break;
							case 26: Convert26(); break;
							case 27: Convert27(); break;
							case 28: Convert28(); break;
							case 29: Convert29(); break;
							case 30: Convert30(); break;
							case 31: Convert31(); break;
							case 32: Convert32(); break;
							case 33: Convert33(); break;
							case 34: Convert34(); break;
							case 35: Convert35(); break;
							case 36: Convert36(); break;
							case 37: Convert37(); break;
							case 38: Convert38(); break;
							case 39: Convert39(); break;
							case 40: Convert40(); break;
							case 41: Convert41(); break;
							case 42: Convert42(); break;
							case 43: Convert43(); break;
							case 44: Convert44(); break;
							case 45: Convert45(); break;
							case 46: Convert46(); break;
							case 47: Convert47(); break;
							case 48: Convert48(); break;
							case 49: Convert49(); break;
							case 50: Convert50(); break;
							case 51: Convert51(); break;
							case 52: Convert52(); break;
							// Version 53 has no step method; the pass still raises the stored
							// version to 54.
							case 53: break;
							case 54: Convert54(); break;
							case 55: Convert55(); break;
							case 56: Convert56(); break;
							case 57: Convert57(); break;
							case 58: Convert58(); break;
							case 59: Convert59(); break;
							case 60: Convert60(); break;
							case 61: Convert61(); break;
							case 62: Convert62(); break;
							case 63: Convert63(); break;
							case 64: Convert64(); break;
							case 65: Convert65(); break;
							case 66: Convert66(); break;
							case 67: Convert67(); break;
							case 68: Convert68(); break;
							case 69: Convert69(); break;
							case 70: Convert70(); break;
							case 71: Convert71(); break;
							case 72: Convert72(); break;
							case 73: Convert73(); break;
							case 74: Convert74(); break;
							case 75: Convert75(); break;
							case 76: Convert76(); break;
							case 77: Convert77(); break;
							case 78: Convert78(); break;
							case 79: Convert79(); break;
							case 80: Convert80(); break;
							case 81: Convert81(); break;
							case 82: Convert82(); break;
							case 83: Convert83(); break;
							case 84: Convert84(); break;
							case 85: Convert85(); break;
							case 86: Convert86(); break;
							case 87: Convert87(); break;
							case 88: Convert88(); break;
							case 89: Convert89(); break;
							case 90: Convert90(); break;
							case 91: Convert91(); break;
							case 92: Convert92(); break;
							case 93: Convert93(); break;
							case 94: Convert94(); break;
							case 95: Convert95(); break;
							case 96: Convert96(); break;
							case 97: Convert97(); break;
							case 98: Convert98(); break;
							case 99: Convert99(); break;
							case 100: Convert100(); break;
							case 101: Convert101(); break;
							case 102: Convert102(); break;
							case 103: Convert103(); break;
							case 104: Convert104(); break;
							case 105: Convert105(); break;
							case 106: Convert106(); break;
							case 107: Convert107(); break;
							case 108: Convert108(); break;
							case 109: Convert109(); break;
							case 110: Convert110(); break;
							case 111: Convert111(); break;
							case 112: Convert112(); break;
							case 113: Convert113(); break;
							case 114: Convert114(); break;
							case 115: Convert115(); break;
							case 116: Convert116(); break;
							case 117: Convert117(); break;
							case 118: Convert118(); break;
							case 119: Convert119(); break;
							case 120: Convert120(); break;
							case 121: Convert121(); break;
							case 122: Convert122(); break;
							case 123: Convert123(); break;
							case 124: Convert124(); break;
							case 125: Convert125(); break;
							case 126: Convert126(); break;
							case 127: Convert127(); break;
							case 128: Convert128(); break;
							case 129: Convert129(); break;
							case 130: Convert130(); break;
							case 131: Convert131(); break;
							case 132: Convert132(); break;
							case 133: Convert133(); break;
							case 134: Convert134(); break;
							case 135: Convert135(); break;
							case 136: Convert136(); break;
							case 137: Convert137(); break;
							case 138: Convert138(); break;
							case 139: Convert139(); break;
							case 140: Convert140(); break;
							case 141: Convert141(); break;
							case 142: Convert142(); break;
							case 143: Convert143(); break;
							case 144: Convert144(); break;
							case 145: Convert145(); break;
							case 146: Convert146(); break;
							case 147: Convert147(); break;
							case 148: Convert148(); break;
							case 149: Convert149(); break;
							case 150: Convert150(); break;
							case 151: Convert151(); break;
							case 152: Convert152(); break;
							case 153: Convert153(); break;
							case 154: Convert154(); break;
							case 155: Convert155(); break;
							case 156: Convert156(); break;
							case 157: Convert157(); break;
							case 158: Convert158(); break;
							case 159: Convert159(); break;
							case 160: Convert160(); break;
							case 161: Convert161(); break;
							case 162: Convert162(); break;
							case 163: Convert163(); break;
							case 164: Convert164(); break;
							case 165: Convert165(); break;
							case 166: Convert166(); break;
							case 167: Convert167(); break;
							case 168: Convert168(); break;
							case 169: Convert169(); break;
							case 170: Convert170(); break;
							case 171: Convert171(); break;	// Änderung in Artikelstamm von gepflegten Artikeln
							case 172: Convert172(); break;	// Migrationstabelle anlegen

							// The message names the unmatched version; the catch block below rolls
							// back and shows it.
							default: 
								throw new Exception(string.Format(ML.ml.ml_string(2259,
									"keine passende Konvertierung für Datenversion {0} vorhanden"), DatenVersionAlt) );
						}

						// The static field and textBox1 are advanced together; the new value is
						// then written to gbparameter inside the still open transaction.
						textBox1.Text = DatenVersionAlt += 1;

						// The version is stored as text in the wert column. This statement also
						// goes through doSQL, so it appears in the log after the step's own
						// statements.
						doSQL("update gbparameter set wert='" + DatenVersionAlt.ToString() + "' where name='DatenVersion'");
					}
					// Convert24, Convert72 and Convert132 commit on their own partway through. Work done
					// before that point in those steps stays committed even if this pass later
					// fails.
					GBDB.Instance.CommitTransaction();
					status.Text += "\r\n";
				}

				DialogResult = DialogResult.OK;
			}
			catch(Exception ex)
			{
				// Rolls back only the current pass; passes committed before it keep their changes
				// and their version number.
				GBDB.Instance.RollbackTransaction();
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

			}
			// Only a completed run closes the form. After an error it stays open with DialogResult
			// still Cancel, so the user can retry the failed step or close the dialog.
			if( DialogResult == DialogResult.OK ) Close();
		}

		/// <summary>
		/// Closes without converting. The form's AcceptButton is this button, so pressing Enter
		/// closes the dialog too; DialogResult keeps the Cancel value set in the constructor and
		/// CheckConvert returns false.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Zeigt einen SQL-String an, protokolliert und führt ihn aus
		/// </summary>
		/// <param name="s">Auszuführender SQL-String, üblicherweise ein update</param>
		private void doSQL( string s )
		{
			// The statement is shown and logged before it runs, so when ExecuteNonQuery throws,
			// the log ends with the statement that failed.
			showMessage( s );

			OleDbCommand	cmd = GBDB.Instance.CreateCommand(s);
			// A checked box keeps whatever timeout CreateCommand gave the command; unchecked, the
			// timeout becomes 0, which ADO.NET treats as waiting without limit.
			if( chkTimeout.CheckState != CheckState.Checked ) cmd.CommandTimeout = 0;
			
			// Each call sends one command text, so several statements separated by semicolons in
			// one string run as a single batch.
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Writes a statement or note to the status box and the log. Every line is trimmed and the
		/// lines are joined again with the platform newline; leading blank lines vanish because
		/// nothing is appended while the builder is still empty. Example: "\r\n  create x(\r\n\ta
		/// int)" becomes "create x(" and "a int)" on two lines.
		/// </summary>
		private void showMessage( string s )
		{
			TextReader r = new StringReader( s );
			StringBuilder	sb = new StringBuilder();

			string	line;
			while( (line = r.ReadLine()) != null )
			{
				if( sb.Length > 0 ) sb.Append(Environment.NewLine);
				sb.Append(line.Trim());
			}

			s = sb.ToString();
			status.Text += s + "\r\n";
			// Placing the caret at the end and scrolling to it keeps the newest statement visible.
			status.Select(status.TextLength, 0);
			status.ScrollToCaret();
			// Requires CheckConvert's writer to be open. StreamWriter buffers its output, so the
			// text reaches the file when the writer is flushed or closed.
			GBConvertLogfile.WriteLine( s );
			// Processes pending window messages so the status box repaints between statements;
			// button clicks queued in the meantime are handled here as well.
			Application.DoEvents();
		}

		/// <summary>
		/// Credit limits stored as 0 become null.
		/// </summary>
		private void Convert0()
		{
			doSQL("update gbadresse set kreditrahmen=null where kreditrahmen=0");
		}

		/// <summary>
		/// Adds an archive date, creation and change dates, and creator and editor columns that
		/// reference GBBenutzer.
		/// </summary>
		private void Convert1()
		{
			doSQL("alter table gbadresse add Datum_archiviert smalldatetime, #Benutzer_#angelegt int foreign key references GBBenutzer (ID), Datum_angelegt smalldatetime, #Benutzer_#geändert int foreign key references GBBenutzer (ID), Datum_geändert smalldatetime");
		}

		/// <summary>
		/// Turns the plain document number in gbvorgang into a foreign key to GBDokument.
		/// </summary>
		private void Convert2()
		{
			doSQL("sp_rename 'gbvorgang.dokumentnr', '#Dokument','COLUMN'");
			// Both tables are emptied in one batch, gbdruckliste first, before GBDokument is
			// filled again.
			doSQL("delete from gbdruckliste; delete from gbdokument");
			// With IDENTITY_INSERT on, each distinct old document number becomes a GBDokument row
			// whose ID equals that number, so existing references stay valid; the name is the
			// number as text.
			doSQL("set identity_insert gbdokument on; insert into gbdokument (id, name) select distinct #dokument, convert(varchar, #dokument) from gbvorgang where #dokument is not null;  set identity_insert gbdokument off");
			// Added last, because it only succeeds once every referenced number exists as an ID.
			doSQL("alter table gbvorgang add FOREIGN KEY (#dokument) REFERENCES GBDokument (ID)");
		}

		/// <summary>
		/// Changes the password column to nvarchar(30).
		/// </summary>
		private void Convert3()
		{
			doSQL("alter table gbbenutzer alter column passwort nvarchar(30)");
		}

		/// <summary>
		/// Adds ntext note columns to orders and addresses.
		/// </summary>
		private void Convert4()
		{
			doSQL("alter table gbauftrag add Notizen ntext");
			doSQL("alter table gbadresse add Notizen ntext");
		}

		/// <summary>
		/// Lets a gbvorgang row exist without an order.
		/// </summary>
		private void Convert5()
		{
			doSQL("alter table gbvorgang alter column #auftrag int null");
		}

		/// <summary>
		/// Creates the account type table for bookkeeping.
		/// </summary>
		private void Convert6()
		{
			// Buchhaltungs-Modul
			doSQL("create table dbo.GBKontotyp (ID int not null identity(1,1) PRIMARY KEY, Name VarChar(50) not null)");
		}

		/// <summary>
		/// No schema change; the pass still raises the version from 7 to 8.
		/// </summary>
		private void Convert7()
		{
		}

		/// <summary>
		/// Creates GBKonto and fills it with 26 catch-all accounts.
		/// </summary>
		private void Convert8()
		{
			doSQL("create table dbo.GBKonto (ID int not null identity(1,1) PRIMARY KEY, Kurzname varchar(4), Kontonummer int not null, Name VarChar(50) not null, USTSatz float,  #Kontotyp int foreign key references GBKontotyp (ID))");
			// The batch inserts until GBKonto holds 26 rows, starting at letter A and number 10100
			// and moving one letter and 100 numbers per row: A 10100 'Diverse A', B 10200, and so
			// on up to Z 12600. The count covers all rows of the table, which is empty right after
			// the create above.
			doSQL("DECLARE @buchstabe char(4) DECLARE @asciiStelle int DECLARE @nummer int SET @buchstabe = 'A' SET @nummer = '10100' while (select COUNT(id) From GBKonto) < $26 BEGIN SET @asciiStelle = Ascii(@buchstabe) insert GBKonto (Kontonummer,Kurzname,Name) VALUES (@nummer,@buchstabe,'Diverse ' + @buchstabe) Set @nummer = @nummer + 100 Set @buchstabe = CHAR(@asciiStelle + 1) END");
		}

		/// <summary>
		/// Converts the plain account numbers of GBAdresse and then GBBuchung into references to
		/// GBKonto; the second call sees the accounts the first one created, so no number is
		/// inserted twice.
		/// </summary>
		private void Convert9()
		{
			doConversion9("GBAdresse");
			doConversion9("GBBuchung");
		}

		/// <summary>
		/// Turns the Konto column of the given table into a #Konto foreign key in four steps:
		/// rename the column, create a GBKonto row for every referenced number that has none,
		/// rewrite each number to the ID of its account, and add the constraint, which needs every
		/// value to be an ID by then.
		/// </summary>
		private void doConversion9( string tableName )
		{
			doSQL("sp_rename '" + tableName + ".Konto', '#Konto'");

			StringBuilder	sb = new StringBuilder();
			sb.Append("DECLARE @kontonummer int");
			sb.Append(" DECLARE @lastKontonummer int");
			sb.Append(" DECLARE @newKontoID int");
			sb.Append(" set @lastKontonummer = '-2'");
			sb.Append(" DECLARE adress_konto CURSOR FOR");
			// Ordered by number so equal numbers arrive next to each other; @lastKontonummer,
			// starting at -2, lets the loop skip repeats. Example: 4000, 4000, 4100 with 4000
			// already in GBKonto inserts only 4100, named 'Konto 4100' and without short name.
			sb.Append(" SELECT #konto FROM " + tableName + " WHERE #konto is not null order by #konto" );
			sb.Append(" OPEN adress_konto");
			sb.Append(" FETCH NEXT FROM adress_konto into @kontonummer" );
			sb.Append(" WHILE @@FETCH_STATUS = 0");
			sb.Append(" BEGIN");
			sb.Append(" if (@kontonummer <> @lastKontonummer)");
			sb.Append(" BEGIN");
			sb.Append(" if (select COUNT(id) From GBKonto where kontonummer = @kontonummer) = $0");
			sb.Append(" BEGIN");
			sb.Append(" insert GBKonto (Kontonummer,Kurzname, Name)");
			sb.Append(" VALUES (@kontonummer,null,'Konto ' + convert (varchar, @kontonummer))");
			sb.Append(" END");
			sb.Append(" END");
			sb.Append(" set @lastKontonummer = @kontonummer");
			sb.Append(" FETCH NEXT FROM adress_konto into @kontonummer" );
			sb.Append(" END");
			sb.Append(" CLOSE adress_konto");
			sb.Append(" DEALLOCATE adress_konto");

			// Each batch is built without line breaks, so it appears as one long line in the log.
			doSQL(sb.ToString());

			sb.Remove(0, sb.Length);

			sb.Append("DECLARE @new_kontonummer int");
			sb.Append(" DECLARE @new_kontoID int");
			sb.Append(" DECLARE new_KontoID CURSOR FOR");
			// Every GBKonto row, not just the new ones, drives the mapping: rows whose #Konto
			// equals an account's Kontonummer receive that account's ID.
			sb.Append(" SELECT ID, kontonummer FROM GBKonto");
			sb.Append(" OPEN new_kontoID");
			sb.Append(" FETCH NEXT FROM new_kontoID into @new_kontoID, @new_kontonummer" );
			sb.Append(" WHILE @@FETCH_STATUS = 0");
			sb.Append(" BEGIN");
			sb.Append(" UPDATE " + tableName);
			sb.Append(" SET " + tableName + ".#Konto = @new_kontoID");
			sb.Append(" WHERE " + tableName + ".#Konto = @new_kontonummer");
			sb.Append(" FETCH NEXT FROM new_kontoID into @new_kontoID, @new_kontonummer" );
			sb.Append(" END");
			sb.Append(" CLOSE new_kontoID");
			sb.Append(" DEALLOCATE new_kontoID");

			doSQL(sb.ToString());

			// The constraint is validated against existing rows, so every remaining #Konto value
			// must now exist as a GBKonto ID.
			doSQL("alter table " + tableName + " add FOREIGN KEY (#Konto) REFERENCES GBKonto (ID)");		
		}

		/// <summary>
		/// Turns GBBuchung.Typ into a foreign key to GBBuchungsart and adds an 8-character invoice
		/// number.
		/// </summary>
		private void Convert10()
		{
			doSQL("sp_rename 'GBBuchung.Typ', '#Buchungsart'");
			doSQL("alter table GBBuchung add FOREIGN KEY (#Buchungsart) REFERENCES GBBuchungsart (ID)");

			doSQL("alter table GBBuchung ADD RechnungsNr VARCHAR(8)");

		}

		/// <summary>
		/// Makes the invoice link of a booking optional and adds a counter-account reference to
		/// GBKonto.
		/// </summary>
		private void Convert11()
		{
			doSQL("alter table gbbuchung alter column #rechnung int null");
			doSQL("alter table gbbuchung add #Gegenkonto int null");
			doSQL("alter table GBBuchung add FOREIGN KEY (#GegenKonto) REFERENCES GBKonto (ID)");
		}

		/// <summary>
		/// Renames the counter-account column and adds booking type -2 'Ausbuchung' with a fixed
		/// ID.
		/// </summary>
		private void Convert12()
		{
			doSQL("sp_rename 'GBBuchung.#Gegenkonto', '#Konto#Gegenkonto'");
			// The insert is guarded by a count of ID -2, so an existing row is left as it is;
			// IDENTITY_INSERT allows the fixed negative ID.
			doSQL("declare @cnt int; select @cnt=count(*) from gbbuchungsart where id=-2; if (@cnt=0) begin set identity_insert GBBuchungsart on;insert into GBBuchungsart (id, name) values (-2,'Ausbuchung'); set identity_insert GBBuchungsart off; end");
		}

		/// <summary>
		/// Makes the parameter value column ntext and NOT NULL, which SQL Server only accepts while
		/// no row holds a null value.
		/// </summary>
		private void Convert13()
		{
			doSQL("alter table gbparameter alter column wert ntext not null");
		}

		/// <summary>
		/// Adds a four-character document type.
		/// </summary>
		private void Convert14()
		{
			doSQL("ALTER TABLE GBDokument ADD Dokumenttyp VARCHAR(4)");
		}

		/// <summary>
		/// Adds receipt number and booking text, and makes the booking type optional.
		/// </summary>
		private void Convert15()
		{
			doSQL("alter table gbbuchung add Belegnr int");
			doSQL("alter table gbbuchung add Buchungstext varchar(50)");
			doSQL("alter table gbbuchung  alter column #buchungsart int null");
		}

		
		/// <summary>
		/// Drops the VAT rate from accounts and adds a bank account flag defaulting to 0.
		/// </summary>
		private void Convert16()
		{
			doSQL("alter table gbkonto drop column ustsatz");
			doSQL("alter table gbkonto add Bankkonto bit default 0");
		}

		
		/// <summary>
		/// Moves the printer settings of GBDruckart from separate columns into one Konfig text
		/// column.
		/// </summary>
		private void Convert17()
		{
			StringBuilder	sb = new StringBuilder();
			// SQL Server refuses to drop a column while a default constraint is bound to it, and
			// such constraints carry generated names, so the batch looks up the default on Kopien
			// in sysobjects and sysconstraints and drops it with dynamic SQL before the column
			// drops below.
			sb.Append("DECLARE @defname VARCHAR(100), @cmd VARCHAR(1000) ");
			sb.Append("SET @defname = (SELECT name FROM sysobjects so JOIN sysconstraints sc ");
			sb.Append("ON so.id = sc.constid ");
			sb.Append("WHERE object_name(so.parent_obj) = 'GBDruckart' AND so.xtype = 'D' ");
			sb.Append("AND sc.colid = (SELECT colid FROM syscolumns WHERE id = object_id('GBDruckart') AND name = 'Kopien')) ");
			sb.Append("SET @cmd = 'ALTER TABLE GBDruckart DROP CONSTRAINT '+ @defname ");
			sb.Append("EXEC(@cmd) ");

			doSQL( sb.ToString() );
			doSQL("ALTER TABLE GBDruckart DROP COLUMN Drucker");
			doSQL("ALTER TABLE GBDruckart DROP COLUMN Schacht");
			doSQL("ALTER TABLE GBDruckart DROP COLUMN Kopien");
			doSQL("ALTER TABLE GBDruckart DROP COLUMN Duplex");
			doSQL("ALTER TABLE GBDruckart DROP COLUMN Makro");
			// The new Konfig column starts empty for existing rows; Convert19 inserts rows that
			// carry a value.
			doSQL("ALTER TABLE GBDruckart ADD Konfig text");
		}

		
		/// <summary>
		/// Adds a sort order with default 1 to address types and an estimate text to order types.
		/// </summary>
		private void Convert18()
		{
			doSQL("ALTER TABLE GBAdresstyp ADD Sortierung INT NOT NULL DEFAULT 1");
			doSQL("ALTER TABLE GBAuftragsart ADD Schätzung TEXT NULL");
		}

		
		/// <summary>
		/// Inserts six print types named after their macro. Each Konfig value is a serialized
		/// DataSet: an inline schema for a Konfig table with Drucker, Schacht, Kopien, Duplex and
		/// Makro, followed by one row with printer 'Standard', no tray, 0 copies, no duplex and the
		/// macro equal to the print type's name.
		/// </summary>
		private void Convert19()
		{
			doSQL("INSERT INTO GBDruckart (Name, Konfig) VALUES ('Blankoart', '<NewDataSet>\r\n  <xs:schema id=\"NewDataSet\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">\r\n    <xs:element name=\"NewDataSet\" msdata:IsDataSet=\"true\" msdata:Locale=\"de-DE\">\r\n      <xs:complexType>\r\n        <xs:choice maxOccurs=\"unbounded\">\r\n          <xs:element name=\"Konfig\">\r\n            <xs:complexType>\r\n              <xs:sequence>\r\n                <xs:element name=\"Drucker\" type=\"xs:string\" />\r\n                <xs:element name=\"Schacht\" type=\"xs:string\" minOccurs=\"0\" />\r\n                <xs:element name=\"Kopien\" type=\"xs:int\" default=\"1\" minOccurs=\"0\" />\r\n                <xs:element name=\"Duplex\" type=\"xs:boolean\" default=\"false\" />\r\n                <xs:element name=\"Makro\" type=\"xs:string\" minOccurs=\"0\" />\r\n              </xs:sequence>\r\n            </xs:complexType>\r\n          </xs:element>\r\n        </xs:choice>\r\n      </xs:complexType>\r\n    </xs:element>\r\n  </xs:schema>\r\n  <Konfig>\r\n    <Drucker>Standard</Drucker>\r\n    <Schacht />\r\n    <Kopien>0</Kopien>\r\n    <Duplex>false</Duplex>\r\n    <Makro>Blankoart</Makro>\r\n  </Konfig>\r\n</NewDataSet>')");
			doSQL("INSERT INTO GBDruckart (Name, Konfig) VALUES ('Briefart', '<NewDataSet>\r\n  <xs:schema id=\"NewDataSet\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">\r\n    <xs:element name=\"NewDataSet\" msdata:IsDataSet=\"true\" msdata:Locale=\"de-DE\">\r\n      <xs:complexType>\r\n        <xs:choice maxOccurs=\"unbounded\">\r\n          <xs:element name=\"Konfig\">\r\n            <xs:complexType>\r\n              <xs:sequence>\r\n                <xs:element name=\"Drucker\" type=\"xs:string\" />\r\n                <xs:element name=\"Schacht\" type=\"xs:string\" minOccurs=\"0\" />\r\n                <xs:element name=\"Kopien\" type=\"xs:int\" default=\"1\" minOccurs=\"0\" />\r\n                <xs:element name=\"Duplex\" type=\"xs:boolean\" default=\"false\" />\r\n                <xs:element name=\"Makro\" type=\"xs:string\" minOccurs=\"0\" />\r\n              </xs:sequence>\r\n            </xs:complexType>\r\n          </xs:element>\r\n        </xs:choice>\r\n      </xs:complexType>\r\n    </xs:element>\r\n  </xs:schema>\r\n  <Konfig>\r\n    <Drucker>Standard</Drucker>\r\n    <Schacht />\r\n    <Kopien>0</Kopien>\r\n    <Duplex>false</Duplex>\r\n    <Makro>Briefart</Makro>\r\n  </Konfig>\r\n</NewDataSet>')");
			doSQL("INSERT INTO GBDruckart (Name, Konfig) VALUES ('Rechnung', '<NewDataSet>\r\n  <xs:schema id=\"NewDataSet\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">\r\n    <xs:element name=\"NewDataSet\" msdata:IsDataSet=\"true\" msdata:Locale=\"de-DE\">\r\n      <xs:complexType>\r\n        <xs:choice maxOccurs=\"unbounded\">\r\n          <xs:element name=\"Konfig\">\r\n            <xs:complexType>\r\n              <xs:sequence>\r\n                <xs:element name=\"Drucker\" type=\"xs:string\" />\r\n                <xs:element name=\"Schacht\" type=\"xs:string\" minOccurs=\"0\" />\r\n                <xs:element name=\"Kopien\" type=\"xs:int\" default=\"1\" minOccurs=\"0\" />\r\n                <xs:element name=\"Duplex\" type=\"xs:boolean\" default=\"false\" />\r\n                <xs:element name=\"Makro\" type=\"xs:string\" minOccurs=\"0\" />\r\n              </xs:sequence>\r\n            </xs:complexType>\r\n          </xs:element>\r\n        </xs:choice>\r\n      </xs:complexType>\r\n    </xs:element>\r\n  </xs:schema>\r\n  <Konfig>\r\n    <Drucker>Standard</Drucker>\r\n    <Schacht />\r\n    <Kopien>0</Kopien>\r\n    <Duplex>false</Duplex>\r\n    <Makro>Rechnung</Makro>\r\n  </Konfig>\r\n</NewDataSet>')");
			doSQL("INSERT INTO GBDruckart (Name, Konfig) VALUES ('Rechnung2', '<NewDataSet>\r\n  <xs:schema id=\"NewDataSet\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">\r\n    <xs:element name=\"NewDataSet\" msdata:IsDataSet=\"true\" msdata:Locale=\"de-DE\">\r\n      <xs:complexType>\r\n        <xs:choice maxOccurs=\"unbounded\">\r\n          <xs:element name=\"Konfig\">\r\n            <xs:complexType>\r\n              <xs:sequence>\r\n                <xs:element name=\"Drucker\" type=\"xs:string\" />\r\n                <xs:element name=\"Schacht\" type=\"xs:string\" minOccurs=\"0\" />\r\n                <xs:element name=\"Kopien\" type=\"xs:int\" default=\"1\" minOccurs=\"0\" />\r\n                <xs:element name=\"Duplex\" type=\"xs:boolean\" default=\"false\" />\r\n                <xs:element name=\"Makro\" type=\"xs:string\" minOccurs=\"0\" />\r\n              </xs:sequence>\r\n            </xs:complexType>\r\n          </xs:element>\r\n        </xs:choice>\r\n      </xs:complexType>\r\n    </xs:element>\r\n  </xs:schema>\r\n  <Konfig>\r\n    <Drucker>Standard</Drucker>\r\n    <Schacht />\r\n    <Kopien>0</Kopien>\r\n    <Duplex>false</Duplex>\r\n    <Makro>Rechnung2</Makro>\r\n  </Konfig>\r\n</NewDataSet>')");
			doSQL("INSERT INTO GBDruckart (Name, Konfig) VALUES ('Vario', '<NewDataSet>\r\n  <xs:schema id=\"NewDataSet\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">\r\n    <xs:element name=\"NewDataSet\" msdata:IsDataSet=\"true\" msdata:Locale=\"de-DE\">\r\n      <xs:complexType>\r\n        <xs:choice maxOccurs=\"unbounded\">\r\n          <xs:element name=\"Konfig\">\r\n            <xs:complexType>\r\n              <xs:sequence>\r\n                <xs:element name=\"Drucker\" type=\"xs:string\" />\r\n                <xs:element name=\"Schacht\" type=\"xs:string\" minOccurs=\"0\" />\r\n                <xs:element name=\"Kopien\" type=\"xs:int\" default=\"1\" minOccurs=\"0\" />\r\n                <xs:element name=\"Duplex\" type=\"xs:boolean\" default=\"false\" />\r\n                <xs:element name=\"Makro\" type=\"xs:string\" minOccurs=\"0\" />\r\n              </xs:sequence>\r\n            </xs:complexType>\r\n          </xs:element>\r\n        </xs:choice>\r\n      </xs:complexType>\r\n    </xs:element>\r\n  </xs:schema>\r\n  <Konfig>\r\n    <Drucker>Standard</Drucker>\r\n    <Schacht />\r\n    <Kopien>0</Kopien>\r\n    <Duplex>false</Duplex>\r\n    <Makro>Vario</Makro>\r\n  </Konfig>\r\n</NewDataSet>')");
			doSQL("INSERT INTO GBDruckart (Name, Konfig) VALUES ('EMLPDF', '<NewDataSet>\r\n  <xs:schema id=\"NewDataSet\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">\r\n    <xs:element name=\"NewDataSet\" msdata:IsDataSet=\"true\" msdata:Locale=\"de-DE\">\r\n      <xs:complexType>\r\n        <xs:choice maxOccurs=\"unbounded\">\r\n          <xs:element name=\"Konfig\">\r\n            <xs:complexType>\r\n              <xs:sequence>\r\n                <xs:element name=\"Drucker\" type=\"xs:string\" />\r\n                <xs:element name=\"Schacht\" type=\"xs:string\" minOccurs=\"0\" />\r\n                <xs:element name=\"Kopien\" type=\"xs:int\" default=\"1\" minOccurs=\"0\" />\r\n                <xs:element name=\"Duplex\" type=\"xs:boolean\" default=\"false\" />\r\n                <xs:element name=\"Makro\" type=\"xs:string\" minOccurs=\"0\" />\r\n              </xs:sequence>\r\n            </xs:complexType>\r\n          </xs:element>\r\n        </xs:choice>\r\n      </xs:complexType>\r\n    </xs:element>\r\n  </xs:schema>\r\n  <Konfig>\r\n    <Drucker>Standard</Drucker>\r\n    <Schacht />\r\n    <Kopien>0</Kopien>\r\n    <Duplex>false</Duplex>\r\n    <Makro>EMLPDF</Makro>\r\n  </Konfig>\r\n</NewDataSet>')");
			doSQL("INSERT INTO GBDruckart (Name, Konfig) VALUES ('EMLPDFDIALOG', '<NewDataSet>\r\n  <xs:schema id=\"NewDataSet\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">\r\n    <xs:element name=\"NewDataSet\" msdata:IsDataSet=\"true\" msdata:Locale=\"de-DE\">\r\n      <xs:complexType>\r\n        <xs:choice maxOccurs=\"unbounded\">\r\n          <xs:element name=\"Konfig\">\r\n            <xs:complexType>\r\n              <xs:sequence>\r\n                <xs:element name=\"Drucker\" type=\"xs:string\" />\r\n                <xs:element name=\"Schacht\" type=\"xs:string\" minOccurs=\"0\" />\r\n                <xs:element name=\"Kopien\" type=\"xs:int\" default=\"1\" minOccurs=\"0\" />\r\n                <xs:element name=\"Duplex\" type=\"xs:boolean\" default=\"false\" />\r\n                <xs:element name=\"Makro\" type=\"xs:string\" minOccurs=\"0\" />\r\n              </xs:sequence>\r\n            </xs:complexType>\r\n          </xs:element>\r\n        </xs:choice>\r\n      </xs:complexType>\r\n    </xs:element>\r\n  </xs:schema>\r\n  <Konfig>\r\n    <Drucker>Standard</Drucker>\r\n    <Schacht />\r\n    <Kopien>0</Kopien>\r\n    <Duplex>false</Duplex>\r\n    <Makro>EMLPDFDIALOG</Makro>\r\n  </Konfig>\r\n</NewDataSet>')");
		}

		/// <summary>
		/// Creates the address word index; ON DELETE CASCADE removes an address's words with it,
		/// and the clustered index orders the rows by word.
		/// </summary>
		private void Convert20()
		{
			doSQL("CREATE TABLE dbo.GBAdresseWortIndex (#Adresse INT FOREIGN KEY REFERENCES GBAdresse(ID)ON DELETE CASCADE, Wort VARCHAR(8))");
			doSQL("CREATE CLUSTERED INDEX wort_index ON GBAdresseWortIndex (Wort)");
		}

		
		/// <summary>
		/// Adds a configuration text to rights groups.
		/// </summary>
		private void Convert21()
		{
			doSQL("ALTER TABLE GBRechtegruppe ADD Konfig text");
		}

		
		/// <summary>
		/// Adds a phone number column with its own index.
		/// </summary>
		private void Convert22()
		{
			doSQL("ALTER TABLE GBAdresse ADD _TelefonNr varchar(24)");
			doSQL("create index Telefonnr on GBAdresse (_TelefonNr)");
		}

		
		/// <summary>
		/// Turns the employee lock column into a date. Values after the base date become the
		/// current Central European time, and values equal to the base date become null.
		/// </summary>
		private void Convert23()
		{
			doSQL("ALTER TABLE GBMitarbeiter ALTER COLUMN gesperrt smalldatetime");
			doSQL("UPDATE GBMitarbeiter SET gesperrt = CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') WHERE gesperrt > '01-01-1900'");
			doSQL("UPDATE GBMitarbeiter SET gesperrt = null WHERE gesperrt = '01-01-1900'");
		}

		
		/// <summary>
		/// Replaces the index on GBRechnung.Nummer with a clustered index on a computed column
		/// Name, the number converted to varchar(8).
		/// </summary>
		private void Convert24()
		{
			// umstellen der Indizes werden von der Datenbank nachträglich erzeugt
			doSQL("alter table GBRechnung add Name as convert (varchar(8), Nummer)");
			// The old index is dropped so that an index with the same name can be created again at
			// the end.
			doSQL("drop index GBRechnung.NummerRechnung");
			// An index on a computed column requires ARITHABORT ON. ALTER DATABASE cannot run
			// inside a user transaction, so the open transaction is committed and a new one begun.
			GBDB.Instance.CommitTransaction();
			doSQL("ALTER DATABASE " + GBDB.Connection.Database + " set arithabort on;");
			// A new transaction is begun so the remaining statements and the version update in
			// button1_Click run inside one again.
			GBDB.Instance.BeginTransaction();
			// Clustered on the computed Name column, invoices are stored in text order of their
			// numbers.
			doSQL("create clustered index NameRechnung on GBRechnung (Name)");
			doSQL("create index NummerRechnung on GBRechnung (Nummer)");
		}

		
		/// <summary>
		/// Creates the contact role table, seeds six roles and lets addresses refer to one.
		/// </summary>
		private void Convert25()
		{
			doSQL("CREATE TABLE dbo.GBFunktion (ID INT Identity(1,1) PRIMARY KEY, Name VARCHAR(24))");
			doSQL("INSERT INTO GBFunktion (Name) VALUES ('Amtsleiter')");
			doSQL("INSERT INTO GBFunktion (Name) VALUES ('Buchhaltung')");
			doSQL("INSERT INTO GBFunktion (Name) VALUES ('Geschäftsführung')");
			doSQL("INSERT INTO GBFunktion (Name) VALUES ('Inhaber')");
			doSQL("INSERT INTO GBFunktion (Name) VALUES ('Niederlassungsleiter')");
			doSQL("INSERT INTO GBFunktion (Name) VALUES ('Sekretariat')");
			doSQL("ALTER TABLE GBAdresse ADD #Funktion INT FOREIGN KEY REFERENCES GBFunktion (ID)");
		}

		
		/// <summary>
		/// Adds write-off bookings of type -2 and aligns invoice dates. The first statement pairs
		/// each invoice vorgang of type 2, 3 or 4 with the type 5 vorgang of the same order whose
		/// korrespondenznr is its negative, and books the negative sum of the invoice's bookings
		/// with non-negative type per invoice and date of that vorgang; account 1, rate 0 and
		/// Buchen 0 are fixed values.
		/// </summary>
		private void Convert26()
		{
			// Zahlungseingänge verdoppelt und dabei um die Skonti ergänzt
			doSQL("insert into GBBuchung (#Rechnung,Datum,Betrag,#Konto,Ustsatz,#Buchungsart,Buchen)  "+
				"select gbrechnung.id, s.datum, -sum(gbbuchung.betrag),1,0,-2,0 from gbvorgang r "+
				"join gbvorgang s on r.korrespondenznr=-s.korrespondenznr and r.#auftrag=s.#auftrag and r.#vorgangsart in (2,3,4) and s.#vorgangsart=5 "+
				"join gbrechnung on r.id=gbrechnung.#vorgang join gbbuchung on gbrechnung.id=gbbuchung.#rechnung  " +
				"where #buchungsart>=0 group by gbrechnung.id, s.datum;");
			// For invoices whose own vorgang has type 5, the negative sum of all their bookings is
			// added as one write-off per invoice and date, with the same fixed values as above.
			doSQL("insert into GBBuchung (#Rechnung,Datum,Betrag,#Konto,Ustsatz,#Buchungsart,Buchen) "+
				"select gbrechnung.id, s.datum, -sum(gbbuchung.betrag),1,0,-2,0 from gbvorgang s "+
				"join gbrechnung on s.id=gbrechnung.#vorgang join gbbuchung on gbrechnung.id=gbbuchung.#rechnung and s.#vorgangsart=5 group by gbrechnung.id, s.datum;");

			// einige Terminvorgänge hatten falsches Datum, Vorhandensein per Prüfung in gbschaden identifiziert
			doSQL("update gbrechnung set datum=gbvorgang.datum from gbrechnung join gbvorgang on gbrechnung.#vorgang=gbvorgang.id where gbrechnung.datum <> gbvorgang.datum");
		}

		
		/// <summary>
		/// Adds an optional colour column to each listed lookup and list table.
		/// </summary>
		private void Convert27()
		{
			doSQL("ALTER TABLE GBAdresstyp ADD Farbe INT");
			doSQL("ALTER TABLE GBAdressliste ADD Farbe INT");
			doSQL("ALTER TABLE GBAuftragsart ADD Farbe INT");
			doSQL("ALTER TABLE GBAuftragsliste ADD Farbe INT");
			doSQL("ALTER TABLE GBBemerkungsart ADD Farbe INT");
			doSQL("ALTER TABLE GBBenutzer ADD Farbe INT");
			doSQL("ALTER TABLE GBBuchungsart ADD Farbe INT");
			doSQL("ALTER TABLE GBErlösart ADD Farbe INT");
			doSQL("ALTER TABLE GBNebenkostenart ADD Farbe INT");
			doSQL("ALTER TABLE GBNebenkostengruppe ADD Farbe INT");
			doSQL("ALTER TABLE GBMitarbeiter ADD Farbe INT");
			doSQL("ALTER TABLE GBMitarbeitergruppe ADD Farbe INT");
			doSQL("ALTER TABLE GBTagegeldtarif ADD Farbe INT");
			doSQL("ALTER TABLE GBTätigkeitsart ADD Farbe INT");
			doSQL("ALTER TABLE GBVorgangsart ADD Farbe INT");
		}

		
		/// <summary>
		/// Renames the overtime balance column to its spelling with Ü.
		/// </summary>
		private void Convert28()
		{
			doSQL("sp_rename 'GBMitarbeiter.Ueberstundensaldo', 'Überstundensaldo', 'COLUMN'");
		}

		
		/// <summary>
		/// Creates the per-order user data table; the unique foreign key allows at most one row per
		/// order.
		/// </summary>
		private void Convert29()
		{
			// Tabelle für User-Datenfelder mit aufgenommen
			doSQL("CREATE TABLE dbo.GBAuftragUserdaten (_#Auftrag INT NOT NULL UNIQUE FOREIGN KEY REFERENCES GBAuftrag (ID))");
			// Read access is granted to every database user through the public role.
			doSQL("grant select on GBAuftragUserdaten to public");
		}

		
		private void Convert30()
		{
			// Tabellen für die Truppverwaltung
			doSQL("CREATE TABLE dbo.GBTrupp( ID INTEGER NOT NULL IDENTITY(1,1) PRIMARY KEY, Name VARCHAR(15) NOT NULL UNIQUE)");
			// The composite primary key lets an employee belong to each team at most once.
			doSQL("CREATE TABLE dbo.GBTruppMitarbeiter(#Trupp INTEGER NOT NULL FOREIGN KEY REFERENCES GBTrupp(ID),#Mitarbeiter INTEGER NOT NULL FOREIGN KEY REFERENCES GBMitarbeiter(ID),   PRIMARY KEY (#TRUPP, #Mitarbeiter))");
		}

		
		private void Convert31()
		{
			// zuständiger ÖBVI, übergeordneter Vograng, man beachte die Sonderzeichen
			doSQL("ALTER TABLE GBAuftrag ADD #Mitarbeiter#zuständiger_ÖBVI INT FOREIGN KEY REFERENCES GBMitarbeiter(ID)");
			// A self-reference lets a vorgang point to a parent vorgang; Convert56 fills it for
			// existing data.
			doSQL("ALTER TABLE GBVorgang ADD #Vorgang#übergeordnet INT FOREIGN KEY REFERENCES GBVorgang(ID)");
			doSQL("ALTER TABLE gbtagezeile ADD _Master int NULL");
		}

		
		/// <summary>
		/// Adds notice period, overtime and disability flags defaulting to 0, and birth, maternity
		/// protection and parental leave dates to employees.
		/// </summary>
		private void Convert32()
		{
			doSQL("ALTER TABLE GBMitarbeiter" +
				"	ADD Kündigungsfrist VARCHAR(50), keine_Überstunden BIT DEFAULT 0, " +
				"Überstunden_ausbezahlen BIT DEFAULT 0, schwerbehindert BIT DEFAULT 0, " +
				"Geburtsdatum smalldatetime, Mutterschutz_von smalldatetime, Mutterschutz_bis smalldatetime, " +
				"Elternzeit_von smalldatetime, Elternzeit_bis smalldatetime	");
		}

		
		/// <summary>
		/// Renames the column added by Convert31; its foreign key stays in place under the new
		/// name.
		/// </summary>
		private void Convert33()
		{
			doSQL("sp_rename 'GBAuftrag.#Mitarbeiter#zuständiger_ÖBVI', '#Mitarbeiter#verantwortlich','COLUMN'");
		}

		
		/// <summary>
		/// Adds the purchase price to _GBArtikel only when it is missing and redefines the
		/// GBArtikel view to expose it.
		/// </summary>
		private void Convert34()
		{
			// The probe uses a data reader created directly, so it is neither shown nor logged.
			using( OleDbDataReader omit = GBDB.Instance.CreateCommand("select * from _GBArtikel").ExecuteReader() )
			{
				try
				{
					// GetOrdinal throws IndexOutOfRangeException for an unknown column name;
					// reaching the return means the column exists and nothing is changed.
					omit.GetOrdinal("Einkaufspreis");	// bricht bei Fehler
					return;

				}
				catch( IndexOutOfRangeException )
				{
					// The reader is closed before the ALTER statements run on the same connection.
					omit.Close();
					doSQL("ALTER TABLE _GBArtikel ADD Einkaufspreis Money");
					// ALTER VIEW replaces the whole column list, so it repeats every existing
					// column and adds Einkaufspreis at the end.
					doSQL("ALTER VIEW GBArtikel AS SELECT ID AS artikelID, [#Leistungsverzeichnis] AS lvID, artikelNummer, Bezeichnung, Beschreibung, Einzelpreis, Konto, Einkaufspreis FROM dbo._GBArtikel");
				}
			}
		}

		
		/// <summary>
		/// Adds a calendar text column to vorgang types.
		/// </summary>
		private void Convert35()
		{
			doSQL("ALTER TABLE GBVORGANGSART ADD _kalender TEXT");
		}

		
		/// <summary>
		/// Links documents to a print type and gives print list entries a delete-immediately flag
		/// defaulting to 0.
		/// </summary>
		private void Convert36()
		{
			doSQL("ALTER TABLE GBDokument ADD #Druckart INT NULL FOREIGN KEY REFERENCES GBDruckart (ID)");
			doSQL("ALTER TABLE GBDruckliste ADD sofort_löschen BIT NOT NULL DEFAULT 0");
		}

		
		/// <summary>
		/// Adds a note and a colour to order lists.
		/// </summary>
		private void Convert37()
		{
			doSQL("ALTER TABLE GBAuftragsliste ADD Bemerkung NTEXT, Farbe INT");
		}

		
		/// <summary>
		/// The ALTER is guarded by a count of matching syscolumns rows.
		/// </summary>
		private void Convert38()
		{
			doSQL("if (select count(*) from syscolumns where id = object_id('GBComputer') and name = 'TapiAddress') = 0" + 
					"alter table GBComputer add TapiAddress varchar(50)");
		}

		
		/// <summary>
		/// Creates the log table; new rows get the current Central European time by default.
		/// </summary>
		private void Convert39()
		{
			doSQL("CREATE TABLE dbo.GBLog( Datum smalldatetime DEFAULT CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')," +
				"#Bearbeiter int foreign key references GBBenutzer (ID), Text VARCHAR(100))");
		}

		
		/// <summary>
		/// Widens the log text to ntext.
		/// </summary>
		private void Convert40()
		{
			doSQL("ALTER TABLE GBLog ALTER COLUMN Text NTEXT");
		}

		
		/// <summary>
		/// Adds Materialanteil to _GBKaufartikel when syscolumns shows it missing and creates the
		/// GBKaufartikel view over the table with that column included.
		/// </summary>
		private void Convert41()
		{
			doSQL("if (select count(*) from syscolumns where id = object_id('_GBKaufartikel') and name = 'Materialanteil') = 0 " +
				"alter table _GBKaufartikel add Materialanteil money " +
				"drop view GBKaufartikel ");
			// The view maps stored column names to the names used elsewhere, for example #Auftrag
			// to Auftrag, Ansatznr to RechnungsAnsatz and #Artikel to artikelID.
			doSQL("create view dbo.GBKaufartikel ( ID, " +
				" Auftrag, " +
				" RechnungsAnsatz, " +
				" RechPosition, " +
				" artikelID, " +
				" Anzahl, " +
				" Gesamtpreis, " +
				" PostenTyp, " +
				" RechnungsText, " +
				" Rabatt, " +
				" Materialanteil " +
				") as select  " +
				"[ID], " +
				" [#Auftrag], " +
				" Ansatznr, " +
				" [RechPosition], " +
				" [#Artikel], " +
				" [Anzahl], " +
				" [Gesamtpreis], " +
				" [Postentyp], " +
				" [Rechnungstext], " +
				" [Rabatt], " +
				" [Materialanteil] from _GBKaufartikel ");
		}

		
		/// <summary>
		/// Adds a creation timestamp to documents; Convert54 fills it and makes it mandatory.
		/// </summary>
		private void Convert42()
		{
			doSQL("ALTER TABLE GBDokument ADD erzeugt datetime");
		}

		
		/// <summary>
		/// Drops and recreates GBLog with #Benutzer instead of #Bearbeiter and an ntext text;
		/// existing log rows are lost.
		/// </summary>
		private void Convert43()
		{
			doSQL("DROP TABLE GBLog");
			doSQL("CREATE TABLE dbo.GBLog( Datum smalldatetime DEFAULT CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')," +
				"#Benutzer int foreign key references GBBenutzer (ID), Text NText)");
		}

		
		/// <summary>
		/// Widens the letter salutation and adds a default value column when it is missing.
		/// </summary>
		private void Convert44()
		{
			doSQL("ALTER TABLE GBAnrede ALTER COLUMN Briefanrede varchar(64) NOT NULL");
			doSQL("IF (SELECT COUNT(*) FROM syscolumns WHERE ID = object_id('GBAnrede') and name = 'Vorbelegung') = 0 ALTER TABLE GBAnrede ADD Vorbelegung varchar(64)");
		}

		
		/// <summary>
		/// Creates the appointment tables: types, groups, group membership with a named composite
		/// key, appointments and their employee assignments.
		/// </summary>
		private void Convert45()
		{
			// Termine einfügen
			doSQL("CREATE TABLE dbo.GBTermintyp(ID INTEGER NOT NULL IDENTITY(1,1) PRIMARY KEY," +
				"Kurzname VARCHAR(4),Name VARCHAR(50) NOT NULL UNIQUE,Priorität INTEGER,Farbe INTEGER)");
			doSQL("CREATE TABLE dbo.GBTerminGruppe(ID INTEGER NOT NULL IDENTITY(1,1) PRIMARY KEY," +
				"Name VARCHAR(50) NOT NULL UNIQUE,)");
			doSQL("CREATE TABLE dbo.GBMitarbeiterTerminGruppe(#TerminGruppe INTEGER " +
				"FOREIGN KEY REFERENCES GBTerminGruppe (ID),#Mitarbeiter INTEGER " +
				"FOREIGN KEY REFERENCES GBMitarbeiter (ID), constraint PK_MitTerGru PRIMARY KEY " +
				"(#TerminGruppe, #Mitarbeiter))");
			// Appointments carry creator and last editor as GBBenutzer references, a default
			// creation time, a date range, times of day as float and an alarm lead time; Convert74
			// and later steps reshape this table.
			doSQL("CREATE TABLE dbo.GBTermin(ID INTEGER NOT NULL IDENTITY(1,1) PRIMARY KEY," +
				"#Termintyp INTEGER FOREIGN KEY REFERENCES GBTermintyp (ID) NOT NULL, " +
				"#Benutzer#erzeugt_von INTEGER FOREIGN KEY REFERENCES GBBenutzer (ID) not null, " +
				"#Benutzer#geändert_von INTEGER FOREIGN KEY REFERENCES GBBenutzer (ID), " +
				"erzeugt  smalldatetime NOT NULL DEFAULT CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'), " +
				"geändert smalldatetime, Datum_von smalldatetime NOT NULL, Datum_bis smalldatetime NOT NULL, " +
				"Uhrzeit_von float NOT NULL, " +
				"Uhrzeit_bis float NOT NULL,  " +
				"Alarmfrist float,  " +
				"Bemerkung NTEXT)");
			doSQL("CREATE TABLE dbo.GBTerminMitarbeiter(#Mitarbeiter INTEGER " +
				"FOREIGN KEY REFERENCES GBMitarbeiter (ID),#Termin INTEGER " +
				"FOREIGN KEY REFERENCES GBTermin (ID),geplant BIT not null,Meldungen ntext)");
		}

		
		private void Convert46()
		{
			// Lohnexport-Tabellen mit einfügen
			doSQL("CREATE TABLE dbo.GBLohnart (ID int not null identity(1,1) PRIMARY KEY, Name VarChar(50) not null)");
			// Each export row books a quantity, stored as text, of one payroll type for an
			// employee and date; Buchen defaults to 0.
			doSQL("CREATE TABLE dbo.GBLohnexport (" +
				"#Mitarbeiter INT FOREIGN KEY REFERENCES GBMitarbeiter (ID)," +
				"#Lohnart INT NOT NULL FOREIGN KEY REFERENCES GBLohnart (ID)," +
				"Menge VARCHAR(50) NOT NULL, " +
				"Datum SMALLDATETIME, " +
				"Buchen BIT DEFAULT 0)");

			// The 13 types go into the new table in one batch, so with identity(1,1) they get IDs
			// 1 to 13 and the explicit ID 14 in Convert49 follows them.
			doSQL("INSERT INTO GBLohnart (Name) VALUES ('Überstunden');" +
				"INSERT INTO GBLohnart (Name) VALUES ('Gesamtstunden');" +
				"INSERT INTO GBLohnart (Name) VALUES ('Zulage1');" +
				"INSERT INTO GBLohnart (Name) VALUES ('Zulage2');" +
				"INSERT INTO GBLohnart (Name) VALUES ('Zulage3');" +
				"INSERT INTO GBLohnart (Name) VALUES ('TGsteuerpflichtig');" +
				"INSERT INTO GBLohnart (Name) VALUES ('TGsteuerfrei');" +
				"INSERT INTO GBLohnart (Name) VALUES ('Auslagen');" +
				"INSERT INTO GBLohnart (Name) VALUES ('Kilometergeld');" +
				"INSERT INTO GBLohnart (Name) VALUES ('Urlaubstage');" +
				"INSERT INTO GBLohnart (Name) VALUES ('Kranktage');" +
				"INSERT INTO GBLohnart (Name) VALUES ('Arbeitstage');" +
				"INSERT INTO GBLohnart (Name) VALUES ('Abrechnungszeitraum');");
		}

		
		private void Convert47()
		{
			// String Adresse.Ort machen, datenbankgleich
			doSQL("UPDATE GBAdresse SET Ort = '' WHERE Ort IS NULL;" +
				"UPDATE GBAdresse SET Plz = '' WHERE Plz IS NULL;");
			// Null places and postcodes were replaced by empty strings first, because switching a
			// column to NOT NULL fails while it still holds nulls.
			doSQL("ALTER TABLE GBAdresse ALTER COLUMN Ort varchar(64) NOT NULL;" +
				"ALTER TABLE GBAdresse ALTER COLUMN Plz varchar(64) NOT NULL;");

			// Adds a lock flag to users only if it is missing.
			doSQL("if (select count(*) from syscolumns where id = object_id('GBBenutzer') and name = 'gesperrt') = 0 " +
				"ALTER TABLE GBBenutzer ADD gesperrt BIT NOT NULL DEFAULT 0");
			// A user becomes locked when an employee linked to that user has a lock date earlier
			// than the current Central European time.
			doSQL("UPDATE GBBenutzer SET gesperrt = 1 " +
				"WHERE ID IN (SELECT GBMitarbeiter.#Benutzer FROM GBMitarbeiter WHERE " + 
				"gesperrt IS NOT NULL AND gesperrt < CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))");
		}

		
		/// <summary>
		/// Lets additional costs refer to a vorgang.
		/// </summary>
		private void Convert48()
		{
			doSQL("ALTER TABLE GBNebenkosten ADD #Vorgang INTEGER FOREIGN KEY REFERENCES GBVorgang (ID)");
		}

		
		private void Convert49()
		{
			// Tätigkeitsart Kurzarbeit einfügen mit Kennzeichen, dass keine Arbeitszeit erfasst wird und anschließend gleich schützen
			string strSQL;
			// One batch: IDENTITY_INSERT allows the fixed ID 256 for the activity type, the
			// write-protection row names that table, column and ID, and payroll type 14 is
			// inserted the same way.
			strSQL="BEGIN set identity_insert GBTätigkeitsart ON;";
			strSQL+="INSERT INTO GBTätigkeitsart (ID, Kurzname, Name, auftragsbezogen, aussen, sperreIgnorieren, besonders) VALUES (256, 'XXKA', 'XXKurzarbeit', 0, 0, 0, 0); ";
			strSQL+="set identity_insert GBTätigkeitsart OFF; END;";
			strSQL+="INSERT INTO GBSchreibschutz (Tabelle, Spalte, Zeile) VALUES ('GBTätigkeitsart', 'Name', 256);";

			strSQL+="BEGIN set identity_insert GBLohnart ON;";
			strSQL+="INSERT INTO GBLohnart (ID, Name) VALUES (14,'Kurzarbeit');";
			strSQL+="set identity_insert GBLohnart OFF; END;";

			doSQL(strSQL);
		}

		
		/// <summary>
		/// Creates storage locations as a tree through a self-reference, links orders to a location
		/// and adds a history of location changes with user, date and note.
		/// </summary>
		private void Convert50()
		{
			//Lagerorttabelle erzeugen
			doSQL("CREATE TABLE dbo.GBLagerort(ID INTEGER NOT NULL IDENTITY(1,1) PRIMARY KEY,#GBLagerort#Parent " +
				"INTEGER FOREIGN KEY REFERENCES GBLagerOrt(ID),Name VARCHAR(20),Beschreibung NTEXT);");
			//Lagerort in die gbauftragstabelle einfügen
			doSQL("ALTER TABLE gbauftrag ADD #Lagerort INT FOREIGN KEY REFERENCES GBLagerOrt(ID);");
			//Historientabelle erzeugen
			doSQL("CREATE TABLE dbo.GBLagerortHistorie(#Auftrag INTEGER FOREIGN KEY REFERENCES GBAuftrag(ID), " +
				"#Lagerort INTEGER FOREIGN KEY REFERENCES GBLagerOrt(ID), #Benutzer INTEGER " +
				"FOREIGN KEY REFERENCES GBBenutzer(ID), Datum SMALLDATETIME,Bemerkung NTEXT);");
		}

		
		/// <summary>
		/// For invoices with both a type 200 and a type 102 booking, the rate of the 102 booking is
		/// copied onto the 200 booking where they differ.
		/// </summary>
		private void Convert51()
		{
			// Ust-Satz in Abschlagsrechnungsbeträgen nach Rechnungsstellung merkt sich immer den letzten Abschlagssatz, auch wenn es falsch ist
			doSQL("update abschlag set ustsatz=ust.ustsatz from gbbuchung abschlag join gbbuchung ust on abschlag.#rechnung=ust.#rechnung " +
				"and abschlag.#buchungsart=200 and ust.#buchungsart=102 where abschlag.ustsatz<>ust.ustsatz");
		}

		
		private void Convert52()
		{
			// Schreibrechte auf neue Tabellen geben
			doSQL("grant select on GBLagerort to public");
			// GBLagerorthistorie and GBTermin get all permissions, GBLog select and insert, and
			// the other tables select only.
			doSQL("grant all on GBLagerorthistorie to public");
			doSQL("grant select, insert on GBLog to public");
			doSQL("grant select on GBLohnart to public");
			doSQL("grant select on GBLohnexport to public");
			doSQL("grant select on GBMitarbeiterTermingruppe to public");
			doSQL("grant all on GBTermin to public");
			doSQL("grant select on GBTermingruppe to public");
			doSQL("grant select on GBTerminMitarbeiter to public");
			doSQL("grant select on GBTermintyp to public");
			doSQL("grant select on GBTrupp to public");
			doSQL("grant select on GBTruppMitarbeiter to public");
			doSQL("grant select on GBTerminMitarbeiter to public");
		}

		
		/// <summary>
		/// Fills the document creation time from the linked vorgang, falls back to the current
		/// Central European time, and only then makes the column mandatory, since NOT NULL fails
		/// while nulls remain.
		/// </summary>
		private void Convert54()
		{
			// ERZEUGT von Vorgängen in Dokumente als Datum übertragen
			doSQL("update gbdokument set erzeugt=gbvorgang._erzeugt from gbdokument join gbvorgang " +
				"on gbdokument.id=gbvorgang.#dokument where gbdokument.erzeugt is null");
			doSQL("update gbdokument set erzeugt=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') " +
				"where erzeugt is null");
			doSQL("alter table gbdokument alter column erzeugt datetime not null");
		}

		
		/// <summary>
		/// Removes the last-edit date and the last-editor column of GBAuftrag.
		/// </summary>
		private void Convert55()
		{
			doSQL("alter table gbauftrag drop column letzte_Bearbeitung");
			// The foreign key from #Benutzer#letzter_Bearbeiter to GBBenutzer has a generated
			// name, so it is looked up in sysobjects and sysforeignkeys. ExecuteScalar returns
			// null when no such key exists, and ToString on it then throws, failing the pass.
			string strName=GBDB.Instance.CreateCommand("select DISTINCT o.name FROM sysobjects o INNER JOIN sysforeignkeys sf ON o.id = sf.constid " +
				"AND sf.rkeyid=object_id('GBBenutzer') INNER JOIN syscolumns c on o.parent_obj=c.id WHERE " +
				"c.id=object_id('GBAuftrag') and c.name='#Benutzer#letzter_Bearbeiter'").ExecuteScalar().ToString();
			doSQL( "alter table dbo.GBAuftrag"+
				"	drop constraint "+strName);
			// Once its constraint is gone, the column is renamed to a plain name and dropped in
			// the same batch.
			doSQL( "sp_rename 'GBAuftrag.#Benutzer#letzter_Bearbeiter', 'xxxx', 'Column'; alter table gbauftrag drop column xxxx;");
		}

		
		/// <summary>
		/// Sets the parent of every vorgang of type 6 to 9 to the vorgang of type 2, 3 or 4 with
		/// the same order and correspondence number.
		/// </summary>
		private void Convert56()
		{
			// übergeordnete Vorgänge für evtl. noch bestehende Rechnung vorhandene Zuordnungen setzen

			doSQL( "update m set #vorgang#übergeordnet=r.id from gbvorgang r join gbvorgang m on " +
				"r.#auftrag=m.#auftrag and r.korrespondenznr=m.korrespondenznr and r.#vorgangsart in (2,3,4) and m.#vorgangsart in (6,7,8,9)");
		}

		
		/// <summary>
		/// Replaces whatever constraints exist on GBAuftragUserdaten._#Auftrag with a named
		/// clustered primary key and a named foreign key.
		/// </summary>
		private void Convert57()
		{
			// PK_GBAuftragUserdaten mit Repliaktzeilen für User-Datenfelder überschreiben
			string	sql = "select c_obj.name as CONSTRAINT_NAME from sysobjects c_obj" +
				" join sysobjects t_obj on c_obj.parent_obj=t_obj.id " +
				" join sysconstraints con on c_obj.id=con.constid" +
				" join syscolumns col on t_obj.id=col.id and (con.colid=col.colid or con.colid=0)" +
				" where t_obj.name='GBAuftragUserdaten' and col.name='_#Auftrag'";
			// The query lists every constraint tied to the column, including table-level ones
			// recorded with colid 0, so both keys from Convert29 are found.
			DataTable	dt = new DataTable();
			GBDB.Instance.CreateDataAdapter(sql).Fill( dt );
			foreach( DataRow constr in dt.Rows )
			{
				// Each constraint found is dropped before the new keys are created; when none is
				// found the loop does nothing.
				doSQL("alter table GBAuftragUserdaten drop constraint [" + constr[0].ToString() + "]");
			}
			doSQL("alter table GBAuftragUserdaten add constraint PK_GBAuftragUserdaten primary key clustered (_#Auftrag)");
			// WITH NOCHECK adds the foreign key without validating existing rows.
			doSQL("alter table dbo.GBAuftragUserdaten" +
				" with nocheck add constraint FK_GBAuftragUserdaten_GBAuftrag foreign key (_#Auftrag) references GBAuftrag(ID)");
		}

		
		/// <summary>
		/// Makes location names unique per parent before adding the unique constraint. Every
		/// location whose name occurs more than once under the same parent, with null parents and
		/// null names matched as equal, gets its ID appended. Example: two 'Regal' entries under
		/// one parent with IDs 7 and 9 become 'Regal7' and 'Regal9'. The constraint is added WITH
		/// NOCHECK, so existing rows are not validated.
		/// </summary>
		private void Convert58()
		{
			// alle namensgleichen Lagerorte Parameter umbenennen
			doSQL("update gblagerort set name=gblagerort.name+cast(id as varchar) from gblagerort join " +
				"(select #gblagerort#parent,name from gblagerort group by #gblagerort#parent,name " +
				"having count(*)>1) a on (gblagerort.name=a.name or gblagerort.name is null and a.name is null) and " +
				"(gblagerort.#gblagerort#parent = a.#gblagerort#parent or gblagerort.#gblagerort#parent is null and a.#gblagerort#parent is null)");

			// kein doppelter Name auf der selben Ebene

			doSQL("alter table GBLagerort with nocheck add constraint UQ_GBLagerort unique (#GBLagerort#Parent, Name	)");

		}

		
		private void Convert59()
		{
			// Hauptbenutzeranmeldung schützen
			object benutzerId = GBDB.Instance.CreateCommand("select id from gbBenutzer where name='velvora'").ExecuteScalar();
			// ExecuteScalar yields null when no user has that name, so the write protection is
			// only added when the user exists.
			if( benutzerId is int )
			{
				doSQL( "INSERT INTO GBSchreibschutz (Tabelle, Spalte, Zeile) VALUES ('GBBenutzer', 'Name', " + ((int)benutzerId).ToString() + ")" );
			}
		}

		
		/// <summary>
		/// Adds a start time to day lines and target hours to day records, fills the target hours
		/// for every existing day record, then edits an installed macro file.
		/// </summary>
		private void Convert60()
		{
			doSQL( "alter table gbTagezeile add Start_Uhrzeit smalldatetime" );
			doSQL( "alter table gbTagestamm add Sollstunden float" );

			// The delegate attaches a CommandBuilder to the adapter, which da.Update below uses to
			// write changed rows back.
			OleDbDataAdapter	da = GBDB.Instance.CreateDataAdapter("SELECT * from GBTagestamm", delegate(OleDbDataAdapter d)
			{
				new CommandBuilder(d, true, false);
			}
			);
			DataTable			dt = new DataTable();
			da.Fill( dt );

			DataTable		mita = new DataTable();
			// Weekday target hours of all employees, looked up per employee below.
			GBDB.Instance.CreateDataAdapter("SELECT ID, SollStd_MO, SollStd_DI, SollStd_MI, SollStd_DO, SollStd_FR, SollStd_SA, SollStd_SO FROM GBMitarbeiter").Fill( mita );
			// Employee IDs already handled; the inner loop covers all rows of an employee at once,
			// so later rows of that employee are skipped.
			ArrayList	ids = new ArrayList();

			foreach( DataRow zeile in dt.Rows )
			{
				int		m_id = (int) zeile["#mitarbeiter"];
				if( !ids.Contains(m_id) )
				{
					ids.Add( m_id );
					// Select returns nothing for an employee ID missing from GBMitarbeiter, and
					// indexing the empty array then throws, failing the pass.
					DataRow	m = mita.Select("ID=" + m_id.ToString())[0];

					foreach( DataRow ze in dt.Select("[#mitarbeiter]=" + m_id.ToString()) )
					{
						DateTime datum = (DateTime) ze["Datum"];

						VELVORA.Core.Contracts.Data.IFeiertag[]	feiertage = GEObüroMain.GBEinstellungen.Feiertage;
						// When Feiertag.IsDatumFeiertag reports the date against the configured
						// holidays, the target is 0; otherwise it is the employee's value for that
						// weekday. Example: a Wednesday that is no holiday takes SollStd_MI.
						if( Feiertag.IsDatumFeiertag( feiertage, datum ) )
						{
							ze["Sollstunden"] = 0;
						}
						else
						{
							string	spalte = "";
							switch( datum.DayOfWeek )
							{
								case DayOfWeek.Monday:		spalte = "SollStd_MO"; break;
								case DayOfWeek.Tuesday:		spalte = "SollStd_DI"; break;
								case DayOfWeek.Wednesday:	spalte = "SollStd_MI"; break;
								case DayOfWeek.Thursday:	spalte = "SollStd_DO"; break;
								case DayOfWeek.Friday:		spalte = "SollStd_FR"; break;
								case DayOfWeek.Saturday:	spalte = "SollStd_SA"; break;
								case DayOfWeek.Sunday:		spalte = "SollStd_SO"; break;
							}
							ze["Sollstunden"] = m[spalte];
						}
					}
				}
			}
			// Writes all changed day records back before the column is made mandatory.
			da.Update(dt);

			doSQL( "alter table gbTagestamm ALTER COLUMN Sollstunden float NOT NULL" );

			// The macro file is looked for under the application directory.
			string	fileName = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, @"install\RECHRTF.MAK");
			if( File.Exists( fileName ) )
			{
				string	mak;
				int		len;
				using( StreamReader sr = new StreamReader(fileName) )
				{
					mak = sr.ReadToEnd();
				}
				len = mak.Length;
				// Removes every occurrence of the literal text; the file is only rewritten when
				// the length changed, meaning something was removed.
				mak = mak.Replace(@"\rechfrist=\_rechfrist", "");
				if( mak.Length != len )
				{
					using( StreamWriter sw = new StreamWriter(fileName, false) )
					{
						sw.Write(mak);
					}
				}
			}
			else
			{
				// When the file is missing, the user is asked to remove the line by hand; the step
				// still completes.
				MessageBox.Show( string.Format(ML.ml.ml_string(4006,
					"Die Datei\n{0}\nkonnte nicht gefunden werden.\nBitte löschen Sie die Zeile '\\rechfrist=\\_rechfrist' aus Ihrer RECHRTF.MAK."),
					fileName ) );
			}
		}

		
		/// <summary>
		/// Creates the fee type table and links order types to it.
		/// </summary>
		private void Convert61()
		{
			// Tabellen für die Abrechnung neu
			doSQL("create table dbo.GBAbgabeart (ID int not null identity(1,1) PRIMARY KEY, Nummer int not null, Name VarChar(50) not null)");
			doSQL("alter table GBAuftragsart add #Abgabeart int foreign key references GBAbgabeart(ID)");

		}

		
		/// <summary>
		/// Adds a Finanzposition text to order types.
		/// </summary>
		private void Convert62()
		{
			doSQL("alter table GBAuftragsart add Finanzposition varchar(30)");
		}

		
		/// <summary>
		/// Fixed prices of 0 become null.
		/// </summary>
		private void Convert63()
		{
			// update auf Null wenn Festpreis doch eigentlich Zeitrahmen sein soll
			doSQL("update GBAuftrag set Festpreis=null where Festpreis=0");
		}

		/// <summary>
		/// Runs the same removals as Convert55, but sends the commands directly, so nothing is
		/// shown or logged, and any exception is swallowed.
		/// </summary>
		private void Convert64()
		{
			// Falls es zu einem Problem kam dadurch das manche gbkdatenbanken bereits konvertiert waren
			try
			{
				GBDB.Instance.CreateCommand("alter table gbauftrag drop column letzte_Bearbeitung").ExecuteScalar();
			}
			catch{}
			try
			{
				// Everything after the first failing command in this try block is skipped, so a
				// missing constraint also skips the rename and drop that follow.
				string strName=GBDB.Instance.CreateCommand("select DISTINCT o.name FROM sysobjects o INNER JOIN sysforeignkeys sf ON o.id = sf.constid " +
					"AND sf.rkeyid=object_id('GBBenutzer') INNER JOIN syscolumns c on o.parent_obj=c.id WHERE " +
					"c.id=object_id('GBAuftrag') and c.name='#Benutzer#letzter_Bearbeiter'").ExecuteScalar().ToString();
				GBDB.Instance.CreateCommand( (
					"alter table dbo.GBAuftrag"+
					"	drop constraint "+strName)).ExecuteScalar();
				GBDB.Instance.CreateCommand("sp_rename 'GBAuftrag.#Benutzer#letzter_Bearbeiter', 'xxxx', 'Column'; alter table gbauftrag drop column xxxx;").ExecuteScalar();
			}
			catch{}
		}

		
		/// <summary>
		/// Adds a break duration per weekday as real values.
		/// </summary>
		private void Convert65()
		{
			// neue Pausen-Spalten im Mitarbeiter
			doSQL("alter table GBMitarbeiter add Pausen_MO real, Pausen_DI real, Pausen_MI real, Pausen_DO real, Pausen_FR real, Pausen_SA real, Pausen_SO real");
		}

		
		private void Convert66()
		{
			// doppelte Einträge kombinieren und neue Primarykeyspalte entfernen

			// Einträge mit Stundenansatz null löschen
			doSQL("delete GBSchätzung where Stundensatz is null or Dauer is null");

			// Selects all rows of every (order, employee group) pair that occurs more than once,
			// ordered so the rows of each pair are adjacent.
			string	sql = "select s.* from gbschätzung s join (select #auftrag, #mitarbeitergruppe from GBSchätzung group by #auftrag, #mitarbeitergruppe " +
				"having count(*)>1) t on s.#auftrag=t.#auftrag and s.#mitarbeitergruppe=t.#mitarbeitergruppe order by s.#auftrag, s.#mitarbeitergruppe ";
			OleDbDataAdapter	da = GBDB.Instance.CreateDataAdapter(sql, delegate(OleDbDataAdapter adapter)
			{
				new  CommandBuilder(adapter, true, false);
			}
				);
			DataTable			dt = new DataTable();

			da.Fill( dt );
			object			lastID = null;
			object			lastMG = null;
			decimal			s = 0;
			double			d = 0;
			DataRow			lastZeile = null;

			// Merges each group into its first row: Dauer becomes the sum, Stundensatz the
			// duration-weighted average, and the other rows are deleted. Example: rows (Dauer 2,
			// rate 50) and (Dauer 3, rate 60) give d = 5, s = 100 + 180 = 280 and a rate of 56.
			foreach( DataRow row in dt.Rows )
			{
				if( !row["#Auftrag"].Equals(lastID) || !row["#Mitarbeitergruppe"].Equals(lastMG) )
				{
					// On a group change the finished group is written into its first row before
					// the totals start again.
					if( lastZeile != null )
					{
						lastZeile["Dauer"] = d;
						// A group whose durations add up to 0 makes this decimal division throw,
						// failing the pass.
						lastZeile["Stundensatz"] = s / (decimal) d;
					}
					lastZeile = row;
					s = 0;
					d = 0;
					lastID = row["#Auftrag"];
					lastMG = row["#Mitarbeitergruppe"];
				}

				d += (double) row["Dauer"];
				s += (decimal) row["Stundensatz"] * System.Convert.ToDecimal(row["Dauer"]);

				// Rows read from the database are only marked deleted, so the foreach can go on;
				// Update then sends the DELETE statements.
				if( row != lastZeile ) row.Delete();
			}
			// The last group has no following change, so it is finished here.
			if( lastZeile != null )
			{
				lastZeile["Dauer"] = d;
				lastZeile["Stundensatz"] = s / (decimal) d;
			}

			da.Update(dt);


			// With the duplicates merged, the pair can be made unique; rows with null values were
			// deleted at the start, so both columns can become NOT NULL.
			doSQL("alter table GBSchätzung add constraint UQ_GBSchätzung unique(#Auftrag, #Mitarbeitergruppe)");
			doSQL("alter table GBSchätzung alter column Stundensatz money not null");
			doSQL("alter table GBSchätzung alter column Dauer float not null");
		}

		
		/// <summary>
		/// Widens document types to six characters.
		/// </summary>
		private void Convert67()
		{
			// ist jetzt das GBDokument.Dokumenttyp zu kurz wird der Fehler mit Konvertierung67 behoben
			doSQL("ALTER TABLE gbdokument ALTER COLUMN Dokumenttyp VARCHAR(6)");
		}

		
		private void Convert68()
		{
			// löschen von übrigen unvollständigen Vorgängen aus alten Fehlermeldungen vom Importer
			doSQL("delete GBVorgang where #Auftrag is null and #Adresse is null and #Vorgang#übergeordnet is not null");
			// The first statement is a subset of the second; after both, no vorgang without order
			// and address remains.
			doSQL("delete GBVorgang where #Auftrag is null and #Adresse is null");
		}

		
		private void Convert69()
		{
			// ID=0 löschen, falls noch vorhanden ist FK und column nullable, da table-sicherer
			doSQL("delete gblagerorthistorie where #auftrag is null");
			// Possible only after the rows with a null order have been deleted.
			doSQL("alter table gblagerorthistorie alter column #auftrag int not null");
		}

		
		private void Convert70()
		{
			// Druckart StandardQuer für jede vorhandene Standard anlegen
			// Dürfte problematisch sein, falls neue Systeme bereits aufgesetzt wurden, dann als setupannahme die Änderung übernehmen

			// falls es eine Standardquererstellung schon gab überspringen
			string	chk = "SELECT ID FROM gbdruckart WHERE name='StandardQuer'";
			// Returns when a 'StandardQuer' print type already exists, so the step adds nothing a
			// second time.
			if( GBDB.Instance.CreateCommand(chk).ExecuteScalar() is int ) return;

			// One empty print configuration DataSet, reused for each 'Standard' row; it is cleared
			// and its changes accepted before each use.
			DataSet da = GBDruckart.createEmptyDS();
			DataTable dt = new DataTable();
			GBDB.Instance.CreateDataAdapter("SELECT * FROM GBDruckart WHERE name='Standard'").Fill( dt );

			// For each 'Standard' print type, a 'StandardQuer' copy is inserted with the same
			// computer, user and printer rows, each row marked Quer. Only the in-memory row gets
			// the new Konfig; dt is never written back, so the 'Standard' rows stay unchanged.
			foreach( DataRow row in dt.Rows )
			{
				GBDruckart.DruckartKonfig konfig = VELVORA.GEObüro.IO.DruckManager.PrintThread.getDruckartKonfig( row["Konfig"].ToString() );
				da.Tables[0].Rows.Clear();
				da.AcceptChanges();
				foreach( DataRow druckerDr in konfig.DruckerKonfig.Tables[0].Rows )
				{
					DataRow	neu = da.Tables[0].NewRow();
					// Columns are copied by name, so the empty DataSet must define every column of
					// the parsed printer table.
					foreach( DataColumn col in konfig.DruckerKonfig.Tables[0].Columns )
					{
						neu[col.ColumnName] = druckerDr[col.ColumnName];
					}
					neu["Quer"] = true;
					da.Tables[0].Rows.Add(neu);
				}

				konfig.DruckerKonfig = da;
				row["konfig"] = GBDruckart.createDruckartString( konfig );

				// The values are passed as positional ? parameters in the order of the column
				// list.
				string	ins = "INSERT INTO GBDruckart(Name,#Computer,#Benutzer,Konfig) VALUES ('StandardQuer',?,?,?)";
				OleDbCommand insc = GBDB.Instance.CreateCommand( ins );
				insc.Parameters.Add( GBDB.Instance.CreateParameter(row["#Computer"]) );
				insc.Parameters.Add( GBDB.Instance.CreateParameter(row["#Benutzer"]) );
				insc.Parameters.Add( GBDB.Instance.CreateParameter(row["Konfig"]) );
				insc.ExecuteNonQuery();
			}
		}

		
		private void Convert71()
		{
			// Index und Spalte Name entfernen
			doSQL("if exists (select * from sysindexes where name='NameRechnung') drop index GBRechnung.NameRechnung");
			doSQL("alter table GBRechnung drop column Name");
		}

		/// <summary>
		/// Commits the open transaction and changes database-wide options: ARITHABORT on, the
		/// default collation, and simple recovery.
		/// </summary>
		private void Convert72()
		{
			// ALTER DATABASE cannot run inside a user transaction, so the open one is committed;
			// unlike Convert24, no new transaction is begun afterwards.
			GBDB.Instance.CommitTransaction();
			// The database name comes from db_name() and is bracketed inside the dynamic SQL.
			doSQL("declare @db as varchar(100); " +
				" select @db=db_name(); exec ('alter database ['+ @db + '] set arithabort on'); " +
				"exec ('alter database ['+ @db + '] collate SQL_Latin1_General_Cp1_CI_AS'); " +
				"exec ('alter database ['+ @db + '] set recovery simple');");
		}

		/// <summary>
		/// Recreates the computed invoice name, now varchar(10), with its clustered index, and
		/// restates three column definitions.
		/// </summary>
		private void Convert73()
		{
			doSQL("alter table GBRechnung add Name as convert (varchar(10), Nummer)");
			doSQL("create clustered index NameRechnung on GBRechnung(Name)");
			doSQL("alter table gbauftragsart alter column Finanzposition varchar(30)");
			doSQL("alter table gbabgabeart alter column Name varchar(50)");
			doSQL("alter table GBDokument alter column Dokumenttyp varchar(6)");
		}

		/// <summary>
		/// Introduces resources for appointments: a resource table keyed by plain ID, new
		/// appointment fields, and the renaming of employee-group membership into resource-group
		/// membership.
		/// </summary>
		private void Convert74()
		{
			doSQL("create table dbo.GBRessource(ID int not null primary key, gesperrt bit not null default 0);");
			doSQL("alter table GBMitarbeiter add #Ressource int foreign key (#Ressource) references GBRessource(ID)");

			doSQL("sp_rename 'GBTermin.Bemerkung', 'Beschreibung', 'COLUMN';");
			doSQL("alter table GBTermin add #Ressource int foreign key (#Ressource) references GBRessource(ID),#Auftrag int foreign key (#Auftrag) references GBAuftrag(ID), Status int, Betreff varchar(50) ,Label int,Ort varchar(40), AllDay bit, EventType int, RecurrenceInfo ntext,ReminderInfo ntext;");
			// The time-of-day and alarm columns from Convert45 are dropped.
			doSQL("alter table GBTermin drop column Uhrzeit_von, Uhrzeit_bis, Alarmfrist;");

			// The membership table and its column are renamed but keep their values, so employee
			// IDs become resource IDs.
			doSQL("sp_rename 'GBMitarbeiterTerminGruppe', 'GBRessourceTerminGruppe', 'OBJECT';");
			doSQL("sp_rename 'GBRessourceTerminGruppe.#Mitarbeiter', '#Ressource', 'COLUMN';");
			// Each distinct ID in the membership table becomes a resource with gesperrt 0, so the
			// foreign key added next holds for all rows.
			doSQL("insert into GBRessource select distinct #Ressource,0 from GBRessourceTerminGruppe;");
			doSQL("alter table GBRessourceTerminGruppe add constraint FK_RessourceTermingruppe_Ressource foreign key (#Ressource) references GBRessource(ID);");

			// Renames the location parent column to #Lagerort#übergeordnet.
			doSQL("sp_rename 'GBLagerort.#GBLagerort#Parent', '#Lagerort#übergeordnet','COLUMN'");

			// Rebuilds the computed invoice name and its clustered index as in Convert73, guarded
			// in case the index is missing.
			doSQL("if exists (select * from sysindexes where name='NameRechnung') drop index GBRechnung.NameRechnung");
			doSQL("alter table GBRechnung drop column Name");
			doSQL("alter table GBRechnung add Name as convert (varchar(10), Nummer)");
			doSQL("create clustered index NameRechnung on GBRechnung(Name)");
			// Appointment-resource pairs get their own table, keyed by both columns.
			doSQL("create table dbo.GBTerminRessource(#Termin int foreign key (#termin) references GBTermin(ID), #Ressource int foreign key (#ressource) references GBRessource(ID), PRIMARY KEY (#termin,#ressource));");
			// The #Ressource column added to GBTermin above is removed again: its generated
			// foreign key name is looked up and dropped, then the column is renamed and dropped.
			// ExecuteScalar returns null if no key is found, and ToString then throws.
			string	strName = GBDB.Instance.CreateCommand("SELECT DISTINCT o.name FROM sysobjects AS o INNER JOIN sysforeignkeys AS sf ON o.id = sf.constid AND sf.rkeyid = OBJECT_ID('GBRessource') INNER JOIN syscolumns AS c ON o.parent_obj = c.id WHERE (c.id = OBJECT_ID('GBTermin')) AND (c.name = '#Ressource')").ExecuteScalar().ToString();
			doSQL("alter table dbo.GBTermin drop constraint " + strName);
			doSQL("sp_rename 'GBTermin.#Ressource', 'Ressource','COLUMN';");
			doSQL("alter table dbo.GBTermin drop column Ressource;");
		}

		/// <summary>
		/// Shortens salutations to 24 characters in addresses and in GBAnrede, recreating the
		/// unique constraint on GBAnrede.Anrede.
		/// </summary>
		private void Convert75()
		{
			doSQL("alter table GBAdresse alter column Anrede varchar(24)");
			// The unique constraint has a generated name starting with UQ__GBAnrede and is found
			// through its index in sysindexes; it has to be dropped before the column can change
			// and is added again afterwards.
			string uq = GBDB.Instance.CreateCommand("select name from sysindexes where name like 'UQ__GBAnrede%'").ExecuteScalar().ToString();
			doSQL("alter table dbo.GBAnrede drop constraint " + uq );
			doSQL( "alter table GBAnrede alter column Anrede varchar(24) not null");
			doSQL("alter table GBAnrede add unique (Anrede)");
		}

		/// <summary>
		/// Adds series, progress and alarm fields to appointments, drops four columns added in
		/// Convert74 and renames the recurrence column.
		/// </summary>
		private void Convert76()
		{
			doSQL("alter table dbo.GBTermin add SerienGUID varchar(36), Progress int, Alarm datetime, anzeigenals int, endgültig bit;");
			doSQL("ALTER TABLE dbo.GBTermin DROP COLUMN reminderinfo, COLUMN status, COLUMN label, COLUMN eventtype;" );
			doSQL("sp_rename 'GBTermin.RecurrenceInfo', 'SerienInfo', 'COLUMN';");
		}

		/// <summary>
		/// Skip button: accepts the current stored version without running further steps. Setting
		/// DatenVersionNeu to the stored version makes the versions match for the rest of the
		/// process, and OK makes CheckConvert return true.
		/// </summary>
		private void gbButtonWeiter_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			DatenVersionNeu = DatenVersionAlt;
			Close();
		}

		/// <summary>
		/// Creates the business trip tables: trip types, vehicles, reasons, instruments, start and
		/// end places, expense types, trips, and the employees on each trip, each at most once per
		/// trip. Also adds bank fields to addresses and a personnel code to employees.
		/// </summary>
		private void Convert77()
		{
			doSQL("create table dbo.GBReiseart (ID int not null identity(1,1) PRIMARY KEY, Kurzname varchar(4) not null unique, Name varchar(50) not null unique)");
			doSQL("create table dbo.GBKraftfahrzeug (ID int not null identity(1,1) PRIMARY KEY, Name varchar(50) not null unique, Begründung_nötig bit not null default 0, privat bit not null default 0)");
			doSQL("create table dbo.GBBegründung (ID int not null identity(1,1) PRIMARY KEY, Kurzname varchar(4) not null unique, Name varchar(50) not null unique)");
			doSQL("create table dbo.GBInstrument (ID int not null identity(1,1) PRIMARY KEY, Name varchar(50) not null unique, Inventarnr int not null unique)");
			doSQL("create table dbo.GBBeginnEndeOrt (ID int not null identity(1,1) PRIMARY KEY, Kurzname varchar(1) not null unique, Name varchar(50) not null unique)");
			doSQL("create table dbo.GBAuslagenart (ID int not null identity(1,1) PRIMARY KEY, Kurzname varchar(1) not null unique, Name varchar(50) not null unique)");
			doSQL("create table dbo.GBDienstreise (ID int not null identity(1,1) PRIMARY KEY, Datum smalldatetime not null, #Gemarkung int not null foreign key references GBGemarkung (ID), Beginn real not null, Ende real not null, #Instrument int foreign key references GBInstrument (ID), Bemerkung ntext, #Reiseart int not null foreign key references GBReiseart (ID), #Kraftfahrzeug int not null foreign key references GBKraftfahrzeug (ID), #Begründung int foreign key references GBBegründung (ID))");
			doSQL("create table dbo.GBDienstreiseMitarbeiter (ID int not null identity(1,1) PRIMARY KEY, #Dienstreise int  not null foreign key references GBDienstreise (ID), #Mitarbeiter int  not null foreign key references GBMitarbeiter (ID), #BeginnEndeOrt#BeginnOrt int not null foreign key references GBBeginnEndeOrt (ID), #BeginnEndeOrt#EndeOrt int not null foreign key references GBBeginnEndeOrt (ID), Fahrer bit not null default 0, Unterbrechung float, Auslagen money, #Auslagenart int foreign key references GBAuslagenart (ID), unique (#Dienstreise, #Mitarbeiter))");
			doSQL("alter table GBAdresse add Kontonummer varchar(10), BLZ int");
			doSQL("alter table GBMitarbeiter add Personalkennung varchar(14)");
		}

		/// <summary>
		/// Drops every foreign key on fkTabellenName.fkSpaltenName that references pkTabellenname.
		/// The names are collected first and dropped after the reader is disposed, so no command
		/// runs while it is open. On any error the user chooses: OK goes on without the drop,
		/// Cancel, the default button, rethrows and fails the pass.
		/// </summary>
		private void dropConstraints( string pkTabellenname, string fkTabellenName, string fkSpaltenName)
		{
			try
			{
				// {0}, {1} and {2} receive the referenced table, the referencing table and the
				// column, inserted as literals, so the arguments must be plain names.
				string strSQL = "SELECT DISTINCT o.name FROM sysobjects AS o INNER JOIN sysforeignkeys AS sf ON o.id = sf.constid AND sf.rkeyid = OBJECT_ID('{0}') INNER JOIN syscolumns AS c ON o.parent_obj = c.id where (c.id = OBJECT_ID('{1}')) AND (c.name = '{2}')";
				strSQL = string.Format( strSQL,  pkTabellenname, fkTabellenName, fkSpaltenName);
				// Built in two steps: the table name is formatted in first, leaving {0} for each
				// constraint name. Example: GBTermin and FK_x give "alter table dbo.GBTermin drop
				// constraint FK_x;".
				string strDrop = string.Format( "alter table dbo.{0} drop constraint", fkTabellenName );
				strDrop +=  " {0};";

				ArrayList	drops = new ArrayList();
				using( OleDbDataReader names = GBDB.Instance.CreateCommand(strSQL).ExecuteReader() )
					while( names.Read() )
					{
						string	constraintName = names[0].ToString();
						string	drop = string.Format( strDrop, constraintName );
						drops.Add( drop );
					}
				foreach( string s in drops )
					doSQL( s );
			}
			catch(Exception e)
			{
				if( MessageBox.Show( "Ein Constraint konnte nicht korrekt gelöscht werden.", "Drop Constraint", MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2 ) == DialogResult.Cancel )
					throw e;
			}

		}

		/// <summary>
		/// Moves appointment participants from GBTerminMitarbeiter into GBTerminRessource with a
		/// status. The foreign key dropped first is the one that still ties the renamed membership
		/// column from Convert74 to GBMitarbeiter.
		/// </summary>
		private void Convert78()
		{
			// Constraint von alter Ressourcentabelle löschen
			dropConstraints("GBMitarbeiter", "GBRessourceTerminGruppe", "#Ressource");

			// Sonderstatus in den Terminen einführen
			doSQL("alter table gbterminressource add Status int, Meldungen ntext;");
			// Resource IDs equal employee IDs; participants without a resource row get one, so the
			// copy below satisfies the foreign key on #ressource.
			doSQL("INSERT INTO GBRESSOURCE(ID) " +
				"SELECT DISTINCT #Mitarbeiter FROM GBTerminMitarbeiter " +
				"WHERE #Mitarbeiter NOT IN ( SELECT ID FROM GBRESSOURCE ) AND #Mitarbeiter IS NOT NULL;");
			bool retry = false;
			// On failure the user may delete all appointments and participants and retry; the
			// retry then copies nothing and drops the old table. Answering No rethrows and fails
			// the pass.
			do
			{
				retry = false;
				try
				{
					doSQL(
						"INSERT INTO\tgbterminressource (#termin, #ressource, status) " + 
						" SELECT DISTINCT #Termin,#Mitarbeiter,0 FROM GBterminmitarbeiter WHERE #Mitarbeiter IS NOT NULL;");
					doSQL("drop table gbterminmitarbeiter;");
				}
				catch(Exception e)
				{
					if( MessageBox.Show( "Beim konvertieren der Termine ist ein Fehler aufgetreten. Sollen alle Termine gelöscht werden?",
						"Konvertierung", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes )
					{
						// Participants are deleted before appointments because they reference
						// them.
						doSQL("DELETE FROM GBTerminMitarbeiter;");
						doSQL("DELETE FROM GBTermin;");
						retry = true;
					}
					else
						throw e;
				}
			}while( retry );
					
		}

		/// <summary>
		/// Switches appointment creator and editor from users to employees and removes the resource
		/// column from employees.
		/// </summary>
		private void Convert79()
		{
			doSQL("sp_rename 'GBTermin.anzeigenals', '_Meldung_an', 'COLUMN';");
			doSQL("sp_rename 'GBTermin.#Benutzer#erzeugt_von', '#Mitarbeiter#erzeugt_von', 'COLUMN';");
			doSQL("sp_rename 'GBTermin.#Benutzer#geändert_von', '#Mitarbeiter#geändert_von', 'COLUMN';");

			// The editor column still has its foreign key to GBBenutzer and the employee table its
			// key to GBRessource; both must go before the values change and the column is dropped.
			dropConstraints("GBBenutzer", "GBTermin", "#Mitarbeiter#geändert_von");
			dropConstraints("GBRessource", "GBMitarbeiter", "#Ressource");

			doSQL("sp_rename 'GBMitarbeiter.#Ressource', 'Ressource', 'COLUMN';");
			doSQL("alter table GBMitarbeiter drop column ressource;");

			// die Spalte im Fimen-Termin wird mit der was im SYSTEM-Modul angelegt wurde zusammengeführt.
			doSQL("update GBTermin set #Mitarbeiter#erzeugt_von=isnull(a.ID, (select min(id) from gbmitarbeiter)) " + 
					" from GBMitarbeiter a right join GBTermin on a.#Benutzer=GBTermin.#Mitarbeiter#erzeugt_von;");
			// User IDs are mapped to the employee linked to that user. For the creator, an
			// unmatched value falls back to the lowest employee ID; for the editor it becomes null
			// through the right join.
			doSQL("update GBTermin set #Mitarbeiter#geändert_von=a.ID from GBMitarbeiter a right join GBTermin on a.#Benutzer=GBTermin.#Mitarbeiter#geändert_von;");

			// Now that both columns hold employee IDs, they get foreign keys to GBMitarbeiter.
			doSQL("alter table GBTermin add constraint FK_GBTerminMitarbeiter1 foreign key (#Mitarbeiter#erzeugt_von) references GBMitarbeiter(ID);");
			doSQL("alter table GBTermin add constraint FK_GBTerminMitarbeiter2 foreign key (#Mitarbeiter#geändert_von) references GBMitarbeiter(ID);");

			doSQL("alter table GBRessourceTerminGruppe add constraint FK_GBRessourceTerminGruppe_Ressource foreign key (#Ressource) references GBRessource(ID);");

			// Statusbehandlung in Terminressourcen
			doSQL("UPDATE GBTerminRessource SET Status=0;");
		}

		/// <summary>
		/// The message marks the step in status box and log, since ImportLänder does not show or
		/// log its own commands.
		/// </summary>
		private void Convert80()
		{
			showMessage("Länderkennungen importieren");
			ImportLänder();
		}

		/// <summary>
		/// Creates GBLand and GBBundesland when missing and adds the entries from two tab-separated
		/// files under Demo\Daten in the application directory that are not present yet. Its
		/// commands run directly, without logging, so it also works outside the dialog; the reruns
		/// from Convert114, Convert120 and Convert132 only add missing rows.
		/// </summary>
		public static void ImportLänder()
		{
			// The existence check keeps the CREATE from failing when the table exists;
			// objectproperty restricts it to user tables.
			string		strSQL = "if not exists (select * from sysobjects where id=object_id('GBLand') and objectproperty(id, 'IsUserTable') = 1)" +
				"create Table dbo.GBLand (ID integer not null identity(1,1) primary key," +
				"Kurzname varchar(4) not null unique,Name varchar(50) not null unique,SAPid char(2))";
			GBDB.Instance.CreateCommand(strSQL).ExecuteNonQuery();
			// The file is read with the system default ANSI encoding.
			using( StreamReader sr = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "\\Demo\\Daten\\PLZLänder.txt", System.Text.Encoding.Default) )
			{
				string zeile;
				while( (zeile = sr.ReadLine())!= null )
				{
					// Each line holds short name, name and an optional third value for SAPid. Trim
					// removes a trailing tab, so a line like "XX\tName\t" yields two fields and
					// SAPid stays null. A line with a single field throws at felder[1] unless its
					// short name already exists.
					string[]	felder = zeile.Trim().Split("\t".ToCharArray());
					OleDbCommand	check = GBDB.Instance.CreateCommand("select id from GBLand where Kurzname=?");
					check.Parameters.Add( GBDB.Instance.CreateParameter(felder[0]) );
					object oid = check.ExecuteScalar();
					if( !(oid is int) )
					{
						// SAPid is only set for exactly three fields with a non-empty third one;
						// otherwise DBNull is stored.
						object	sap = DBNull.Value;
						if( felder.Length == 3 && felder[2].Length > 0 )
							sap = felder[2];

						OleDbCommand	insert = GBDB.Instance.CreateCommand("insert into GBLand (Kurzname, Name, SAPid) values (?, ?, ?)");
						// The short name is stored upper-cased, while the existence check above
						// uses it as read.
						insert.Parameters.Add( GBDB.Instance.CreateParameter(felder[0].ToUpper()) );
						insert.Parameters.Add( GBDB.Instance.CreateParameter(felder[1]) );
						insert.Parameters.Add( GBDB.Instance.CreateParameter(sap) );
						insert.ExecuteNonQuery();
					}
				}
			}
			// States reference their country's short name, so the countries have to be imported
			// first; country and state short name together are unique.
			strSQL = "if not exists (select * from sysobjects where id = object_id('GBBundesland') and OBJECTPROPERTY(id, 'IsUserTable') = 1)" +
				"create table dbo.GBBundesland(ID int identity primary key, LandKurzname varchar(4) " +
				"not null foreign key references GBLand(Kurzname), Kurzname varchar(4) not null, " +
				"Name varchar(50) not null, unique (LandKurzname, Kurzname));";
			GBDB.Instance.CreateCommand(strSQL).ExecuteNonQuery();
			using( StreamReader sr = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "\\Demo\\Daten\\Bundesländer.txt", System.Text.Encoding.Default) )
			{
				string zeile;
				while( (zeile = sr.ReadLine())!= null )
				{
					// Each line holds country short name, state short name and name; a state
					// already present for that country is skipped.
					string[]	felder = zeile.Trim().Split("\t".ToCharArray());
					OleDbCommand	check = GBDB.Instance.CreateCommand("select id from gbbundesland where landkurzname=? and kurzname=?");
					check.Parameters.Add( GBDB.Instance.CreateParameter(felder[0]) );
					check.Parameters.Add( GBDB.Instance.CreateParameter(felder[1]) );
					object oid = check.ExecuteScalar();
					if( !(oid is int) )
					{
						OleDbCommand	insert = GBDB.Instance.CreateCommand("insert into GBBundesland (LandKurzname, Kurzname, Name) values (?, ?, ?)");
						insert.Parameters.Add( GBDB.Instance.CreateParameter(felder[0]) );
						insert.Parameters.Add( GBDB.Instance.CreateParameter(felder[1]) );
						insert.Parameters.Add( GBDB.Instance.CreateParameter(felder[2]) );
						insert.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>
		/// Drops the final flag from appointments.
		/// </summary>
		private void Convert81()
		{
			// endgültig-Spalte löschen
			doSQL("alter table GBTermin drop column endgültig;");
		}

		private void Convert82()
		{
			// Betreff-Spalte mit Standardwert füllen und Pflichtfeld machen
			doSQL("UPDATE GBTermin set Betreff='kein Betreff' WHERE Betreff is NULL;");
			doSQL("alter table GBTermin ALTER column Betreff nvarchar(64) NOT NULL;");
			// The column created by renaming anzeigenals in Convert79 becomes a bit.
			doSQL("alter table GBTermin ALTER column _Meldung_an bit;");
		}

		/// <summary>
		/// Adds bank code and account number fields to addresses and loads the bank code table.
		/// </summary>
		private void Convert83()
		{
			doSQL("alter table GBAdresse add #BLZ int");
			doSQL("alter table GBAdresse add Kontonr varchar(10)");

			doSQL("create Table dbo.GBBlz (ID integer not null primary key,Name varchar(27) not null)");
			readBlz();
		}

		/// <summary>
		/// Replaces the content of GBBlz with the bank codes from the fixed-width file
		/// Demo\Daten\blz.txt.
		/// </summary>
		private void readBlz()
		{
			doSQL("delete GBBlz");
			// Previous line's code; only repeats on consecutive lines are recognised, so equal
			// codes must stand next to each other in the file.
			string	lastblz=null;

			using( StreamReader sr = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "\\Demo\\Daten\\blz.txt", System.Text.Encoding.Default) )
			{
				// Anzeige der Progressbar
				progressBar1.Visible=true;

				// The progress range is the file length in bytes and the value is the underlying
				// stream's position; since the reader reads ahead in blocks, the bar advances in
				// buffer-sized steps.
				progressBar1.Maximum = (int) sr.BaseStream.Length;
				string	zeile;
				while( (zeile = sr.ReadLine())!= null )
				{
					// Aktualisierung der Progressbar
					progressBar1.Value = (int) sr.BaseStream.Position;
					
					// Fixed columns: the code is the first 8 characters, the name the 27
					// characters from offset 107, trimmed. A line shorter than 134 characters
					// makes Substring throw, failing the pass.
					string	blz = zeile.Substring(0,8);
					string	name = zeile.Substring(107,27).Trim();
					//skip duplicates
					if( !blz.Equals(lastblz) )
					{
						lastblz = blz;
						OleDbCommand	insert = GBDB.Instance.CreateCommand("insert into GBBlz (ID, Name) values (?, ?)");
						// The code is passed as text for the int ID column, leaving the conversion
						// to provider and server.
						insert.Parameters.Add( GBDB.Instance.CreateParameter(blz) );
						insert.Parameters.Add( GBDB.Instance.CreateParameter(name) );
						insert.ExecuteNonQuery();
					}
				}
				// Ausblendung der Progressbar
				progressBar1.Visible=false;
			}
		}

		/// <summary>
		/// Opens GBupdate.dot from demo\vorlagen\word8 under the application directory with the
		/// shell's associated application when the file exists; a start failure shows the error
		/// with a hint to open the file manually, and a missing file does nothing.
		/// </summary>
		private void execGEObüroUpdateDot()
		{
			string	macro = AppDomain.CurrentDomain.BaseDirectory + "\\demo\\vorlagen\\word8\\GBupdate.dot";
			if( File.Exists( macro ) )
			{
				try
				{
					System.Diagnostics.Process.Start( macro );
				}
				catch(Exception x)
				{
					MessageBox.Show( string.Format(ML.ml.ml_string(4002,
						"{0}\nKonvertierung der GEObüro.dot ist fehlgeschlagen\nRufen Sie manuell die Datei GBupdate.dot auf, um die Konvertierung nachträglich durchzuführen"), x.Message ),
						Text);
				}
			}
		}

		/// <summary>
		/// Renames the appointment type table and its reference column to Terminart.
		/// </summary>
		private void Convert84()
		{
			// Terminart-Tabelle umbenennen im SYSTEM-Modul
			doSQL("sp_rename 'GBTermintyp', 'GBTerminart', 'OBJECT';");
			doSQL("sp_rename 'GBTermin.#Termintyp', '#Terminart', 'COLUMN';");
		}

		private void Convert85()
		{
			// Spalten anlegen
			doSQL("ALTER TABLE GBTerminRessource ADD _Alarm_bestätigt bit;");
			// All existing assignments are marked confirmed; rows inserted later get null unless
			// set.
			doSQL("UPDATE GBTerminRessource set _Alarm_bestätigt = 1;");
		}

		/// <summary>
		/// No schema change; versions 86 to 88 only raise the stored version.
		/// </summary>
		private void Convert86()
		{
			// keine Änderungen
		}

		private void Convert87()
		{
			// siehe Konvertierung 86
		}

		private void Convert88()
		{
			// siehe Konvertierung 86
		}

		private void Convert89()
		{
			// Rechtegruppe in GBBenutzer not Null machen
			doSQL("update gbbenutzer set #Rechtegruppe=("+
				"select min(ID) from GBRechtegruppe) " +
				"where #Rechtegruppe is null");
			// Users without rights group first get the lowest GBRechtegruppe ID; if that table is
			// empty the value stays null and this ALTER fails.
			doSQL("alter table gbbenutzer alter column #Rechtegruppe int not null");
		}

		/// <summary>
		/// Restates begin and end of trips as required reals and drops the address bank fields from
		/// Convert77.
		/// </summary>
		private void Convert90()
		{
			// Dienstreise
			doSQL("alter table gbdienstreise alter column beginn real not null");
			doSQL("alter table gbdienstreise alter column ende real not null");
			// Convert83 had already added #BLZ and Kontonr next to these two columns.
			doSQL("alter table gbadresse drop column blz");
			doSQL("alter table gbadresse drop column kontonummer");
		}

		/// <summary>
		/// Makes the trip end optional, seeds the start and end places, and adds driver, factor,
		/// order, private kilometres and luggage fields.
		/// </summary>
		private void Convert91()
		{
			// Dienstreise
			doSQL("alter table gbdienstreise alter column ende real null");
			// IDENTITY_INSERT gives the three places the fixed IDs 1, 2 and 3; the inserts are
			// separate statements in one batch.
			doSQL("set identity_insert GBBeginnEndeOrt on;" + 
				"insert into GBBeginnEndeOrt (ID, Kurzname, Name) values(1, 'D', 'Dienstort')" +
				"insert into GBBeginnEndeOrt (ID, Kurzname, Name) values(2, 'W', 'Wohnort')" +
				"insert into GBBeginnEndeOrt (ID, Kurzname, Name) values(3, 'Z', 'Zielort')" +
				"set identity_insert GBBeginnEndeOrt off");
			doSQL("alter table GBKraftfahrzeug add #Mitarbeiter#Fahrer int null foreign key references GBMitarbeiter(ID)");
			doSQL("alter table GBReiseart add Faktor real not null default 1");
			doSQL("alter table GBDienstreise add #Auftrag int null foreign key references GBAuftrag(ID)");
			doSQL("alter table GBDienstreise add km_privat int null");
			doSQL("alter table GBDienstreise add Gepäck bit not null default 0");
			// langes Dienstreisenbemerkung
			doSQL("alter table GBDienstreise drop column Bemerkung");
			// The ntext remark is dropped and added again as varchar(1024), so existing trip
			// remarks are lost.
			doSQL("alter table GBDienstreise add Bemerkung varchar(1024)");
		}

		/// <summary>
		/// Widens subject and place of appointments to 256 characters, keeping the subject
		/// mandatory.
		/// </summary>
		private void Convert92()
		{
			// alter GBTermin Felder int Format bringen
			doSQL("alter table GBTermin ALTER column Betreff varchar(256) NOT NULL;");
			doSQL("alter table GBTermin ALTER column Ort varchar(256);");
		}

		/// <summary>
		/// Adds a revenue type 'Erlös UST-frei' with geoKonto -9 when none exists.
		/// </summary>
		private void Convert93()
		{
			// ExecuteScalar returns null when no row matches, so a second run inserts nothing.
			if( GBDB.Instance.CreateCommand("select ID from GBErlösart where geoKonto=-9").ExecuteScalar() == null )
			{
				doSQL("insert into GBErlösart (Kapitel, geoKonto, Buchungstyp, Text) " +
					"values ('GLOBAL', -9, 'ERLF','Erlös UST-frei')");
			}
		}

		/// <summary>
		/// Adds an identity primary key to the location history.
		/// </summary>
		private void Convert94()
		{
			// Primärschlüssel in GBLagerortHistorie, sicherheitshalber identity hinzfügen, 
			// da der doppelte Index vom Setupgenerator zu einer Exception führt
			doSQL("alter table GBLagerortHistorie ADD ID INT not null identity(1,1) PRIMARY KEY;");
		}

		/// <summary>
		/// Creates companies, each tied to an address, with unique short name, name and licence
		/// name and an invoice number counter; order types get company and department references
		/// and employees a company reference.
		/// </summary>
		private void Convert95()
		{
			doSQL("create table dbo.GBFirma (ID int not null identity(1,1) primary key, Kurzname varchar(8) not null unique, Name varchar(50) not null unique, #Adresse int not null foreign key references GBAdresse(ID), Lizenzname varchar(12) not null unique, Rechnungsnr int not null, Stammnummer varchar(20))");
			doSQL("alter table GBAuftragsart add #Firma int foreign key references GBFirma(ID)");
			doSQL("alter table GBAuftragsart add #Abteilung int foreign key references GBAbteilung(ID)");
			doSQL("alter table GBMitarbeiter add #Firma int foreign key references GBFirma(ID)");
		}

		/// <summary>
		/// Links bookings to a company.
		/// </summary>
		private void Convert96()
		{
			doSQL("alter table GBBuchung add #Firma int foreign key references GBFirma(ID)");
		}

		/// <summary>
		/// Links vehicles to an instrument.
		/// </summary>
		private void Convert97()
		{
			doSQL("alter table GBKraftfahrzeug add #Instrument int null foreign key references GBInstrument(ID)");
		}

		/// <summary>
		/// Adds a private flag to appointment types.
		/// </summary>
		private void Convert98()
		{
			doSQL("alter table GBTerminart add Privat bit not null default 0;");
		}

		private void Convert99()
		{
			// Spalte UstAlt in GBRechnung
			doSQL("alter table GBRechnung add UstAlt bit not null default 0;");
			// Keeps a former account number per account.
			doSQL("alter table GBKonto add Kontonummer_alt int;");
		}
		/// <summary>
		/// Makes project names unique: every project that shares its name with another gets its ID
		/// appended, then a unique constraint is added. Example: two 'Neubau' projects with IDs 3
		/// and 8 become 'Neubau3' and 'Neubau8'.
		/// </summary>
		private void Convert100()
		{
			doSQL("update a set name=a.name+cast(a.id as varchar) from gbprojekt a join gbprojekt b on a.name=b.name and a.id!=b.ID");
			doSQL("alter table gbprojekt add unique (Name);");
		}
		/// <summary>
		/// Gives bookings without a date a fixed date and bookings without an amount 0, then makes
		/// both columns mandatory.
		/// </summary>
		private void Convert101()
		{
			doSQL("update GBBuchung set Datum='1.1.1990' where Datum is null");
			doSQL("update GBBuchung set Betrag=0 where Betrag is null");
			doSQL("alter table GBBuchung alter column Datum smalldatetime not null");
			doSQL("alter table GBBuchung alter column Betrag money not null");
		}

		/// <summary>
		/// Removes the old account column of revenue types by renaming it to a plain name and
		/// dropping it in one batch.
		/// </summary>
		private void Convert102()
		{
			doSQL("sp_rename 'GBErlösart.#konto#konto_alt', 'xxxx','COLUMN'; alter table GBErlösart drop column xxxx" );
		}

		/// <summary>
		/// Adds missing indexes, constraints and grants; a database that already has the
		/// NummerAuftrag index is treated as complete and skipped.
		/// </summary>
		private void Convert103()
		{
			// count(*) returns an int, so the cast holds; any count other than 1 continues.
			if( 1 == (int)GBDB.Instance.CreateCommand("select count(*) from sysindexes where name='NummerAuftrag'").ExecuteScalar() )
				return;
			// Nummern sind nicht mehr eindeutig
			doSQL("update a set nummer=a.nummer+'$'+cast(a.id as varchar) from gbauftrag a join gbauftrag b on a.nummer=b.nummer and (a.abschnitt is null and b.abschnitt is null or a.abschnitt=b.abschnitt) and a.id!=b.ID");

			// fehlende Indizes, Constraints und Rechte anlegen
			doSQL("CREATE INDEX [Kurzname] ON [GBAdresse] ([Kurzname])");
			doSQL("CREATE INDEX [Telefonnr] ON [GBAdresse] ([_TelefonNr])");
			doSQL("CREATE CLUSTERED INDEX [GBAdresseWortIndex_wort] ON [GBAdresseWortIndex] ([Wort])");
			// The unique index needs distinct (Nummer, Abschnitt) pairs. The update above appends
			// '$' and the ID to every order that shares number and section with another, two null
			// sections counting as equal; for example two orders numbered 'A1' with IDs 4 and 9
			// become 'A1$4' and 'A1$9'.
			doSQL("CREATE UNIQUE CLUSTERED INDEX [NummerAuftrag] ON [GBAuftrag] ([Nummer], [Abschnitt])");
			doSQL("GRANT SELECT ON  [GBAuftragUserdaten] TO [public]");
			doSQL("CREATE CLUSTERED INDEX [AuftragBemerkung] ON [GBBemerkung] ([#Auftrag])");
			doSQL("CREATE CLUSTERED INDEX [GBBuchungRechnung] ON [GBBuchung] ([#Rechnung])");
			doSQL("ALTER TABLE [GBErlösart] ADD CONSTRAINT [UQ__GBErlösart__7A5D0C71] UNIQUE  ([Kapitel], [geoKonto])");
			doSQL("GRANT SELECT ON  [GBLagerort] TO [public]");
			doSQL("GRANT all ON  [GBLagerortHistorie] TO [public]");
			doSQL("GRANT SELECT ON  [GBLog] TO [public]");
			doSQL("GRANT INSERT ON  [GBLog] TO [public]");
			doSQL("GRANT SELECT ON  [GBLohnart] TO [public]");
			doSQL("GRANT SELECT ON  [GBLohnexport] TO [public]");
			doSQL("CREATE CLUSTERED INDEX [AuftragNebenkosten] ON [GBNebenkosten] ([#Auftrag])");
			doSQL("CREATE INDEX [NummerRechnung] ON [GBRechnung] ([Nummer])");
			doSQL("GRANT SELECT ON  [GBRessourceTerminGruppe] TO [public]");
			doSQL("CREATE CLUSTERED INDEX [SchätzungAuftrag] ON [GBSchätzung] ([#Auftrag])");
			doSQL("CREATE CLUSTERED INDEX [AuftragTagezeile] ON [GBTagezeile] ([#Auftrag])");
			doSQL("GRANT all ON  [GBTermin] TO [public]");
			doSQL("GRANT SELECT ON  [GBTerminart] TO [public]");
			doSQL("GRANT SELECT ON  [GBTerminGruppe] TO [public]");
			doSQL("GRANT SELECT ON  [GBTrupp] TO [public]");
			doSQL("GRANT SELECT ON  [GBTruppMitarbeiter] TO [public]");
			doSQL("CREATE INDEX [AdresseVorgang] ON [GBVorgang] ([#Adresse])");
			doSQL("CREATE CLUSTERED INDEX [AuftragVorgang] ON [GBVorgang] ([#Auftrag])");
			doSQL("CREATE INDEX [KorrespondenznrVorgang] ON [GBVorgang] ([Korrespondenznr])");
		}
		/// <summary>
		/// Adds nächste_ and letzte_Buchzeichennummer counters to fee types, both defaulting to 0.
		/// </summary>
		private void Convert104()
		{
			doSQL("alter table gbabgabeart add nächste_Buchzeichennummer int not null DEFAULT 0,letzte_Buchzeichennummer int not null DEFAULT 0;");
		}

		private void Convert105()
		{
			// Spalte Unendlich in den Terminen muss leider nachträglich angelegt werden, da die Spalte bereits mit viel aufwand
			// im Script vorhanden war, somit konnte es nicht mehr im Upgrade berücksichtig werden ;-(
			doSQL("alter table GBTermin add Unendlich bit not null DEFAULT 0;");
		}

		/// <summary>
		/// Adds the zugelassen flag to vehicles: vehicles with Begründung_nötig = 1 get 0, all
		/// others 1.
		/// </summary>
		private void Convert106()
		{
			doSQL("alter table GBKraftfahrzeug add zugelassen bit not null default 0");
			doSQL("update GBKraftfahrzeug set zugelassen=case when Begründung_nötig=1 then 0 else 1 end");
		}

		/// <summary>
		/// Moves each start time onto the day of its line: the hours and minutes of start_uhrzeit
		/// are added to datum. Example: a start of 7:30 and a datum at midnight give 7:30 on that
		/// datum.
		/// </summary>
		private void Convert107()
		{
			doSQL("update gbtagezeile set start_uhrzeit=dateadd(mi, datepart(mi,start_uhrzeit), dateadd(hh, datepart(hh,start_uhrzeit), datum)) where start_uhrzeit is not null");
		}

		/// <summary>
		/// Adds a Haushaltsstelle text to trip types.
		/// </summary>
		private void Convert108()
		{
			doSQL("alter table GBReiseart add Haushaltsstelle varchar(20)");
		}
		/// <summary>
		/// Renumbers the booking types and splits write-offs into net and VAT parts per rate, then
		/// checks that the total of all booking amounts only changed by the corrections reported on
		/// the way.
		/// </summary>
		private void Convert109()
		{
			// Null when GBBuchung has no rows; the final check is then skipped.
			object summeVorher=GBDB.Instance.CreateCommand("select sum(Betrag) from gbbuchung").ExecuteScalar();
			//Falsche Ausbuchungen, die zu Überbuchung der Rechnung geführt haben, aus Buchungsdatensätzendatensatz entfernen
			doSQL("update e set ustsatz=0 from gbbuchung e left join (select #rechnung from gbbuchung where #buchungsart=100) u on e.#rechnung=u.#rechnung where u.#rechnung is null and e.#rechnung is not null and e.ustsatz != 0");

			// Alte Buchungsarten für die Buchungen umsetzen, Ausbuchung zuerst
			doSQL("update GBBuchung set #Buchungsart=200 where #Buchungsart=3");

			// übrigen Buchungsarten verschieben und alte löschen, ids so wählen, dass Offset 200 so bleibt.
			string	p = "set identity_insert GBBuchungsart on;" +
				"update GBBuchungsart set name='Ust' where name='Umsatzsteuer';" +
				"update GBBuchungsart set name='Umsatzsteuer' where id=3;" +
				"update GBBuchung set #Buchungsart=3 where #Buchungsart in(100, 101);" +
				"delete GBBuchungsart where id in(100,101);";
			// The batches run in this order so freed IDs can be reused: 100 and 101 merge into 3,
			// 201 moves to 4, 200 (including the former 3) moves to 101, 102 moves to 103, and
			// some rate-free 101 rows become 102. An old entry is renamed before a new one with
			// its former name is inserted.
			doSQL(p);

			p = "update GBBuchungsart set name='Mahn' where name='Mahngebühren';" +
				"insert into GBBuchungsart (id, name) values (4,'Mahngebühren');" +
				"update GBBuchung set #Buchungsart=4 where #Buchungsart=201;" +
				"delete GBBuchungsart where id=201;";
			doSQL(p);
			p = "insert into GBBuchungsart (id, name) values (101,'angerechneter Erlös');" +
				"update GBBuchung set #Buchungsart=101 where #Buchungsart=200;" +
				"delete GBBuchungsart where id=200;";
			doSQL(p);
			p = "update GBBuchungsart set name='Ust' where name='angerechnete Umsatzsteuer';" +
				"insert into GBBuchungsart (id, name) values (103,'angerechnete Umsatzsteuer');" +
				"update GBBuchung set #Buchungsart=103 where #Buchungsart=102;";
			doSQL(p);
			// Rows of type 101 with rate 0 on invoices that also have a 101 row with a non-zero
			// rate become 102, 'angerechnete Auslagen'.
			p = "update GBBuchungsart set name='angerechnete Auslagen' where id=102;" +
				"update GBBuchung set #Buchungsart=102 from GBBuchung join GBBuchung x on GBBuchung.#Rechnung=x.#Rechnung " +
				"where GBBuchung.#Buchungsart=101 and GBBuchung.ustsatz=0 and x.#buchungsart=101 and x.ustsatz!=0;";
			doSQL(p);
			// IDENTITY_INSERT was switched on in the first batch and only goes off at the end of
			// this one, so the explicit IDs in between rely on all batches running in the same
			// session.
			p = "insert into GBBuchungsart (id, name) values (104,'angerechnete Mahngebühren');" +
				"insert into GBBuchungsart (id, name) values (201,'Ausbuchung Erlös');" +
				"insert into GBBuchungsart (id, name) values (202,'Ausbuchung Auslagen')" +
				"insert into GBBuchungsart (id, name) values (203,'Ausbuchung Umsatzsteuer')" +
				"insert into GBBuchungsart (id, name) values (204,'Ausbuchung Mahngebühren')" +
				"set identity_insert GBBuchungsart off";
			doSQL(p);

			// die Ausbuchungen einmal umstellen
			p = "update a set #buchungsart=200+b.#buchungsart " +
				"from gbbuchung a join gbbuchung b on a.#rechnung=b.#rechnung and a.#buchungsart=-2 and b.#buchungsart in (1,2,3,4) and a.#konto=b.#konto and a.ustsatz=b.ustsatz and a.ustsatz=0";
			// Write-offs of type -2 matching a booking of type 1 to 4 on the same invoice, account
			// and rate become 201 to 204, the write-off form of that type; rate-0 and non-zero
			// matches are updated by two statements.
			doSQL(p);
			p = "update a set #buchungsart=200+b.#buchungsart " +
				"from gbbuchung a join gbbuchung b on a.#rechnung=b.#rechnung and a.#buchungsart=-2 and b.#buchungsart in (1,2,3,4) and a.#konto=b.#konto and a.ustsatz=b.ustsatz and a.ustsatz<>0";
			doSQL(p);

			// The remaining rate-0 write-offs on invoices without a non-zero write-off are spread
			// over the invoice's bookings of type 0 to 100. Per write-off, rate and type, posten
			// is the sum of those bookings and summe the invoice total of positive types. Rows are
			// ordered by write-off, then rate descending, with type 3 sorted as -1 so the VAT rows
			// come last.
			p = "select GBBuchung.#Rechnung, GBBuchung.ID, GBBuchung.Datum, GBBuchung.Betrag, GBBuchung.Buchen, sum(b.betrag) posten, b.ustsatz, b.#buchungsart, " +
				"case when b.#buchungsart=3 then min(b.#Konto) else GBBuchung.#Konto end #Konto, d.summe from GBBuchung join GBBuchung b on GBBuchung.#Rechnung=b.#Rechnung " +
				"left join (select #rechnung from gbbuchung where #buchungsart=-2 and ustsatz!=0) c on c.#rechnung=gbbuchung.#rechnung left join (select  #rechnung, sum(betrag) summe from gbbuchung where #buchungsart>0 group by #rechnung) d on d.#rechnung=gbbuchung.#rechnung " +
				"where c.#rechnung is null and GBBuchung.ustsatz=0 and GBBuchung.#Buchungsart=-2 and b.#buchungsart between 0 and 100 group by GBBuchung.#Rechnung, GBBuchung.ID, GBBuchung.Datum, GBBuchung.Betrag, GBBuchung.Buchen, GBBuchung.#Konto, b.ustsatz, " +
				"b.#buchungsart, d.summe order by GBBuchung.#Rechnung, GBBuchung.ID, case when b.#buchungsart=3 then -1 else b.ustsatz end desc";
			DataTable	dt = new DataTable();
			GBDB.Instance.CreateDataAdapter(p).Fill( dt );

			// last is the previous row; betrag holds what is still open of the current write-off,
			// posten the VAT parts split off so far.
			DataRow last = null;
			decimal	betrag=0;
			decimal	posten=0;
			foreach( DataRow dr in dt.Rows )
			{
				if( last == null || !dr["ID"].Equals(last["ID"] ) )
				{
					// vorherigen Datensatz aufräumen
					if( betrag != 0 )
					{
						// A write-off that ends with an open remainder is reported: the correction
						// is -betrag - posten, and summeVorher is moved by the same amount before
						// the final comparison.
						betrag = -betrag-posten;
						string hinweis = string.Format( "Rechnung ID {0}: ungültige Ausbuchung; Betrag um {1} korrigiert", last["#rechnung"], betrag.ToString("C") );
						MessageBox.Show( hinweis, ML.ml.ml_string(2028, "Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Error );
						showMessage( hinweis );
						summeVorher=(decimal)summeVorher+betrag;
					}
					// A new write-off starts with its full amount open and no VAT split off.
					betrag = (decimal) dr["Betrag"];
					posten=0;
				}
				
				float	ust=(float) dr["ustsatz"];
				int		ba = 200+(int)dr["#Buchungsart"];
				if( betrag != 0 )
				{
					// The open amount is split into net and VAT at this row's rate. Example: open
					// -119 at rate 19 gives net round(-119 / 1.19, 2) = -100 and VAT -19.
					decimal	neuNetto = decimal.Round(betrag/(1+(decimal)ust/100), 2);
					decimal	neuUst = betrag-neuNetto;
					decimal	post = (decimal) dr["posten"];
					// When the write-off is smaller than the invoice total and the net would
					// exceed this rate's bookings, the net is capped at their sum and the VAT
					// recomputed from it. Example: open -119 at 19 % with posten 50 and summe 238
					// gives net -50 and VAT -9.50.
					if( Math.Abs(betrag) < (decimal)dr["summe"] && -neuNetto > post )
					{
						neuNetto = -post;
						neuUst = decimal.Round(neuNetto*(decimal)ust/100, 2);
					}
					// The VAT parts accumulate in posten until the write-off reaches a type 3 row.
					posten += neuUst;
					// The first split of a write-off reuses the existing booking; further splits
					// are inserted as new bookings with the same invoice, date, account and Buchen
					// value.
					if( last == null || !dr["ID"].Equals(last["ID"] ) )
					{
						// erste Ausbuchung wird im bestehenden Datensatz angepasst
						p = "update GBBuchung set #Buchungsart=?, betrag=?, ustsatz=? where id=?";
						OleDbCommand	setVorhandenenAnBuchungsdatensatz = GBDB.Instance.CreateCommand(p);
						setVorhandenenAnBuchungsdatensatz.Parameters.Add( GBDB.Instance.CreateParameter(ba) );
						setVorhandenenAnBuchungsdatensatz.Parameters.Add( GBDB.Instance.CreateParameter(neuNetto));
						setVorhandenenAnBuchungsdatensatz.Parameters.Add( GBDB.Instance.CreateParameter(ust));
						setVorhandenenAnBuchungsdatensatz.Parameters.Add( GBDB.Instance.CreateParameter(dr["ID"]) );
						setVorhandenenAnBuchungsdatensatz.ExecuteNonQuery();
					}
					else
					{
						// weitere Ausbuchungen werden mit neuem Datensatz angelegt
						p = "insert into GBBuchung (#Rechnung,Datum,Betrag,#Konto,Ustsatz,#Buchungsart,Buchen) values (?,?,?,?,?,?,?)";
						OleDbCommand cmd = GBDB.Instance.CreateCommand(p);
						cmd.Parameters.Add( GBDB.Instance.CreateParameter( dr["#Rechnung"] ) );
						cmd.Parameters.Add( GBDB.Instance.CreateParameter( dr["Datum"] ) );
						cmd.Parameters.Add( GBDB.Instance.CreateParameter( neuNetto ) );
						cmd.Parameters.Add( GBDB.Instance.CreateParameter( dr["#Konto"] ) );
						cmd.Parameters.Add( GBDB.Instance.CreateParameter( ust ) );
						cmd.Parameters.Add( GBDB.Instance.CreateParameter( ba ) );
						cmd.Parameters.Add( GBDB.Instance.CreateParameter( dr["Buchen"] ) );
						cmd.ExecuteNonQuery();
					}
					// Example continued: -119 - (-100 + -19) leaves 0 open, so the following type
					// 3 row takes the other branch.
					betrag -= (neuNetto+neuUst);
				}
				else if( posten != 0 && (int)dr["#Buchungsart"] == 3 )
				{
					// Ust-Ausbuchung einmalig hinzufügen
					p = "insert into GBBuchung (#Rechnung,Datum,Betrag,#Konto,Ustsatz,#Buchungsart,Buchen) values (?,?,?,?,?,?,?)";
					// Once nothing is open, a type 3 row books the collected VAT as type 203 with
					// that row's rate and account. Example continued: -19 is inserted, so the
					// original -119 is now -100 plus -19 and the total is unchanged.
					OleDbCommand cmd = GBDB.Instance.CreateCommand(p);
					cmd.Parameters.Add( GBDB.Instance.CreateParameter( dr["#Rechnung"] ) );
					cmd.Parameters.Add( GBDB.Instance.CreateParameter( dr["Datum"] ) );
					cmd.Parameters.Add( GBDB.Instance.CreateParameter( posten ) );
					cmd.Parameters.Add( GBDB.Instance.CreateParameter( dr["#Konto"] ) );
					cmd.Parameters.Add( GBDB.Instance.CreateParameter( ust ) );
					cmd.Parameters.Add( GBDB.Instance.CreateParameter( ba ) );
					cmd.Parameters.Add( GBDB.Instance.CreateParameter( dr["Buchen"] ) );
					cmd.ExecuteNonQuery();
				}
				last = dr;
			}
			// The remainder of the last write-off is handled the same way.
			if( betrag != 0 )
			{
				betrag = -betrag-posten;
				string hinweis = string.Format( "Rechnung ID {0}: ungültige Ausbuchung; Betrag um {1} korrigiert", last["#rechnung"], betrag.ToString("C") );
				MessageBox.Show( hinweis, ML.ml.ml_string(2028, "Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Error );
				showMessage( hinweis );
				summeVorher=(decimal)summeVorher+betrag;
			}

			// Ausbuchung neu
			p = "update gbbuchung set #buchungsart=201 where #buchungsart=-2";
			// All write-offs still of type -2 become 201, after which type -2 itself can be
			// deleted.
			doSQL(p);
			p = "delete gbbuchungsart where id=-2";
			doSQL(p);

			// Gesamtsummen
			if( summeVorher is decimal )
			{
				// The total after conversion must equal summeVorher as adjusted by the reported
				// corrections; any difference throws, and button1_Click rolls back the pass.
				decimal summeNachher=(decimal)GBDB.Instance.CreateCommand("select sum(Betrag) from gbbuchung").ExecuteScalar();
				if( (decimal) summeVorher != summeNachher )
					throw new ApplicationException(ML.ml.ml_string(2268,  "Buchungen konnten nicht konvertiert werden") );
			}
		}

		/// <summary>
		/// Creates invoice data per order, billing modules, their article master and the invoice
		/// data lines, and links invoices to invoice data.
		/// </summary>
		private void Convert110()
		{
			// neuer Tabellen zum Speichern der Abrechnungsmodule mit Daten
			doSQL("CREATE TABLE dbo.GBRechnungsdaten (ID int IDENTITY PRIMARY KEY, #Auftrag INT FOREIGN KEY REFERENCES GBAuftrag(ID), Ansatznr int NOT NULL, Ansatzname varchar(40) NOT NULL)");
			doSQL("CREATE TABLE dbo.GBRechnungsmodul (ID int IDENTITY PRIMARY KEY,\tKurzname varchar(12) NOT NULL unique, Name VARchar(80) unique, Version int not null, _Klassenname varchar(40) NOT NULL)");
			// An article's short name is unique within its billing module.
			doSQL("CREATE TABLE dbo.GBArtikelstamm (ID int IDENTITY PRIMARY KEY, #Rechnungsmodul int NOT NULL FOREIGN KEY REFERENCES GBRechnungsmodul(ID), Kurzname varchar(12) NOT NULL, Name VARchar(80) NOT NULL, Text ntext, Einzelpreis money not null, Einkaufspreis money, #Konto int NOT NULL FOREIGN KEY REFERENCES GBKonto(ID), Einheit Varchar(10),geschützt bit DEFAULT 0, ustsatz int, Klassenname Varchar(40) NOT NULL, Konfig ntext CONSTRAINT modul_kurzname_uk UNIQUE (#Rechnungsmodul, Kurzname)) ");
			doSQL("CREATE TABLE dbo.GBRechnungsdatenArtikelstamm (ID int IDENTITY PRIMARY KEY, #Rechnungsdaten INT NOT NULL FOREIGN KEY REFERENCES GBRechnungsdaten(ID), Sortierung int NOT NULL, Ebene int NOT NULL, Posnr int, #Artikelstamm INT FOREIGN KEY REFERENCES GBArtikelstamm(ID), Anzahl int, Einzelpreis money, Einkaufspreis money, Postentyp int, Text ntext, XMLDaten ntext)");
			doSQL("ALTER TABLE GBRechnung ADD #Rechnungsdaten INT FOREIGN KEY REFERENCES GBRechnungsdaten(ID)");
		}

		/// <summary>
		/// Reclasses a type 101 booking as 103 when an invoice credited into its invoice holds a
		/// type 203 booking with the opposite amount on the same account.
		/// </summary>
		private void Convert111()
		{
			// konnte durch Block-Updates aufgetreten sein durch Umstellung in geo4324
			doSQL("update b set #buchungsart=103 from gbbuchung b join gbrechnung r on b.#rechnung=r.id join gbrechnung a on a.#rechnung#angerechnet_in=r.id join gbbuchung ab on ab.#rechnung=a.id where b.betrag=-ab.betrag and b.#konto=ab.#konto and b.#buchungsart=101 and ab.#buchungsart=203");
		}

		/// <summary>
		/// Widens Haushaltsstelle to 40 characters.
		/// </summary>
		private void Convert112()
		{
			doSQL("alter table GBReiseart alter column Haushaltsstelle varchar(40) null");
		}

		/// <summary>
		/// The default on UstSatz is dropped first because SQL Server refuses to alter a column
		/// that a default constraint depends on.
		/// </summary>
		private void Convert113()
		{
			dropDefault("GBBuchung", "UstSatz");
			doSQL("alter table GBBuchung alter column UstSatz real null");
		}

		/// <summary>
		/// Drops the default constraint of tablename.columnname, looking up its generated name in
		/// sysobjects, sysconstraints and syscolumns and dropping it with dynamic SQL as Convert17
		/// does. The names are formatted into the batch as literals, so they must be plain
		/// identifiers.
		/// </summary>
		private void dropDefault(string tablename, string columnname)
		{
			string p = "declare @defname varchar(100), @cmd varchar(1000) set @defname = (select name FROM sysobjects so join sysconstraints sc on so.id=sc.constid where object_name(so.parent_obj)='{0}' and so.xtype='D' and sc.colid=(select colid from syscolumns where id=object_id('{0}') and name='{1}')) set @cmd = 'alter table {0} drop constraint '+ @defname exec(@cmd) ";
			doSQL(string.Format(p,tablename, columnname));
		}

		/// <summary>
		/// Repeats the country and state import; existing entries are kept and only missing ones
		/// are added.
		/// </summary>
		private void Convert114()
		{
			Convert80();
		}

		/// <summary>
		/// Reworks billing data: adds paragraph, configuration and format columns, renames Text to
		/// Format in two tables, pads three-character district keys, and replaces the article's
		/// account reference with a revenue account table.
		/// </summary>
		private void Convert115()
		{
			doSQL("alter table GBArtikelstamm add Paragraph VARCHAR(10);");
			doSQL("alter table GBRechnungsdaten add Konfig ntext;");
			doSQL("sp_rename 'GBArtikelstamm.Text', 'Format','COLUMN'");
			doSQL("alter table GBRechnungsdaten add Format ntext;");
			doSQL("sp_rename 'GBRechnungsdatenArtikelstamm.Text', 'Format','COLUMN'");
			doSQL("alter table GBRechnungsdatenArtikelstamm add Text ntext;");
			doSQL("alter table GBArtikelstamm add TextVorlagen ntext;");
			doSQL("alter table GBRechnungsdaten add geändert_am smalldatetime, geschützt bit;");
			// LIKE '___' matches exactly three characters, so '123' becomes '0123' and longer keys
			// stay as they are.
			doSQL("update gbgemarkung set schlüssel='0'+schlüssel where schlüssel like '___'");
			doSQL("create table dbo.GBErlöskonto (ID int IDENTITY primary key, " +
				"Kurzname varchar(10) not null unique,Name varchar(50) not null unique, " +
				"Buchungsart int not null, #Konto int foreign key references GBKonto (ID))");
			// The generated name of the foreign key on GBArtikelstamm.#Konto is looked up, because
			// it must be dropped before the column.
			string	strName = GBDB.Instance.CreateCommand("select distinct o.name FROM sysobjects o inner join sysforeignkeys sf ON o.id = " +
				"sf.constid and sf.rkeyid=object_id('GBKonto') inner join syscolumns c on o.parent_obj=c.id where c.id=object_id('GBArtikelstamm') and c.name='#Konto'").ExecuteScalar().ToString();
			doSQL("alter table dbo.GBArtikelstamm drop constraint " + strName);
			doSQL("alter table GBArtikelstamm drop column #konto;");
			doSQL("alter table GBArtikelstamm add [#Erlöskonto] int foreign key references GBErlöskonto(ID);");
		}

		/// <summary>
		/// Links day lines and additional costs to an invoice data line.
		/// </summary>
		private void Convert116()
		{
			doSQL("alter table GBTagezeile add [_RechnungsdatenArtikelstamm] int foreign key references GBRechnungsdatenArtikelstamm(ID);");
			doSQL("alter table GBNebenkosten add [_RechnungsdatenArtikelstamm] int foreign key references GBRechnungsdatenArtikelstamm(ID);");
		}

		private void Convert117()
		{
			// Ansatznr mit berechtigter und laufender Nummer versehen
			DataTable		all = new DataTable();
			OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter("select * from GBRechnungsdaten", 
				delegate(OleDbDataAdapter d)
			{
				new  CommandBuilder(d, true, false);
			}
			);
			da.Fill(all);
			// Numbers the invoice data of each order 1, 2, 3 in the order the rows were read.
			// Example: orders 5, 5, 7 give 1, 2, 1. Rows without an order share one counter, since
			// every DBNull key is the same Hashtable entry.
			if( all.Rows.Count > 0 )
			{
				Hashtable	m = new Hashtable();
				foreach( DataRow all1 in all.Rows )
				{
					object auftrag = all1["#Auftrag"];
					if( !m.ContainsKey(auftrag) )
						m.Add(auftrag, 1);
					all1["Ansatznr"] = m[auftrag];
					m[auftrag] = (int) m[auftrag] + 1;
				}
				da.Update(all);
			}

			// Possible only after the renumbering, since each order's numbers are now distinct.
			doSQL("alter table GBRechnungsdaten add constraint auftrag_anummer_uk unique (#auftrag,ansatznr);");
		}

		/// <summary>
		/// Renames the protection flag of invoice data to gesperrt.
		/// </summary>
		private void Convert118()
		{
			doSQL("sp_rename 'GBRechnungsdaten.geschützt', 'gesperrt','COLUMN'");
		}

		/// <summary>
		/// Renames the article's rate column to Umsatzsteuer.
		/// </summary>
		private void Convert119()
		{
			doSQL("sp_rename 'GBArtikelstamm.Ustsatz', 'Umsatzsteuer','COLUMN'");
		}

		private void Convert120()
		{
			Convert80();
		}

		/// <summary>
		/// Creates the time clock table with employee, time, manual flag, status, info, change time
		/// and a varbinary _sha1 column; both times default to the current Central European time.
		/// </summary>
		private void Convert121()
		{
			// keine default-Werte, da diese aus irgendeinem grund immer in einer Überschreibung des Wertes führen.
			// als Standard müssen aller Angaben in c#Code kommen.
			doSQL("create table dbo.GBStechuhr(\tID int identity primary key, " +
				"#Mitarbeiter int not null references GBMitarbeiter(ID), " +
				"\tUhrzeit smalldatetime not null default CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')," +
				"\tmanuell bit not null,\tStatus int not null,\tInfo varchar(50), " +
				"_geändert_am smalldatetime not null default CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'), " +
				"_sha1 varbinary(8000) );");
		}

		/// <summary>
		/// Stores fingerprint data per employee as varbinary(max).
		/// </summary>
		private void Convert122()
		{
			doSQL("create table dbo.GBMitarbeiterFingerprint(" +
				"#Mitarbeiter int not null references GBMitarbeiter(ID), " +
				"fingerprint varbinary(max) not null );");
		}

		private void Convert123()
		{
			// alle Kommunikationsnummern in der Adresse in eine Tabelle zusammenfassen
			doSQL("create table dbo.GBAdresseKommunikation(" +
				"ID int not null identity(1,1) PRIMARY KEY," +
				"#Adresse int not null references GBAdresse(ID), " +
				"Typ int not null," +
				"Wert varchar(64)," +
				"_Wert varchar(64)," +
				"Name varchar(60)," +
				"Sortierung int not null);");
			// Each address gets a row per type from a union of selects: Telefon, Handy, Fax, Email
			// and Web even when empty, SonstigeTel only when filled. Telefon and SonstigeTel share
			// the Telefon type and differ in Sortierung, 0 and 2.
			doSQL("insert into GBAdresseKommunikation(#Adresse, Typ, Wert, Sortierung) " +
				getSelect(Kommunikationstyp.Telefon, "Telefon", 0, true) + 
				" union " + getSelect(Kommunikationstyp.Handy, "Handy", 1, true) + 
				" union " + getSelect(Kommunikationstyp.Telefon, "SonstigeTel", 2, false) + 
				" union " + getSelect(Kommunikationstyp.Fax, "Fax", 3, true) + 
				" union " + getSelect(Kommunikationstyp.Email, "Email", 4, true) + 
				" union " + getSelect(Kommunikationstyp.URL, "Web", 5, true) );
			
			// PNr-Spalte in der Datenbank löschen
			// bei der Adresse muss auch der Index entfernt werden
			doSQL("drop index GBAdresse.Telefonnr;");

			// The index on _TelefonNr was dropped first, since SQL Server refuses to drop a column
			// an index uses.
			foreach( string spalte in new string[]{"Telefon", "Handy", "SonstigeTel", "Fax", "EMail", "Web", "_TelefonNr"} )
			{
				doSQL(string.Format("alter table gbAdresse drop column {0};", spalte));
			}

			// die gefüllten PNr in der neuen Tabelle PFlegen
			string				sql = "select ID,Wert,_Wert from GBAdresseKommunikation where typ in ({0},{1},{2});";
			// Only phone, mobile and fax rows get a formatted form in _Wert.
			sql = string.Format(sql, (int)Kommunikationstyp.Telefon, (int)Kommunikationstyp.Handy, (int)Kommunikationstyp.Fax);

			OleDbDataAdapter	da = GBDB.Instance.CreateDataAdapter(sql, delegate(OleDbDataAdapter d)
			{
				new  CommandBuilder(d, true, false);
			}
			);
			DataTable			dt = new DataTable();
			da.Fill(dt);
			VELVORA.GEObüro.Data.AdressDataManager	adm = new VELVORA.GEObüro.Data.AdressDataManager();
			foreach( DataRow row in dt.Rows )
			{
				string wert = row["Wert"] as string;
				if( wert != null && wert.Length > 0 )
				{
					// _Wert holds the value returned by GetFormatedNumber; null and empty values
					// are left alone.
					row["_Wert"] = adm.GetFormatedNumber(wert);
				}
			}
			da.Update(dt);
		}

		/// <summary>
		/// Builds one select for the union in Convert123: address ID, the type's integer value, the
		/// source column as value and the sort position. With auchLeere false, a WHERE clause
		/// leaves out null and empty values.
		/// </summary>
		private string getSelect( Kommunikationstyp typ, string name, int sortierung, bool auchLeere )
		{
			string	select = "select ID," + ((int) typ).ToString() + ", " + name + ", " + sortierung.ToString() + " from GBAdresse ";
			if( !auchLeere ) select += "where " + name + " is not null and " + name + " <> ''";
			return select;
		}

		/// <summary>
		/// Adds Arbeitszeitbeginn as float; Convert128 changes it to real.
		/// </summary>
		private void Convert124()
		{
			// Mitarbeiter konnten keine nachtschichten rechnen, hier kann ein Stundenwert für den Wert eingetragen werden.
			doSQL("ALTER table dbo.GBMitarbeiter add Arbeitszeitbeginn float;" );
		}

		/// <summary>
		/// Stores a statistics short name per table name and row ID, keyed by both.
		/// </summary>
		private void Convert125()
		{
			doSQL("create table dbo.GBStatistikKurzname (" +
				"Tabelle varchar(50) not null, " +
				"ID integer not null, " +
				"StatistikKurzname varchar(8) not null, " +
				"primary key (Tabelle, ID))" );
		}

		/// <summary>
		/// Adds a gesperrt flag defaulting to 0 to eight lookup tables.
		/// </summary>
		private void Convert126()
		{
			string[]	tabellen = new string[]{"GBAuftragsart", "GBAdresstyp", "GBTätigkeitsart", "GBNebenkostenart", "GBBemerkungsart", "GBTerminart", "GBReiseart", "GBVorgangsart"};
			string		sql = "ALTER TABLE {0} ADD gesperrt BIT NOT NULL DEFAULT 0";
			foreach( string tabelle in tabellen )
			{
				doSQL( string.Format(sql, tabelle) );
			}
		}

		private void Convert127()
		{
			// Installationsparameter löschen
			doSQL("delete GBInstallation where inivar not in ( 'Rechfont', 'Rech_Print_All', 'KeineRechnung', 'KoCheat', 'Ver_Preis', 'RechPath', 'Datenpfad', 'Vorlagenpfad')");

			// Plz in Adresse mit 8 Zeichen begrenzen
			doSQL("update GBAdresse set Plz=left(plz,8) where len(plz)>8");
			// Postcodes longer than 8 characters were cut to their first 8 above, so the column
			// can shrink to varchar(8).
			doSQL("alter table GBAdresse alter column Plz varchar(8) not null");

			// Each column's default constraint is dropped before the column itself.
			dropDefault("GBAdresse", "_version");
			doSQL("alter table GBAdresse drop column _version");
			dropDefault("GBAdresse", "AnzahlKinder");
			doSQL("alter table GBAdresse drop column AnzahlKinder");
		}

		/// <summary>
		/// Changes Arbeitszeitbeginn to real.
		/// </summary>
		private void Convert128()
		{
			doSQL("alter table GBMitarbeiter alter column Arbeitszeitbeginn real");
		}

		/// <summary>
		/// Indexes vorgänge by document.
		/// </summary>
		private void Convert129()
		{
			doSQL("create index DokumentVorgang on dbo.GBVorgang (#Dokument)");
		}

		/// <summary>
		/// Adds a short name to fee types.
		/// </summary>
		private void Convert130()
		{
			doSQL("alter table GBAbgabeart add Kurzname varchar(4)");
		}

		/// <summary>
		/// Moves begin, end and private kilometres onto each trip participant, restates the
		/// vehicle's private flag and links vehicles to a company.
		/// </summary>
		private void Convert131()
		{
			doSQL("alter table dbo.GBDienstreiseMitarbeiter add Beginn real, Ende real, km_privat int");

			doSQL("alter table GBKraftfahrzeug alter column privat bit");
			doSQL("alter table GBKraftfahrzeug add #Firma int null");
			doSQL("alter table GBKraftfahrzeug add foreign key (#Firma) references GBFirma (ID)");
		}

		/// <summary>
		/// Splits addresses into structured salutation, title, names, company, house number,
		/// country and state, moves the old salutation aside, turns GBAnrede into
		/// GBAdresskonfiguration, commits, and then runs the address conversion outside the
		/// transaction.
		/// </summary>
		private void Convert132()
		{
			// Tabellen für Anschriftenkonvertierung
			doSQL("create table dbo.GBTitel(ID int identity primary key, Name varchar(50) unique not null);");
			// Countries and states must exist before the #Land and #Bundesland references below
			// are created.
			ImportLänder();
			// neue Spalten anlegen
			doSQL("alter table GBAdresse add #PAnrede int");
			doSQL("alter table GBAdresse add #Titel int foreign key references GBTitel (ID)");
			doSQL("alter table GBAdresse add Vorname varchar(64)");
			doSQL("alter table GBAdresse add Nachname varchar(64)");
			doSQL("alter table GBAdresse add #PAnrede#PAnrede2 int");
			doSQL("alter table GBAdresse add #Titel#Titel2 int foreign key references GBTitel (ID)");
			doSQL("alter table GBAdresse add Vorname2 varchar(64)");
			doSQL("alter table GBAdresse add Nachname2 varchar(64)");
			doSQL("alter table GBAdresse add Firma ntext");
			doSQL("alter table GBAdresse add Abteilung varchar(64)");
			doSQL("alter table GBAdresse add Hausnr varchar(64)");
			doSQL("alter table GBAdresse add #Land int foreign key references GBLand (ID)");
			doSQL("alter table GBAdresse add #Bundesland int foreign key references GBBundesland (ID)");
			DataTable	dt = new DataTable();
			// Reads one row only for its schema: AddWithKey fills the column's MaxLength, so
			// AnredeAlt gets the same length as Anrede.
			OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter("select top 1 Anrede from GBAdresse");
			da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			da.Fill(dt);

			doSQL("alter table GBAdresse add AnredeAlt varchar(" + dt.Columns[0].MaxLength.ToString() + ")");
			// The old salutation text moves to AnredeAlt and Anrede is cleared.
			doSQL("update GBAdresse set AnredeAlt=Anrede, Anrede=null");

			// Name1 becomes optional.
			doSQL("alter table GBAdresse Alter column Name1 varchar(64) NULL");

			// Tabellen für Zuordnung Adressenklasse zu Konfiguration
			doSQL("CREATE TABLE dbo.GBAdresseUserdaten (_#Adresse INT NOT NULL UNIQUE FOREIGN KEY REFERENCES GBAdresse (ID))");
			doSQL("grant select on GBAdresseUserdaten to public");
			// GBAnrede becomes GBAdresskonfiguration, its Anrede column becomes Name and its
			// letter fields are dropped; importAdressenkonfiguration then replaces all of its
			// rows.
			doSQL("sp_rename 'GBAnrede', 'GBAdresskonfiguration'");
			doSQL("sp_rename 'GBAdresskonfiguration.Anrede', 'Name'");
			doSQL("alter table GBAdresskonfiguration drop column briefanrede, vorbelegung");
			doSQL("alter table GBAdresskonfiguration alter column Name varchar(50) not null");
			doSQL("alter table GBAdresskonfiguration add Konfiguration Text");
			importAdressenkonfiguration();


			// Eine Konvertierung mit vielen Exceptions, die sich auch im Nachhinein nur bedingt reparieren lassen, Datenbank sichern...
			GBDB.Instance.CommitTransaction();
			try
			{
				// Failures of the address conversion only show a message, so the version is still
				// raised when it fails.
				GBDatenpflege.Do( GBDatenpflege.Aktion.Adresskonvertierung, true, this );
			}
			catch
			{
				MessageBox.Show( ML.ml.ml_string(4722,
					"Bei der Adressenkonvertierung sind Fehler aufgetreten"));
			}
		}

		/// <summary>
		/// Replaces all rows of GBAdresskonfiguration with the tab-separated lines of
		/// Demo\Daten\Adresskonfiguration.txt, name first and configuration second. A line without
		/// a tab makes felder[1] throw.
		/// </summary>
		private void importAdressenkonfiguration()
		{
			doSQL("delete GBAdresskonfiguration");
			using( StreamReader sr = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "\\Demo\\Daten\\Adresskonfiguration.txt", System.Text.Encoding.Default) )
			{
				string zeile;
				while( (zeile = sr.ReadLine())!= null )
				{
					string[]	felder = zeile.Trim().Split("\t".ToCharArray());
					OleDbCommand	insert = GBDB.Instance.CreateCommand("insert into GBAdresskonfiguration (Name, Konfiguration) values(?, ?)");
					insert.Parameters.Add( GBDB.Instance.CreateParameter(felder[0]) );
					insert.Parameters.Add( GBDB.Instance.CreateParameter(felder[1]) );
					insert.ExecuteNonQuery();
				}
			}
		}
		/// <summary>
		/// Adds a discount flag to invoice data lines and a GUID to articles, widens _Klassenname,
		/// and replaces the revenue account table with one keyed on a GUID.
		/// </summary>
		private void Convert133()
		{
			// Rabatt-Spalte in Abrechnungsdaten
			doSQL("ALTER TABLE dbo.GBRechnungsdatenArtikelstamm ADD Rabatt bit DEFAULT 0;");

			// GUID für die Artikel
			doSQL("ALTER TABLE dbo.GBArtikelstamm ADD GUID uniqueidentifier DEFAULT NEWID();");
			// Adding a nullable column with a default leaves existing rows null, so they get a
			// fresh GUID each before the column becomes NOT NULL.
			doSQL("update dbo.GBArtikelstamm set GUID=newID();");
			doSQL("ALTER TABLE dbo.GBArtikelstamm ALTER COLUMN GUID uniqueidentifier not null;");
			// doppelte Variable löschen
			doSQL("ALTER TABLE dbo.GBArtikelstamm DROP COLUMN Klassenname;");
			
			doSQL("ALTER TABLE dbo.GBRechnungsmodul Alter COLUMN _Klassenname varchar(200);");

			// Fremdschlüssel Artikelstamm#Erlöskonto entfernen
			dropConstraints("GBErlöskonto", "GBArtikelstamm", "#Erlöskonto");
			// The foreign key to the old revenue account table was dropped just before, so the
			// column can go.
			doSQL("ALTER TABLE dbo.GBArtikelstamm DROP COLUMN #erlöskonto;");
			// Tabellen löschen und neu anlegen als GUID-ORDER
			doSQL("drop table dbo.GBErlöskonto");
			// The new table starts empty and the old revenue accounts are not carried over, so
			// every article's #Erlöskonto added below is null.
			doSQL("create table dbo.GBErlöskonto (GUID uniqueidentifier DEFAULT NEWID() ROWGUIDCOL primary key, Name varchar(50) not null, Buchungsart int not null, #Konto int foreign key references GBKonto (ID))");
			doSQL("alter table dbo.GBArtikelstamm add #Erlöskonto uniqueidentifier foreign key references GBErlöskonto (GUID);");
		}

		private void Convert134()
		{
			doSQL("alter table GBAuftragsart add _Auftragsdaten varchar(255);");
		}

		/// <summary>
		/// Deletion runs from dependents to their parents: bookings before their invoices, invoices
		/// and lines before invoice data, articles before modules.
		/// </summary>
		private void Convert135()
		{
			// Löschen von einigen falschen Rechnungsdaten und deren Rechnungstypen
			// Betroffene Rechnungen, die im GB aktiv falsch waren wurden nicht geändert
			doSQL("DELETE from gbbuchung where #Rechnung in (SELECT Id FROM GBRECHNUNG where #Rechnungsdaten is not null);");
			doSQL("DELETE from gbrechnung where #Rechnungsdaten is not null;");
			doSQL("DELETE from GBRechnungsdatenArtikelstamm;");
			doSQL("DELETE from GBRechnungsdaten;");
			doSQL("DELETE from GBArtikelstamm;");
			doSQL("DELETE from GBRechnungsmodul;");
		}

		/// <summary>
		/// Adds a colour to articles and booking type -3 'Umbuchung' when it is missing.
		/// </summary>
		private void Convert136()
		{
			doSQL("ALTER TABLE GBArtikelstamm ADD Farbe INT");
			doSQL("if not exists (select * from GBBuchungsart where id=-3) begin set identity_insert gbbuchungsart on insert into gbbuchungsart (id, Name) values (-3, 'Umbuchung') set identity_insert gbbuchungsart off end");
		}

		/// <summary>
		/// Adds a lock flag and a sort order to vehicles.
		/// </summary>
		private void Convert137()
		{
			doSQL("alter table GBKraftfahrzeug add gesperrt bit not null default 0");
			doSQL("alter table GBKraftfahrzeug add Sortierung int null");
		}

		/// <summary>
		/// Adds a lock flag to instruments.
		/// </summary>
		private void Convert138()
		{
			doSQL("alter table GBInstrument add gesperrt bit not null default 0");
		}

		private void Convert139()
		{
			// ansatzname darf auch null sein
			doSQL("alter table GBRechnungsdaten alter column Ansatzname varchar(40) NULL");
		}

		private void Convert140()
		{
			// Änderungsbehandlung in den Artikelstämmen einführen
			doSQL("alter table GBArtikelstamm add _Änderungsdatum smalldatetime");
			doSQL("alter table GBArtikelstamm add _Benutzeränderung bit default 0");
		}

		/// <summary>
		/// Adds a protection flag to activity types, defaulting to 0.
		/// </summary>
		private void Convert141()
		{
			doSQL("alter table GBTätigkeitsart add geschützt bit not null default 0");
		}

		private void Convert142()
		{
			// Tagesstamm erhält individuellen Mitarbeitergruppen-Abrechnungsbezug
			doSQL("alter table gbtagezeile add #Mitarbeitergruppe#abrechnen_als int foreign key references GBMitarbeitergruppe(ID)");
			// Only the value 1 of MG is carried over into the new reference; other values are lost
			// when MG is dropped.
			doSQL("update gbtagezeile set #Mitarbeitergruppe#abrechnen_als=MG where MG=1");
			doSQL("alter table gbtagezeile drop column MG");
		}

		/// <summary>
		/// Adds an icon image to articles.
		/// </summary>
		private void Convert143()
		{
			doSQL("alter table GBArtikelstamm add Icon varbinary(max);");
		}

		/// <summary>
		/// Creates offers and makes ID 256 of GBVorgangsart the write-protected offer type, moving
		/// any existing type 256 to a new ID.
		/// </summary>
		private void Convert144()
		{
			doSQL("alter table GBRechnungsmodul drop column version");

			doSQL("create table dbo.GBAngebot (\r\n" + 
						"				ID int not null identity(1,1) primary key, \r\n" + 
						"				Nummer int not null UNIQUE, \r\n" + 
						"				#Auftrag int not null,\r\n" + 
						"				Betrag money not null,\r\n" +
						"				#Vorgang int not null foreign key references GBVorgang(ID), \r\n" + 
						"				#Rechnungsdaten int foreign key references GBRechnungsdaten(ID))");
			// Copies the current row 256 into the global temporary table ##GBVorgangsart, which
			// the next, separate batch reads.
			doSQL("Select Kurzname, Name, Frist, Dokumentablage, #vorgangsart#Folgevorgang, farbe, _kalender,gesperrt\r\n" + 
						"				into ##GBVorgangsart \r\n" + 
						"				from GBVorgangsart where id=256");
			// If row 256 existed, it is rewritten as 'XXAngebot', its old values are inserted as a
			// new row, and every Folgevorgang reference and every vorgang using 256 is pointed at
			// the new ID from Scope_Identity; otherwise row 256 is inserted with IDENTITY_INSERT.
			// All four placeholders receive 256.
			doSQL(string.Format("declare @cnt int; select @cnt=count(*) from ##GBVorgangsart;\r\n" +
				"				if @cnt > 0\r\n" + 
						"				begin\r\n" +
						"					update GBVorgangsart set Kurzname = 'XXAN', Name = 'XXAngebot', Frist=10, Dokumentablage=1, #vorgangsart#Folgevorgang=null, farbe=null, _kalender=null,gesperrt=0 \r\n" + 
						"					where ID={0};\r\n" +
						"\r\n" +
						"					insert into GBVorgangsart(Kurzname, Name, Frist, Dokumentablage, #vorgangsart#Folgevorgang, farbe, _kalender,gesperrt)\r\n" +
						"					Select Kurzname, Name, Frist, Dokumentablage, #vorgangsart#Folgevorgang, farbe, _kalender,gesperrt\r\n" + 
						"					from ##GBVorgangsart;\r\n" + 
						"\r\n" + 
						"					update GBVorgangsart set #vorgangsart#Folgevorgang=coalesce(Scope_Identity(),@@IDENTITY) WHERE #vorgangsart#Folgevorgang={1};\r\n" +
						"					update GBVorgang set #vorgangsart=coalesce(Scope_Identity(),@@IDENTITY) WHERE #vorgangsart={2};\r\n" + 
						"				end\r\n" + 
						"				else\r\n" + 
						"				begin\r\n" + 
						"					set identity_insert GBVorgangsart on; \r\n" + 
						"					insert into GBVorgangsart(ID,Kurzname, Name, Frist,Dokumentablage,#vorgangsart#Folgevorgang, farbe, _kalender, gesperrt) VALUES ({3},'XXAN', 'XXAngebot', 10, 1, null, null, null,0);\r\n" + 
						"					set identity_insert GBVorgangsart off; \r\n" + 
						"				end",256,256,256,256));
			// The offer type's name is protected through GBSchreibschutz, as ID 256 of
			// GBTätigkeitsart is in Convert49.
			doSQL("insert into GBSchreibschutz(Tabelle, Spalte, Zeile) values('GBVorgangsart','Name',256)");
		}

		/// <summary>
		/// Adds a sort order for team members.
		/// </summary>
		private void Convert145()
		{
			doSQL("alter table GBTruppMitarbeiter add _Sortierung int");
		}

		/// <summary>
		/// Adds a remark to estimates.
		/// </summary>
		private void Convert146()
		{
			doSQL("alter table GBSchätzung add Bemerkung NTEXT");
		}
		/// <summary>
		/// Widens _Auftragsdaten to varchar(max).
		/// </summary>
		private void Convert147()
		{
			doSQL("alter table GBAuftragsart alter column _Auftragsdaten varchar(max)");
		}

		/// <summary>
		/// Enables all constraints of GBVorgang; without WITH CHECK, existing rows are not
		/// validated.
		/// </summary>
		private void Convert148()
		{
			doSQL("alter table GBVorgang check constraint all");
			
			// verpasste Tabellen im Setup und hier
			doSQL("grant select on GBAbgabeart to public");
			// Grants select to public on the tables listed, most of them created after Convert52.
			doSQL("grant select on GBRessource to public");
			doSQL("grant select on GBTerminRessource to public");
			doSQL("grant select on GBKraftfahrzeug to public");
			doSQL("grant select on GBBegründung to public");
			doSQL("grant select on GBInstrument to public");
			doSQL("grant select on GBBeginnEndeOrt to public");
			doSQL("grant select on GBAuslagenart to public");
			doSQL("grant select on GBDienstreise to public");
			doSQL("grant select on GBDienstreiseMitarbeiter to public");
			doSQL("grant select on GBLand to public");
			doSQL("grant select on GBBundesland to public");
			doSQL("grant select on GBFirma to public");
			doSQL("grant select on GBRechnungsdaten to public");
			doSQL("grant select on GBRechnungsmodul to public");
			doSQL("grant select on GBArtikelstamm to public");
			doSQL("grant select on GBRechnungsdatenArtikelstamm to public");
			doSQL("grant select on GBErlöskonto to public");
			doSQL("grant select on GBStechuhr to public");
			doSQL("grant select on GBMitarbeiterFingerprint to public");
			doSQL("grant select on GBAdresseKommunikation to public");
			doSQL("grant select on GBStatistikKurzname to public");
			doSQL("grant select on GBTitel to public");
			doSQL("grant select on GBAngebot to public");
		}

		/// <summary>
		/// Creates free transfers with optional address, recipient, amount, account, bank code,
		/// purpose, due date and execution date.
		/// </summary>
		private void Convert149()
		{
			// neue Tabelle für freie Überweisungen
			doSQL("CREATE TABLE dbo.GBÜberweisung (" + 
				"ID INTEGER IDENTITY(1,1) PRIMARY KEY," + 
				"#Adresse INTEGER FOREIGN KEY REFERENCES GBAdresse(ID), " + 
				"Empfänger VarChar(54) NOT NULL," + 
				"Überweisung BIT NOT NULL," + 
				"Betrag MONEY NOT NULL," + 
				"Rate INTEGER," + 
				"Konto VARCHAR(32) NOT NULL," + 
				"BLZ INTEGER NOT NULL, " + 
				"Verwendungszweck VARCHAR(378)," +
				"Fällig SMALLDATETIME NOT NULL," +
				"Ausgeführt SMALLDATETIME)");
			doSQL("grant select on GBÜberweisung to public");
		}

		/// <summary>
		/// Moves notice period and personnel code from GBMitarbeiter into a new per-employee user
		/// data table: create, fill from every employee, add keys, grant, then drop the old
		/// columns.
		/// </summary>
		private void Convert150()
		{
			doSQL("CREATE TABLE dbo.GBMitarbeiterUserdaten(_#Mitarbeiter INT NOT NULL," +
				"Kündigungsfrist VARCHAR(50),Personalkennung VARCHAR(14))");
			doSQL("INSERT INTO GBMitarbeiterUserdaten (_#Mitarbeiter, Kündigungsfrist,Personalkennung)\r\n" +
				"				SELECT ID, Kündigungsfrist,Personalkennung FROM GBMitarbeiter");
			doSQL("ALTER TABLE GBMitarbeiterUserdaten add constraint PK_GBMitarbeiterUserdaten primary key clustered (_#Mitarbeiter)");
			// WITH NOCHECK adds the key without validating existing rows; those rows were copied
			// from GBMitarbeiter, so their IDs exist there.
			doSQL("ALTER TABLE dbo.GBMitarbeiterUserdaten with nocheck add constraint FK_GBMitarbeiterUserdaten_GBAuftrag foreign key (_#Mitarbeiter) " +
				"references GBMitarbeiter(ID)");
			doSQL("GRANT SELECT ON GBMitarbeiterUserdaten TO PUBLIC");
			doSQL("ALTER TABLE GBMitarbeiter DROP COLUMN Kündigungsfrist,Personalkennung");
		}

		/// <summary>
		/// Drops the default constraint of GBArtikelstamm.geschützt, found by type 'd' and column,
		/// and then the column, in one batch.
		/// </summary>
		private void Convert151()
		{
			doSQL("\r\n" +
				"				declare @consname varchar(1000)\r\n" +
				"				declare @sql varchar(1000)\r\n" +
				"				select @consname= s1.name  from sysobjects s1,sysconstraints s2,syscolumns s3  \r\n" + 
				"				where s1.type = 'd' and s1.parent_obj = object_id('GBArtikelstamm') \r\n" + 
				"				and s2.constid = s1.id and s3.id = s1.parent_obj \r\n" + 
				"				and s3.name = 'geschützt' and s3.colid = s2.colid;\r\n" + 
				"				set @sql = 'alter table GBArtikelstamm drop constraint ' + @consname;\r\n" + 
				"				exec (@sql);\r\n" + 
				"				ALTER TABLE GBArtikelstamm drop column geschützt;");
		}

		/// <summary>
		/// Existing companies get 1 as well, since adding a NOT NULL column with a default fills
		/// existing rows with it.
		/// </summary>
		private void Convert152()
		{
			// neue Angebotsnummerspalte
			doSQL("ALTER TABLE GBFirma ADD Angebotsnr INT NOT NULL DEFAULT 1");
		}

		/// <summary>
		/// Replaces the unique offer number by a unique pair of company and number.
		/// </summary>
		private void Convert153()
		{
			// Nummer UK in den Angeboten ändern in Nummer + Firma, 
			// bestehender Unique-Key wird mit einer beliebigen Firma gekoppelt
			doSQL("DECLARE @uk_constraint nvarchar(255);\r\n"+
				"							declare @sql varchar(1000)\r\n" + 
				"							SELECT @uk_constraint=CONSTRAINT_NAME\r\n" + 
				"							from INFORMATION_SCHEMA.TABLE_CONSTRAINTS where table_name = 'GBAngebot' AND CONSTRAINT_TYPE='UNIQUE';\r\n" + 
				"							set @sql = 'alter table GBAngebot drop constraint ' + @uk_constraint;\r\n" + 
				"							exec (@sql);");
			// Existing offers get a null #Firma, so their numbers stay unique within that null
			// group under the new key.
			doSQL("alter table gbangebot add #Firma int");
			doSQL("alter table gbangebot add constraint firma_anummer_uk unique (#firma,nummer);");
		}

		/// <summary>
		/// Adds included overtime hours, set to 0 for all employees.
		/// </summary>
		private void Convert154()
		{
			doSQL("ALTER TABLE GBMitarbeiter add Überstunden_inklusive real;");
			doSQL("update gbmitarbeiter set Überstunden_inklusive = 0;");
		}

		/// <summary>
		/// Adds an ntext vorgang access setting to rights groups.
		/// </summary>
		private void Convert155()
		{
			doSQL("ALTER TABLE GBRechtegruppe add Vorgangszugriff NTEXT");
		}

		/// <summary>
		/// No schema change; the version still moves from 156 to 157.
		/// </summary>
		private void Convert156()
		{
		}

		/// <summary>
		/// Replaces the keine_Überstunden flag by Überstunden_inklusive: flagged employees get 1000
		/// and all others 0, then the flag's default and the flag itself are dropped.
		/// </summary>
		private void Convert157()
		{
			doSQL("UPDATE GBMitarbeiter SET Überstunden_inklusive = CASE WHEN keine_Überstunden = 1 THEN 1000 ELSE 0 END;");
			dropDefault( "GBMitarbeiter", "keine_Überstunden" );
			doSQL("ALTER TABLE GBMitarbeiter DROP COLUMN keine_Überstunden");
		}

		/// <summary>
		/// Restates recipient, account and bank code of transfers without NOT NULL and reloads the
		/// bank codes.
		/// </summary>
		private void Convert158()
		{
			doSQL("ALTER TABLE GBÜberweisung ALTER COLUMN Empfänger VarChar(54)");
			doSQL("ALTER TABLE GBÜberweisung ALTER COLUMN Konto VARCHAR(32)");
			doSQL("ALTER TABLE GBÜberweisung ALTER COLUMN BLZ INTEGER");
			readBlz();
		}

		/// <summary>
		/// If a row named 'Angebotsnummer' exists, the row named 'Angebotsnumme' is deleted;
		/// otherwise that row is renamed to 'Angebotsnummer'.
		/// </summary>
		private void Convert159()
		{
			// Angebotsnummer in GBParameter korrigieren
			doSQL("declare @cnt int;\r\n" +
				"				select @cnt=count(*) from GBParameter WHERE Name='Angebotsnummer';\r\n" +
				"				if @cnt > 0\r\n" + 
				"				begin\r\n" +
				"					DELETE GBParameter WHERE Name='Angebotsnumme';\r\n" + 
				"				end\r\n" + 
				"				else\r\n" + 
				"				begin\r\n" + 
				"					UPDATE GBParameter SET Name='Angebotsnummer' WHERE Name='Angebotsnumme';\r\n" + 
				"				end");
		}

		/// <summary>
		/// Moves XmlDaten of invoice data lines to the XML type: a new XML column is added, each
		/// text is re-encoded, parsed and written into it, then the old column is dropped and the
		/// new one takes its name.
		/// </summary>
		private void Convert160()
		{
			// XmlDaten in den Rechnungsdaten auf XML stellen, DataType wird per OLEDB Commands richtig gesetzt
			doSQL("alter table GBRechnungsdatenArtikelstamm add _XmlDaten XML");

			OleDbDataAdapter	da = GBDB.Instance.CreateDataAdapter("SELECT ID,XmlDaten, _XmlDaten FROM GBRechnungsdatenArtikelstamm;",  delegate(OleDbDataAdapter d)
			{
				CommandBuilder build = new CommandBuilder(d, true, false);
				build.ColumnExceptions.Add("XmlDaten");
			}
			);
			DataTable			dt = new DataTable();
			// AddWithKey loads the table's primary key information together with the data.
			da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			da.Fill(dt);

			foreach( DataRow row in dt.Rows )
			{
				string	xmlString = row[1] as string;
				if( xmlString != null )
				{
					// tja in IIS oder SQLServer fehlerhafte Umwandlung in DB
					byte[]	bytes = Encoding.UTF8.GetBytes(xmlString);
					Encoding windows1252 = Encoding.GetEncoding("windows-1252");
					bytes = Encoding.Convert(Encoding.UTF8, windows1252, bytes);
					xmlString = windows1252.GetString(bytes);

					// LoadXml throws on text that is not well-formed XML, failing the whole pass.
					XmlDocument d = new XmlDocument();
					d.LoadXml(xmlString);
					// The declaration, if present, now names UTF-16 to match the UTF-16 text
					// produced below.
					ChangeXmlEncoding( d, "UTF-16" );
					
					MemoryStream ms = new MemoryStream();
					// XmlTextWriter with Encoding.Unicode writes UTF-16 bytes, which are decoded
					// back into the string stored in _XmlDaten.
					XmlWriter w = new XmlTextWriter( ms, Encoding.Unicode );
					d.Save(w);
					xmlString = Encoding.Unicode.GetString(ms.ToArray());

					// Index 2 is _XmlDaten and index 1 XmlDaten, following the select list.
					row[2] = xmlString;
				}
			}
			da.Update(dt);

			// After the copy the old column is dropped and the XML column takes its name.
			doSQL("alter table GBRechnungsdatenArtikelstamm drop column XmlDaten;");
			doSQL("sp_rename 'GBRechnungsdatenArtikelstamm._XmlDaten', 'XmlDaten','COLUMN'");
		}


		/// <summary>
		/// Sets the encoding attribute of the XML declaration when the document starts with one;
		/// other documents stay unchanged. Returns the same instance it was given.
		/// </summary>
		private XmlDocument ChangeXmlEncoding(XmlDocument xmlDoc, string newEncoding) 
		{
			if (xmlDoc.FirstChild.NodeType == XmlNodeType.XmlDeclaration)
				((XmlDeclaration) xmlDoc.FirstChild).Encoding = newEncoding;
			return xmlDoc;
		}

		private void Convert161()
		{
			// AufteilbareBerechnung wird im Artikelstamm in GesamtSummenBerechnung umgewandelt.

			// den Rest in den alten Rechnungen auch!
			Type t = typeof(VELVORA.GEObüro.Abrechnungsmodule.Standard.GesamtSummenBerechnung);
			// First pass over all invoice data lines: every element whose GUID child holds this
			// GUID is renamed to the type's class name through ReplaceElementByGUID.
			ReplaceXMLObject( "9d860ba8-8704-4e62-882f-7da1ee534a7b", t );

			// Second pass, limited to lines of the article with that GUID: documents with no GUID
			// element anywhere get their root element renamed to the class name.
			OleDbDataAdapter	da = GBDB.Instance.CreateDataAdapter("SELECT GBRechnungsdatenArtikelstamm.* FROM GBRechnungsdatenArtikelstamm inner join GBArtikelstamm on gbartikelstamm.ID = #Artikelstamm WHERE gbartikelstamm.GUID='9d860ba8-8704-4e62-882f-7da1ee534a7b';",
				delegate(OleDbDataAdapter d)
			{
				CommandBuilder build = new CommandBuilder(d, true, false);
				build.ColumnExceptions.Add("XmlDaten");
			}
			);
			DataTable			dt = new DataTable();
			da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			da.Fill(dt);

			da.SelectCommand.CommandText = "SELECT ID,XmlDaten FROM GBRechnungsdatenArtikelstamm";
			foreach( DataRow row in dt.Rows )
			{
				string	xmlString = row["XmlDaten"] as string;
				if( xmlString != null )
				{
					XmlDocument d = new XmlDocument();
					d.LoadXml(xmlString);
					// GetElementsByTagName searches all descendants of the root, so a GUID element
					// at any depth excludes the document.
					if( d.DocumentElement.GetElementsByTagName("GUID").Count == 0 )
					{
						// oje, alter weg, neuer her, yeah
						XmlNode erhalten = renameXmlElement(d.DocumentElement, t.Name);
						// renameXmlElement builds a copy, so the copy replaces the old root in the
						// document.
						d.ReplaceChild( erhalten, d.DocumentElement );

						row["XmlDaten"] = GetXML( d );
					}
				}
			}
			da.Update(dt);
		}

		/// <summary>
		/// Loads ID and XmlDaten of every invoice data line and changes only rows whose text
		/// ReplaceObject altered, so unchanged rows produce no update.
		/// </summary>
		private void ReplaceXMLObject(string GUID, Type type)
		{
			OleDbDataAdapter	da = GBDB.Instance.CreateDataAdapter("SELECT ID,XmlDaten FROM GBRechnungsdatenArtikelstamm;",  delegate(OleDbDataAdapter d)
			{
				CommandBuilder build = new CommandBuilder(d, true, false);
				build.ColumnExceptions.Add("XmlDaten");
			}
			);
			DataTable			dt = new DataTable();
			da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
			da.Fill(dt);

			foreach( DataRow row in dt.Rows )
			{
				string	xmlString = row["XmlDaten"] as string;
				if( xmlString != null )
				{
					string erhalten = ReplaceObject( xmlString, GUID, type );
					if( erhalten != xmlString )
						row["XmlDaten"] = erhalten;
				}
			}
			da.Update(dt);
		}

		/// <summary>
		/// Parses the text and renames the matching elements; returns new serialized text only when
		/// something was renamed, otherwise the input string itself.
		/// </summary>
		private string ReplaceObject(string xmlString, string GUID, Type type)
		{
			XmlDocument d = new XmlDocument();
			d.LoadXml(xmlString);
			XmlNode erhalten;
			if( ReplaceElementByGUID( d.DocumentElement, GUID, type.Name, out erhalten ) )
			{
				// The root is replaced by erhalten, which is its renamed copy when the root itself
				// matched.
				d.ReplaceChild( erhalten, d.DocumentElement );

				return GetXML( d );
			}
			return xmlString;
		}

		/// <summary>
		/// Serializes the document's content through an XmlWriter set to UTF-16 into memory and
		/// decodes the bytes back into a string.
		/// </summary>
		private string GetXML(XmlDocument doc)
		{
			MemoryStream ms = new MemoryStream();
			XmlWriterSettings s = new XmlWriterSettings();
			s.Encoding = Encoding.Unicode;

			XmlWriter w = XmlWriter.Create(ms, s);
			doc.WriteContentTo(w);
			// Flush pushes buffered output into the memory stream before its bytes are read.
			w.Flush();

			return Encoding.Unicode.GetString(ms.ToArray());
		}

		/// <summary>
		/// Recursively renames every element whose GUID child holds guid and whose name is not
		/// already newElementName. Children are handled first and a changed child is swapped in
		/// place; a match on element itself comes back through subElement for the caller to swap.
		/// Returns true if anything in the subtree was renamed. Example: in
		/// &lt;A&gt;&lt;GUID&gt;g&lt;/GUID&gt;&lt;B&gt;&lt;GUID&gt;h&lt;/GUID&gt;&lt;/B&gt;&lt;/A&gt;
		/// with guid g, only A is renamed.
		/// </summary>
		private bool ReplaceElementByGUID(XmlNode element, string guid, string newElementName, out XmlNode subElement)
		{
			subElement = element;
			bool	found = false;
			bool	replaced = false;
			for( int i=0; i<element.ChildNodes.Count; i++ )
			{
				XmlNode	child = element.ChildNodes[i];
				if( !found && child.Name == "GUID" )
				{
					// Only the first GUID child decides; the name test leaves converted elements
					// alone, so a rerun changes nothing.
					found = child.InnerText == guid && element.Name != newElementName;
				}
				else if( child.HasChildNodes )
				{
					XmlNode erhalten;
					// GUID children are not searched; other children with content are searched
					// recursively and their results combined with OR.
					replaced |= ReplaceElementByGUID( child, guid, newElementName, out erhalten );
					if( erhalten != child ) element.ReplaceChild( erhalten, child );
				}
			}
			if( found )
			{
				subElement = renameXmlElement( element, newElementName );
				replaced = true;
			}
				
			return replaced;
		}

		/// <summary>
		/// Returns a new element named newname in the same document, with cloned attributes and
		/// deep clones of all children; the original stays in place until the caller replaces it.
		/// </summary>
		public XmlNode renameXmlElement(XmlNode e, string newname) 
		{
			XmlElement repl = e.OwnerDocument.CreateElement(newname);

			// copy attributes
			foreach (XmlAttribute attr in e.Attributes) 
			{
				repl.SetAttributeNode((XmlAttribute)attr.Clone());
			}

			// move child nodes
			foreach (XmlNode node in e.ChildNodes) 
			{
				repl.AppendChild(node.Clone());
			}
			return repl;
		}

		/// <summary>
		/// Indexes day lines by date.
		/// </summary>
		private void Convert162()
		{
			doSQL("create index TagezeileDatum on gbtagezeile(datum)");
		}
		/// <summary>
		/// Adds incoming invoices with address, optional order and vorgang, due and check dates and
		/// checking user; links bookings and addresses to them, renames type -1, and adds booking
		/// types -11, 11 and 13 with fixed IDs.
		/// </summary>
		private void Convert163()
		{
			doSQL("create table dbo.GBEingangsrechnung (" +
				"ID int identity not null primary key," +
				"#Adresse int not null foreign key references GBAdresse (id)," +
				"#Auftrag int foreign key references GBAuftrag (id)," +
				"#Vorgang int foreign key references GBVorgang (id)," +
				"fällig_am smalldatetime,geprüft_am smalldatetime," +
				"#Benutzer#Prüfer int foreign key references GBBenutzer (id))");
			doSQL("alter table GBBuchung add #Eingangsrechnung int foreign key references GBEingangsrechnung (id)");
			doSQL("alter table GBAdresse add #Konto#Kreditor int foreign key references GBKonto (id)");
			doSQL("update gbbuchungsart set name='Zahlungseingang' where id=-1");

			// Konten für Zahlungsausgang, Vorsteuer und Aufwand anlegen
			doSQL("set identity_insert gbbuchungsart on; " +
				"insert into gbbuchungsart (id, name) values (-11, 'Zahlungsausgang');" +
				"insert into gbbuchungsart (id, name) values (11, 'Aufwand');" +
				"insert into gbbuchungsart (id, name) values (13, 'Vorsteuer');" +
				"set identity_insert gbbuchungsart off;");
		}

		/// <summary>
		/// Widens paragraph and short name of articles to 20 characters.
		/// </summary>
		private void Convert164()
		{
			doSQL("alter table gbartikelstamm alter column paragraph varchar(20)");
			doSQL("alter table gbartikelstamm alter column kurzname varchar(20) not null");
		}

		/// <summary>
		/// Lets invoice data lines hold fractional quantities.
		/// </summary>
		private void Convert165()
		{
			doSQL("alter table GBRechnungsdatenArtikelstamm alter column anzahl float");
		}

		/// <summary>
		/// Adds discount and payment date to incoming invoices.
		/// </summary>
		private void Convert166()
		{
			doSQL("alter table GBEingangsrechnung add Skonto float, bezahlt_am smalldatetime");
		}

		private void Convert167()
		{
			// #auftrag darf nicht null sein, ist wahrscheinlich noch von einer alten Version vorhanden
			// Datensatz ist sowieso wertlos, da weder Auftrag noch Rechnung
			// Löschen aller Abrechnungensdaten ohne Auftrag
			doSQL("delete gbrechnungsdatenartikelstamm where #rechnungsdaten in (select id from gbrechnungsdaten where #auftrag is null)");
			doSQL("delete GBRechnungsdaten where #Auftrag is null");

			// Constraint umdefinieren, Nullable entfernen
			doSQL("alter table dbo.GBRechnungsdaten" +
				"	drop constraint auftrag_anummer_uk;");
			// The unique constraint on (#auftrag, ansatznr) was dropped before the column change
			// and is recreated afterwards with the same name.
			doSQL("alter table dbo.GBRechnungsdaten alter column #Auftrag int NOT NULL;");
			doSQL("alter table dbo.GBRechnungsdaten add constraint auftrag_anummer_uk unique (#auftrag,ansatznr);");
		}

		private void Convert168()
		{
			// Name wird in Artikelstamm als Name fest definiert
			doSQL("alter table dbo.GBRechnungsdatenArtikelstamm add Name varchar(40) NULL");
		}

		
		/// <summary>
		/// Only documents whose text begins with '&lt;AufteilbareBerechnung' are touched, but
		/// replace changes every occurrence of the name inside them.
		/// </summary>
		private void Convert169()
		{
			// AufteilbareBerechnung in den Abrechnungsdaten in EinzelPositionsBerechnung umbenennen
			doSQL("\r\n" +
				"update gbrechnungsdatenartikelstamm \r\n" +
				"SET XMLDaten = replace(cast(XMLDaten as varchar(max)),'AufteilbareBerechnung','EinzelPositionsBerechnung') \r\n" +
				"from gbrechnungsdatenartikelstamm \r\n" +
				"where cast(XMLDaten as varchar(max)) like '<AufteilbareBerechnung%'; \r\n");
		}

		/// <summary>
		/// Changes the schema type of Fläche from xs:int to xs:double inside every DataSetFlurstück
		/// element of every invoice data line.
		/// </summary>
		private void Convert170()
		{
			OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter("SELECT * FROM GBRechnungsdatenArtikelstamm",  delegate(OleDbDataAdapter d)
			{
				CommandBuilder build = new CommandBuilder(d, true, false);
				build.ColumnExceptions.Add("XmlDaten");
			}
			);
			DataTable			dt = new DataTable();
			da.Fill(dt);

			da.SelectCommand.CommandText = "SELECT ID,XmlDaten FROM GBRechnungsdatenArtikelstamm";
			foreach( DataRow row in dt.Rows )
			{
				string	xmlString = row["XmlDaten"] as string;
				if( xmlString != null )
				{
					XmlDocument d = new XmlDocument();
					d.LoadXml(xmlString);
					// Every row containing such an element is marked changed and written back,
					// even when the replace found no int definition.
					XmlNodeList fls = d.DocumentElement.GetElementsByTagName("DataSetFlurstück");
					bool changed=false;
					for( int i=0; i<fls.Count; i++ )
					{
						if (i < fls.Count)
						{
							XmlNode fl = fls[i];
							changed=true;
							// A plain text replace on the element's inner XML, so it only applies
							// where the attribute text matches exactly.
							fl.InnerXml = fl.InnerXml.Replace("<xs:element name=\"Fläche\" type=\"xs:int\"", "<xs:element name=\"Fläche\" type=\"xs:double\"");
						}
					}
					if(changed)
					{
						xmlString=GetXML( d );
						row["XmlDaten"]=xmlString;
					}
				}
			}
			da.Update(dt);
		}

		/// <summary>
		/// Two corrections to articles identified by GUID: the first loses its revenue account, the
		/// second gets Umsatzsteuer 1.
		/// </summary>
		private void Convert171()
		{
			doSQL("update GBArtikelstamm set #Erlöskonto = null where GUID = '5be12fe4-de05-4c74-95fe-899849088198'");
			doSQL("update GBArtikelstamm set Umsatzsteuer = 1 where GUID = '9ef6dc2a-2cda-4d39-b725-ee5fabda8a34'");
		}

		/// <summary>
		/// Creates GBMigration, with one row per entry keyed by a GUID and carrying a name.
		/// </summary>
		private void Convert172()
		{
			// Tabelle für Migrationsschritten erstellen.
			doSQL("\r\nCREATE TABLE [dbo].[GBMigration](\r\n\t[Guid] [uniqueidentifier] NOT NULL,\r\n\t[Name] [nvarchar](100) NOT NULL,\r\n " +
				"CONSTRAINT [PK_GBMigration] PRIMARY KEY CLUSTERED \r\n(\r\n\t[Guid] ASC\r\n)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n);\r\n");
		}
	}
}
