/*
 * Modal dialog that loads an exported GEObüro.xml from a chosen folder into the database in one
 * transaction, then copies document files out of the other files in that folder. Each XML table is
 * saved after the tables it references, reached by recursion, so foreign keys can be rewritten
 * from old IDs to new ones. umsetzungsTabellen holds one old-to-new ID map per table. AssignIDs
 * fills it for rows that already exist in the database and are dropped from the import. OnUpdating
 * fills it for rows that are inserted. Self-references are deferred to a second save pass.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;
using System.Data.OleDb;
using VELVORA.Core.IO;
using VELVORA.Core;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using Path=System.IO.Path;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms
{
	/// <summary>
	/// Summary description for GBdbImport.
	/// </summary>
	public class GBdbImport : ModalForm
	{
		private System.Windows.Forms.StatusBar statusBar1;
		private Controls.GBLabel label1;
		private VELVORA.Core.Forms.Controls.GBButton StartImport;
		private System.Windows.Forms.TextBox status;
		private System.ComponentModel.IContainer components;
		private Controls.GBLabel label2;
		private LayoutControl layoutControl1;
		private LayoutControlGroup Root;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem4;
		private EmptySpaceItem emptySpaceItem1;
		private XtraFolderBrowserDialog xtraFolderBrowserDialog1;
		private ButtonEdit buttonEdit_Importverzeichnis;
		private LayoutControlItem layoutControlItem3;
		/// <summary>
		/// Tables already saved in this run. Without it, a table reached both from the DataSet loop
		/// and as a referenced table would be imported twice.
		/// </summary>
		private readonly ArrayList importedTables = new ArrayList();
		/// <summary>
		/// Maps a table name to a Hashtable of old ID to new ID. TranslateIDs and ImportZipfile
		/// read these maps.
		/// </summary>
		private readonly Hashtable umsetzungsTabellen = new Hashtable();
		private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Returns the directory of the selected data to import
		/// </summary>
		///
		public override object Settings
		{
			get
			{
				return xtraFolderBrowserDialog1.SelectedPath;
			}
			set
			{
				xtraFolderBrowserDialog1.SelectedPath = value.ToString();
				buttonEdit_Importverzeichnis.Text = xtraFolderBrowserDialog1.SelectedPath;
			}
		}


		/// <summary>Erzeugt eine Instanz des Formulars</summary>
		/// <returns>true, wenn der Import erfolgreich war, ansonsten false</returns>
		public static bool DoIt()
		{
			System.Windows.Forms.Form f = new GBdbImport();
			f.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			f.ShowDialog(GEObüroMain.gbform);
			// Returns true only when the dialog closed with DialogResult.OK.
			return f.DialogResult==System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// Constructor for GBdbImport
		/// </summary>
		public GBdbImport()
		{
			InitializeComponent();

			//
			// Initialization
			//
			xtraFolderBrowserDialog1.Title = "Importverzeichnis auswählen";
			xtraFolderBrowserDialog1.SelectedPath = GEObüroMain.GBEinstellungen.Basispfad;
			buttonEdit_Importverzeichnis.Text = xtraFolderBrowserDialog1.SelectedPath;
		}
 
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows.Forms Designer generierter Code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBdbImport));
			this.StartImport = new VELVORA.Core.Forms.Controls.GBButton();
			this.layoutControl1 = new LayoutControl();
			this.buttonEdit_Importverzeichnis = new ButtonEdit();
			this.label2 = new Controls.GBLabel();
			this.status = new System.Windows.Forms.TextBox();
			this.Root = new LayoutControlGroup();
			this.layoutControlItem1 = new LayoutControlItem();
			this.layoutControlItem2 = new LayoutControlItem();
			this.layoutControlItem4 = new LayoutControlItem();
			this.emptySpaceItem1 = new EmptySpaceItem();
			this.layoutControlItem3 = new LayoutControlItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.label1 = new Controls.GBLabel();
			this.xtraFolderBrowserDialog1 = new XtraFolderBrowserDialog(this.components);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonEdit_Importverzeichnis.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			this.SuspendLayout();
			// 
			// StartImport
			// 
			resources.ApplyResources(this.StartImport, "StartImport");
			this.StartImport.Name = "StartImport";
			this.StartImport.StyleController = this.layoutControl1;
			this.StartImport.UseVisualStyleBackColor = false;
			this.StartImport.Click += new System.EventHandler(this.StartImport_Click);
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.buttonEdit_Importverzeichnis);
			this.layoutControl1.Controls.Add(this.label2);
			this.layoutControl1.Controls.Add(this.StartImport);
			this.layoutControl1.Controls.Add(this.status);
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.Root;
			// 
			// buttonEdit_Importverzeichnis
			// 
			resources.ApplyResources(this.buttonEdit_Importverzeichnis, "buttonEdit_Importverzeichnis");
			this.buttonEdit_Importverzeichnis.Name = "buttonEdit_Importverzeichnis";
			this.buttonEdit_Importverzeichnis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.buttonEdit_Importverzeichnis.StyleController = this.layoutControl1;
			this.buttonEdit_Importverzeichnis.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit_Importverzeichnis_ButtonClick);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.label2.StyleController = this.layoutControl1;
			// 
			// status
			// 
			resources.ApplyResources(this.status, "status");
			this.status.Name = "status";
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem1,
			this.layoutControlItem2,
			this.layoutControlItem4,
			this.emptySpaceItem1,
			this.layoutControlItem3});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(679, 420);
			this.Root.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.status;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(659, 350);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.label2;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(185, 24);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.StartImport;
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 374);
			this.layoutControlItem4.MaxSize = new System.Drawing.Size(148, 26);
			this.layoutControlItem4.MinSize = new System.Drawing.Size(148, 26);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(148, 26);
			this.layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(148, 374);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(511, 26);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.buttonEdit_Importverzeichnis;
			this.layoutControlItem3.Location = new System.Drawing.Point(185, 0);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(474, 24);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// statusBar1
			// 
			resources.ApplyResources(this.statusBar1, "statusBar1");
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.ShowPanels = true;
			this.statusBar1.SizingGrip = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// xtraFolderBrowserDialog1
			// 
			resources.ApplyResources(this.xtraFolderBrowserDialog1, "xtraFolderBrowserDialog1");
			// 
			// GBdbImport
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.layoutControl1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.statusBar1);
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("GBdbImport.IconOptions.Icon")));
			this.Name = "GBdbImport";
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonEdit_Importverzeichnis.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void StartImport_Click(object sender, System.EventArgs e)
		{
			status.Text=string.Empty;
			// Disabling the button stops a second click from starting another import while
			// WriteStatus pumps messages through DoEvents.
			StartImport.Enabled=false;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
 
			// Every table save runs inside this transaction, and any exception rolls all of them
			// back.
			GBDB.Instance.BeginTransaction();
 
			try
			{
				Import(xtraFolderBrowserDialog1.SelectedPath
					+ Path.DirectorySeparatorChar + "GEObüro.xml");
				GBDB.Instance.CommitTransaction();

				WriteStatus(ml.ml_string(3984,"\nDatenbankimport erfolgreich abgeschlossen !"));

				// The document archive is processed only after the database changes are committed,
				// and it uses the ID maps, so the maps are cleared afterwards.
				ImportDokumente(xtraFolderBrowserDialog1.SelectedPath
					+ Path.DirectorySeparatorChar);
			}
			catch(Exception ex)
			{
				WriteStatus(string.Format(ml.ml_string(3983,"\nAbbruch: {0}"),ex.Message));
				GBDB.Instance.RollbackTransaction();
			}
			umsetzungsTabellen.Clear();
			importedTables.Clear();
			StartImport.Enabled=true;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void Import(string file)
		{
			umsetzungsTabellen.Clear();
			importedTables.Clear();
			DataSet dataSet = new DataSet();
			dataSet.ReadXml(file);
			foreach (DataTable t in dataSet.Tables)
			{
				ImportTable(t);
			}
		}

		private void ImportTable(DataTable t)
		{
			if (importedTables.Contains(t))
				return;
			int rowsOrignal = t.Rows.Count;
			// The first pass rewrites foreign keys and hides self-referencing columns behind a "_"
			// prefix, which keeps them out of the first save. It returns true when at least one
			// column was hidden this way.
			bool anotherPass = AssignReferences(t,false);
			AssignIDs(t);
			WriteStatus(string.Format(ml.ml_string(2289,"{0}: {1} von {2} Zeilen werden importiert"),
				t.TableName,t.Rows.Count,rowsOrignal));
			Save(t);
			importedTables.Add(t);
			// The second pass restores the hidden columns and translates their values. Because
			// Save accepted changes, only rows that changed here are updated.
			if (anotherPass)
			{
				// Rckreferenzen behandeln: 2. Durchgang als Leerstze einlesen,
				// ID's am Ende anpassen, und Update machen
				AssignReferences(t,true);
				Save(t);
			}
		}

		private void ImportDokumente(string archivePath)
		{
			// The map exists only if the GBDokument table had an ID column. Every other file in
			// the folder is then opened as an archive.
			if (!umsetzungsTabellen.Contains("GBDokument"))
				return;
			WriteStatus(ml.ml_string(3981,"\nImportiere Dokumentenarchiv"));
			string[] dateien = System.IO.Directory.GetFiles(archivePath);
			foreach (string d in dateien)
			{
				if (string.Equals(Path.GetFileName(d), "GEObüro.xml", StringComparison.OrdinalIgnoreCase))
					continue;
				ImportZipfile(d);
			}
			WriteStatus(ml.ml_string(2291,"Dokumentenarchiv erfolgreich importiert"));
		}

		private void ImportZipfile(string zipfile)
		{
			using(Zip zip = new Zip(Path.Combine(GEObüroMain.GBEinstellungen.Ablage,Path.GetFileName(zipfile))))
			{
				using(Unzip u = new Unzip(zipfile))
				{
					WriteStatus(string.Format(ml.ml_string(2293,"{0}: {1} Dateien werden importiert"),zipfile,u.GetCount()));
					foreach (ZipInfo z in u.GetZipInfos())
					{
						int id;
						// Only entries whose file name is a number that maps to an imported
						// GBDokument row are copied, under the row's new ID. Other entries are
						// skipped.
						if (Int32.TryParse(Path.GetFileNameWithoutExtension(z.FileName),out id))
						{
							// Here neueId is null when the old ID was never mapped.
							object neueId = ((Hashtable)umsetzungsTabellen["GBDokument"])[id];
							if (neueId!=null)
							{
								byte[] a = u.ToByteArray(z.FileName);
								// For example, entry "17.pdf" with 17 mapped to 342 is stored as
								// "342.pdf".
								zip.AddByteArray(a,new ZipInfo(neueId+Path.GetExtension(z.FileName),z.FileSize,z.FileSizeH));
							}
						}
					}
				}
			}
		}


		private void WriteStatus(string s)
		{
			// The multiline TextBox needs CRLF, so "\n" is widened to "\r\n". DoEvents repaints
			// during the long import, and the wait cursor is set again afterwards.
			status.Text+=s.Replace("\n","\r\n")+"\r\n";
			status.SelectionStart = status.Text.Length;
			status.ScrollToCaret();
			System.Windows.Forms.Application.DoEvents();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
		}

		/// <summary>
		/// Columns whose name (after an optional leading "_") starts with "#" are references. Their
		/// table name is "GB" plus the name up to any second "#", with underscores removed. For
		/// example, "#Ort_Teil#2" gives "GBOrtTeil".
		/// </summary>
		private bool AssignReferences(DataTable t, bool selfrefs)
		{
			bool res = false;
            foreach(DataColumn c in t.Columns)
            {
				string reftable;
				string colname = c.ColumnName;
				if (colname.StartsWith("_"))
					colname = colname.Substring(1);
				if (colname.StartsWith("#"))
				{
					colname = colname.Substring(1);
					if (colname.IndexOf("#")>0)
					{
						colname = colname.Substring(0,colname.IndexOf("#"));
					}
					colname = colname.Replace("_","");
					reftable = "GB"+colname;
					if (reftable==t.TableName)
					{
						//selfreferential
						if (selfrefs)
						{
							// Second pass: drops the leading character, which is the "_" added in
							// the first pass.
							c.ColumnName = c.ColumnName.Substring(1);
						}
						else
						{
							c.ColumnName="_"+c.ColumnName;
							res = true;
							continue;
						}
					}
					else
					{
						// Non-self references were already translated in the first pass.
						if (selfrefs)
							continue;
					}
					if (t.DataSet.Tables.Contains(reftable))
					{
						// The referenced table is saved first so that its ID map exists.
						// References to tables missing from the file are set to null, except in
						// #Buchungsart.
						ImportTable(t.DataSet.Tables[reftable]);
						TranslateIDs(c,reftable);
					}
					else
					{
						if (c.ColumnName != "#Buchungsart")
							TranslateIDs(c,null);
					}
				}
			}
			return res;
		}

		private void AssignIDs(DataTable t)
		{
			// Only tables with an ID column get a map. The natural key is tried in the order
			// Kontonummer, Nummer, Kurzname, Name, and GBRechnung never gets one, so all of its
			// rows are inserted.
			if (t.Columns.Contains("ID"))
			{
				//UmsetzungstabelleOldID table to NewID
				Hashtable dict = new Hashtable();
				// Hashtable.Add throws if the name is already present. The importedTables check
				// means each table reaches this line only once.
				umsetzungsTabellen.Add(t.TableName,dict);

				Hashtable newEntries = new Hashtable();
				// Leider gibt es keinen optimalen Primrschlssel
				// wer als Primrschlssel gewhlt wird, der darf am Import nicht beteiligt sein!
				string key=null;
				if (t.TableName!="GBRechnung")
				{
					if (t.Columns.Contains("Kontonummer"))
						key="Kontonummer";
					if (key == null &&t.Columns.Contains("Nummer"))
						key="Nummer";
					if (key == null &&t.Columns.Contains("Kurzname"))
						key="Kurzname";
					if (key == null &&t.Columns.Contains("Name"))
						key="Name";
				}

				if (key != null)
				{
					string abfrage = "select "+key+",ID from " + QuoteIdentifier(t.TableName)+
						" where " + key + " is not null";
                    using (OleDbDataReader r = GBDB.Instance
                        .CreateCommand(abfrage)
                        .ExecuteReader())
                    {
                        while (r.Read())
                        {
                            // Keys are lowercased, so matching ignores case. When several database
                            // rows share a key, the first one read wins.
                            string eintragKey = r[0].ToString().ToLower();
                            if (!newEntries.Contains(eintragKey))
                            {
                                newEntries.Add(eintragKey, r[1]);
                            }
                        }
                    }
                    for(int i =0;i<t.Rows.Count;i++)
                    {
                        DataRow row = t.Rows[i];
                        object vorhandeneId = newEntries[row[key].ToString().ToLower()];
                        // A row that matches an existing entry, or has a write-protected ID, is
                        // mapped to the existing ID and left out of the insert. Deleting a row in
                        // the Added state removes it from Rows, hence i--.
                        if (vorhandeneId != null || IsFesteId(t.TableName, row["ID"]))
                        {
							//Eintrag findet sich bereits in der neuen Datenbank,
							//dann wird der Import hinzugefgt!
							dict.Add(row["ID"], vorhandeneId);
							//Eintrag aus Importtabelle entfernen
							row.Delete();
							i--;
						}
					}
					// Resets every row state, then marks all remaining rows as Added so that
					// Update inserts each of them.
					t.AcceptChanges();
					foreach (DataRow r in t.Rows)
					{
						r.SetAdded();
					}
				}
			}
			// Link tables: an import row equal to an existing database row in every column is
			// dropped. Columns are compared by position using object.Equals, so the types must
			// match as well.
			if (t.TableName == "GBAdresseAdressliste" ||
				t.TableName == "GBGemarkungAdresse")
			{
					//Diese Tabellen haben keinen Primrschlssel und sollen doppelte
					//Eintrge abblocken
					DataTable exists = new DataTable();
					using (OleDbDataAdapter da = GBDB.Instance
						.CreateDataAdapter(
						"select * from " + QuoteIdentifier(t.TableName)))
						{
						da.Fill(exists);
						}
					for(int i =0;i<t.Rows.Count;i++)
					{
						foreach(DataRow d in exists.Rows)
						{
							bool gleich = true;
							DataRow row = t.Rows[i];
							for (int j = 0; j < row.ItemArray.Length; j++)
							{
								if (!row.ItemArray[j].Equals(d.ItemArray[j]))
								{
									gleich = false;
									break;
								}
							}
							if (gleich == true)
							{
								//gleichen Eintrag in neuer DB gefunden -> Eintrag lschen
								row.Delete();
								// The row was removed, so the same index is checked again and the
								// scan of existing rows stops.
								i--;
								break;
							}
						}
					}
					t.AcceptChanges();
					foreach (DataRow r in t.Rows)
					{
						r.SetAdded();
					}
			}
		}

		private void Save(DataTable t)
		{
			string selection = "*";
			if (t.TableName=="GBRechnung")
			{
				// GBRechnung selects only its own columns, leaving out Name and the deferred "_#"
				// columns.
				selection=string.Empty;
				foreach(DataColumn c in t.Columns)
				{
					if (c.ColumnName != "Name" && !c.ColumnName.StartsWith("_#"))
					{
						if (selection.Length>0)
							selection+=",";
						selection+=QuoteIdentifier(c.ColumnName);
					}
				}

			}
			using(OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(
				"select " + selection  + " from " + QuoteIdentifier(t.TableName),
				d=>
				{
					OleDbCommandBuilder builder = new OleDbCommandBuilder(d);
					// OverwriteChanges makes the UPDATE match rows on the key only, not on their
					// original values.
					builder.ConflictOption = ConflictOption.OverwriteChanges;
					d.InsertCommand = builder.GetInsertCommand();
					d.InsertCommand.CommandText +=
						";Select coalesce(Scope_Identity(),@@IDENTITY);";
					d.UpdateCommand = builder.GetUpdateCommand();
					d.RowUpdating += OnUpdating;
				}))
			{
				// Update raises RowUpdating for each changed row, which is handled by OnUpdating.
				da.Update(t);
			}
			t.AcceptChanges();
		}

		private static string QuoteIdentifier(string name)
		{
			// For example, "a]b" becomes "[a]]b]".
			return "[" + name.Replace("]", "]]") + "]";
		}

		/// <summary>
		/// For inserts into tables with an ID column, this method runs the INSERT itself with an
		/// identity select. It records the old-to-new ID pair, writes the new ID into the row, and
		/// sets SkipCurrentRow so the adapter does not insert the row again. A duplicate old ID
		/// makes Add throw, and the message is rethrown with the table and ID, which aborts the
		/// import.
		/// </summary>
		private void OnUpdating(object o, OleDbRowUpdatingEventArgs e)
		{
			if (!e.Row.Table.Columns.Contains("ID"))
				return;
			object id = e.Row["ID"];
			// This has to be done here because .net generates and returns the corresponding sql before we can modify it. :-(
			if (e.StatementType==StatementType.Insert)
			{
				try
				{
					if (!e.Command.CommandText.Contains("coalesce(Scope_Identity(),@@IDENTITY)"))
					{
						e.Command.CommandText +=
							";Select coalesce(Scope_Identity(),@@IDENTITY);";
					}
					object dbid= e.Command.ExecuteScalar();
					((Hashtable) umsetzungsTabellen[e.Row.Table.TableName]).Add(e.Row["ID"],dbid);
					e.Row["ID"]=dbid;
				}
				catch (Exception x)
				{
					throw new Exception(string.Format("{0}\nbei Tabelle {1}; ID {2}",x.Message,e.Row.Table.TableName,e.Row["ID"]));
				}
				e.Status = UpdateStatus.SkipCurrentRow;
			}
			// The variable id was read before the replacement, so the trace shows both the old and
			// the new ID.
			LogWriter.Trace(Logger,this,string.Format("{0} {1} IDalt {2} ID {3}",e.StatementType,e.Row.Table.TableName,id,e.Row["ID"]));
		}

		/// <summary>
		/// Write-protected rows from gbschreibschutz, loaded on the first IsFesteId call and kept
		/// for the life of the dialog.
		/// </summary>
		DataTable festeIDs = null;
		/// <summary>
		/// With a null reftable every non-null value is cleared. Otherwise each value is replaced
		/// through the table's map, except values that are write-protected IDs, which stay
		/// unchanged.
		/// </summary>
		private void TranslateIDs(DataColumn c, string reftable)
		{
			foreach (DataRow r in c.Table.Rows)
			{
				if (r.IsNull(c))
					continue;
				if (reftable == null)
				{
					r[c] = DBNull.Value;
				}
				else if (!IsFesteId(reftable, r[c]))
				{
					Hashtable h = umsetzungsTabellen[reftable] as Hashtable;
					r[c] = h[r[c]];
				}
			}
		}
		private bool IsFesteId(string tablename,object id)
		{
			if (festeIDs == null)
			{
				festeIDs = new DataTable();
				using (OleDbDataAdapter da = GBDB.Instance
					.CreateDataAdapter("select tabelle, zeile from gbschreibschutz where spalte='name'"))
				{
					da.Fill(festeIDs);
				}
			}
			// For example, this builds "tabelle='GBLand' and zeile=5". Single quotes in the table
			// name are doubled.
			DataRow[] res = festeIDs.Select("tabelle='" + (tablename != null ? tablename.Replace("'", "''") : null) + "' and zeile=" + (id != null ? id.ToString() : null));
			return (res != null && res.Length > 0);
		}

		private void buttonEdit_Importverzeichnis_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			xtraFolderBrowserDialog1.ShowDialog();
			// The import reads SelectedPath, not the edit box text, so only a path chosen here or
			// set through Settings takes effect.
			buttonEdit_Importverzeichnis.Text = xtraFolderBrowserDialog1.SelectedPath;
		}
	}
}
