/*
 * Collects a user's choices for saving search results: as a named saved query, into an address
 * list or an order list, and as CSV or KMZ export files. InitDialog builds the controls, fills the
 * list and query combos, and sets each check box from the caller's flags and the license. Each
 * check box handler enables its combo or file box and prefills a name from the name field, from a
 * list combo's text, or from the user name. The caller then reads the results through the Should…,
 * Get… and Is…Defined methods after the OK check has passed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using static VELVORA.Core.Forms.Controls.BaseComboBox;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
	/// <summary>
	/// FormOkCanel wizard page to save result objects of search dialog ("Suchdialog") to lists or queries of GEObüro.
	/// </summary>
	public class AbfrageListenForm : VELVORA.Core.Forms.OkCancelFormOld
	{
		private GBCheckBox gbCheckBoxAbfragen;
		private ComboBox comboBoxAbfragen;
		private GBCheckBox checkBoxCSV;
		private FileEdit textboxCSV;
		
		private string name;

		private GBCheckBox checkBoxAuftragsListen;
		private GBComboBoxAuftragsliste comboBoxAuftragsListen;
		private GBComboBoxAdressliste comboBoxAdresslisten;
		private GBCheckBox checkBoxAdressListen;
		private GBCheckBox checkBoxKML;
		private FileEdit textboxKML;
		private System.ComponentModel.Container components;
		
		/// <summary>
		/// Initializes the dialog.
		/// </summary>
		/// <param name="suchObjekt">Search object like Address or Order</param>
		/// <param name="suchAbfragenContainer">SuchabfragenContainer containing all search results</param>
		/// <param name="enableSaveAbfragen">Show comboBox for search</param>
		/// <param name="saveListen">Show check boxes for saving lists</param>
		/// <param name="auftraglisteSaveable">If true the order list save option is enabled</param>
		/// <param name="adresslisteSaveable">If true the address list save option is enabled</param>
		public void InitDialog(GEObüroEinstellungen.SuchObjekt suchObjekt,
			SuchabfragenContainer suchAbfragenContainer, 
			bool enableSaveAbfragen, bool saveListen, bool auftraglisteSaveable, bool adresslisteSaveable)
		{
			// InitializeComponent runs here, not in a constructor, so the form's controls exist
			// only after InitDialog is called.
			InitializeComponent();
			// This runs before initAbfragenCombo adds any query items, so comboBoxAbfragen has no
			// selected item yet.
			initListenCombos();
			initAbfragenCombo(suchAbfragenContainer, suchObjekt);
			this.checkBoxAdressListen.Enabled = adresslisteSaveable;
			this.checkBoxAuftragsListen.Enabled = auftraglisteSaveable;
			this.gbCheckBoxAbfragen.Enabled = enableSaveAbfragen;
			this.checkBoxCSV.Enabled = saveListen;
			if (saveListen)
			{
				//option for selected object is default -> checkbox true
				checkBoxAdressListen.Checked = adresslisteSaveable && suchObjekt.Name == "Adresse";
				checkBoxAuftragsListen.Checked = auftraglisteSaveable && suchObjekt.Name == "Auftrag";
			}
			else 
			{
				gbCheckBoxAbfragen.Checked = enableSaveAbfragen;
			}
			
			// Without the KML license module the export box is unchecked and locked.
			if (!GEObüroMain.LizenzManager.Module.BSKML)
			{ 
				checkBoxKML.Checked =
					checkBoxKML.Enabled = false;
			};

		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbfrageListenForm));
			this.checkBoxAuftragsListen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.gbCheckBoxAbfragen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.comboBoxAbfragen = new System.Windows.Forms.ComboBox();
			this.checkBoxCSV = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxAdressListen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxKML = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.textboxKML = new VELVORA.GEObüro.Windows.Forms.Controls.FileEdit();
			this.textboxCSV = new VELVORA.GEObüro.Windows.Forms.Controls.FileEdit();
			this.comboBoxAuftragsListen = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAuftragsliste();
			this.comboBoxAdresslisten = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAdressliste();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			// 
			// checkBoxAuftragsListen
			// 
			resources.ApplyResources(this.checkBoxAuftragsListen, "checkBoxAuftragsListen");
			this.checkBoxAuftragsListen.Checked = false;
			this.checkBoxAuftragsListen.Name = "checkBoxAuftragsListen";
			this.checkBoxAuftragsListen.CheckedChanged += new System.EventHandler(this.gbCheckBoxListen_CheckedChanged);
			// 
			// gbCheckBoxAbfragen
			// 
			resources.ApplyResources(this.gbCheckBoxAbfragen, "gbCheckBoxAbfragen");
			this.gbCheckBoxAbfragen.Checked = false;
			this.gbCheckBoxAbfragen.Name = "gbCheckBoxAbfragen";
			this.gbCheckBoxAbfragen.CheckedChanged += new System.EventHandler(this.gbCheckBoxAbfragen_CheckedChanged);
			// 
			// comboBoxAbfragen
			// 
			resources.ApplyResources(this.comboBoxAbfragen, "comboBoxAbfragen");
			this.comboBoxAbfragen.Name = "comboBoxAbfragen";
			// 
			// checkBoxCSV
			// 
			resources.ApplyResources(this.checkBoxCSV, "checkBoxCSV");
			this.checkBoxCSV.Checked = false;
			this.checkBoxCSV.Name = "checkBoxCSV";
			this.checkBoxCSV.CheckedChanged += new System.EventHandler(this.checkBoxCSV_CheckedChanged);
			// 
			// checkBoxAdressListen
			// 
			resources.ApplyResources(this.checkBoxAdressListen, "checkBoxAdressListen");
			this.checkBoxAdressListen.Checked = false;
			this.checkBoxAdressListen.Name = "checkBoxAdressListen";
			this.checkBoxAdressListen.CheckedChanged += new System.EventHandler(this.gbCheckBoxListen_CheckedChanged);
			// 
			// checkBoxKML
			// 
			resources.ApplyResources(this.checkBoxKML, "checkBoxKML");
			this.checkBoxKML.Checked = false;
			this.checkBoxKML.Name = "checkBoxKML";
			this.checkBoxKML.UseVisualStyleBackColor = true;
			this.checkBoxKML.CheckedChanged += new System.EventHandler(this.checkBoxKML_CheckedChanged);
			// 
			// textboxKML
			// 
			this.textboxKML.AllowDrop = true;
			resources.ApplyResources(this.textboxKML, "textboxKML");
			this.textboxKML.Directory = "";
			this.textboxKML.Extention = "kmz";
			this.textboxKML.Name = "textboxKML";
			this.textboxKML.OnlyOpen = false;
			this.textboxKML.Settings = "";
			// 
			// textboxCSV
			// 
			this.textboxCSV.AllowDrop = true;
			resources.ApplyResources(this.textboxCSV, "textboxCSV");
			this.textboxCSV.Directory = "";
			this.textboxCSV.Extention = "csv";
			this.textboxCSV.Name = "textboxCSV";
			this.textboxCSV.OnlyOpen = false;
			this.textboxCSV.Settings = "";
			// 
			// comboBoxAuftragsListen
			// 
			this.comboBoxAuftragsListen.AllowNewValue = true;
			resources.ApplyResources(this.comboBoxAuftragsListen, "comboBoxAuftragsListen");
			this.comboBoxAuftragsListen.Name = "comboBoxAuftragsListen";
			// 
			// comboBoxAdresslisten
			// 
			this.comboBoxAdresslisten.AllowNewValue = true;
			resources.ApplyResources(this.comboBoxAdresslisten, "comboBoxAdresslisten");
			this.comboBoxAdresslisten.Name = "comboBoxAdresslisten";
			// 
			// AbfrageListenForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.textboxKML);
			this.Controls.Add(this.checkBoxKML);
			this.Controls.Add(this.textboxCSV);
			this.Controls.Add(this.comboBoxAbfragen);
			this.Controls.Add(this.gbCheckBoxAbfragen);
            this.Controls.Add(this.comboBoxAuftragsListen);
            this.Controls.Add(this.checkBoxAuftragsListen);
            this.Controls.Add(this.checkBoxCSV);
            this.Controls.Add(this.comboBoxAdresslisten);
            this.Controls.Add(this.checkBoxAdressListen);
            this.Name = "AbfrageListenForm";
            this.Controls.SetChildIndex(this.checkBoxAdressListen, 0);
            this.Controls.SetChildIndex(this.comboBoxAdresslisten, 0);
            this.Controls.SetChildIndex(this.checkBoxCSV, 0);
            this.Controls.SetChildIndex(this.checkBoxAuftragsListen, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.comboBoxAuftragsListen, 0);
            this.Controls.SetChildIndex(this.gbCheckBoxAbfragen, 0);
            this.Controls.SetChildIndex(this.comboBoxAbfragen, 0);
            this.Controls.SetChildIndex(this.textboxCSV, 0);
            this.Controls.SetChildIndex(this.checkBoxKML, 0);
            this.Controls.SetChildIndex(this.textboxKML, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		/// <summary>
		/// Fills both list combos and sets their text from the selected query's name, or clears it
		/// when no query is selected.
		/// </summary>
		private void initListenCombos()
		{
			initListenCombo(comboBoxAdresslisten);
			initListenCombo(comboBoxAuftragsListen);
			//init text
			if (this.comboBoxAbfragen.SelectedItem!=null)
			{
				string s = ((SuchAbfrage)comboBoxAbfragen.SelectedItem).AbfrageName;
				
				//combo Auftrag
				this.comboBoxAuftragsListen.Text = string.Format(ml.ml_string(1713, "Auftrag {0}"), s);
				//combo Adresslist
				this.comboBoxAdresslisten.Text = string.Format(ml.ml_string(1714, "Adress {0}"), s);
			}
			else
			{
				this.comboBoxAuftragsListen.Text = string.Empty;
				this.comboBoxAdresslisten.Text = string.Empty;
			};
		}

		/// <summary>
		/// Reloads the combo through Requery and puts a "&lt;Suchergebnis&gt;" entry with ID -2 at
		/// the top. The check on a leading "&lt;" stops a second placeholder when the first item
		/// already is one. That prefix also marks the entry as a placeholder for GetListenName and
		/// getListenText.
		/// </summary>
		private void initListenCombo( GBComboBox cbo )
		{
			bool insertEmptyRow = true;
			cbo.Requery();
			if(cbo.Items.Count > 0 && ((ComboItem)cbo.Items[0]).Name.StartsWith("<"))
				insertEmptyRow = false;
			if (insertEmptyRow) 
			{
				cbo.Items.Insert(0, new ComboItem(ml.ml_string(2785, "<Suchergebnis>"), -2));
        }
		}

		/// <summary>
		/// Keeps only saved queries whose AbfrageTyp equals the search object's name; a search
		/// object named "SQL" keeps every query.
		/// </summary>
		private void initAbfragenCombo(SuchabfragenContainer suchAbfragenContainer, GEObüroEinstellungen.SuchObjekt suchObjekt)
		{
			comboBoxAbfragen.Items.Clear();
			comboBoxAbfragen.Text = "";
			ArrayList arrList = new ArrayList();
			foreach (SuchAbfrage a in suchAbfragenContainer.GespeicherteAbfragen) 
			{
				//filter Abfragen on searchAbfrageTyp
				if (suchObjekt.Name == a.AbfrageTyp || suchObjekt.Name == "SQL")
				{
					arrList.Add(a);
				}
			}
			comboBoxAbfragen.Items.AddRange((object[])arrList.ToArray(typeof(SuchAbfrage)));
			comboBoxAbfragen.DisplayMember = "AbfrageName";
		}

		/// <summary>
		/// Returns if the search should be saved
		/// </summary>
		/// <returns>ShouldAbfrageSave</returns>
		public bool ShouldAbfrageSave() 
		{
			return comboBoxAbfragen.Enabled;
		}

		/// <summary>
		/// Returns if the address list should be saved
		/// </summary>
		/// <returns>ShouldAdressListenSave</returns>
		public bool ShouldAdressListenSave() 
		{
			return this.comboBoxAdresslisten.Enabled;
		}

		/// <summary>
		/// Returns if the order list should be saved
		/// </summary>
		/// <returns>ShouldAuftragsListenSave</returns>
		public bool ShouldAuftragsListenSave() 
		{
			return this.comboBoxAuftragsListen.Enabled;
		}

		/// <summary>
		/// Returns search name of the dialog
		/// </summary>
		/// <returns>SearchName</returns>
		public string GetAbfrageName() 
		{
			return comboBoxAbfragen.Text;
		}

		/// <summary>
		/// Sets a default search name
		/// </summary>
		/// <param name="name">New default search na,e</param>
		public void SetAbfrageName(string name) 
		{
			this.name = name;
		}

		/// <summary>
		/// Returns the name of the list to save
		/// </summary>
		/// <returns>list name</returns>
		public string GetAuftragListenName() 
		{
			return GetListenName(comboBoxAuftragsListen);
		}

		/// <summary>
		/// Returns the name of the list to save
		/// </summary>
		/// <returns>list name</returns>
		public string GetAdressListenName() 
		{
			return GetListenName(comboBoxAdresslisten);
		}

		/// <summary>
		/// Returns the name of the list to save
		/// </summary>
		/// <returns>list name</returns>
		public string GetListenName(System.Windows.Forms.ComboBox comboBox) 
		{
			string listname = comboBox.Text;
			if(listname.StartsWith("<"))
				listname = "_" + GEObüroMain.UserName;
			return listname;
		}

		/// <summary>
		/// Returns the type of the list to save
		/// </summary>
		/// <returns>type of list</returns>
		public string GetListenTyp(GBComboBoxUniversal comboBox) 
		{
			return comboBox.Typ;
		}

		/// <summary>
		/// Checks and Returns the ID of the Orderlist to save
		/// </summary>
		/// <returns>ListID</returns>
		public object GetAuftragsListenID() 
		{
			string sql = String.Format("select ID from GB{0} where Name='{1}'", 
				GetListenTyp(comboBoxAuftragsListen),  GetListenName(comboBoxAuftragsListen).Replace("'", "''"));
			return GBDB.Instance.CreateCommand(sql).ExecuteScalar();
		}

		/// <summary>
		/// Checks and Returns the ID of the Adresslist to save
		/// </summary>
		/// <returns>ListID</returns>
		public object GetAdressListenID() 
		{
			string sql = String.Format("select ID from GB{0} where Name='{1}'", 
				GetListenTyp(comboBoxAdresslisten),  GetListenName(comboBoxAdresslisten).Replace("'", "''"));
			return GBDB.Instance.CreateCommand(sql).ExecuteScalar();
		}

		/// <summary>
		/// Gets bso hints wether the KMl are defined 
		/// </summary>
		public bool IsKMLDefined() 
			=> this.checkBoxKML.CheckState == CheckState.Checked;

		/// <summary>
		/// Gives the file name of the KML file
		/// </summary>
		public string GetKMLPath()
			=> this.textboxKML.Text;

		/// <summary>
		/// Gets bso hints wether the CSV are defined 
		/// </summary>
		public bool IsCSVDefined() 
			=> this.checkBoxCSV.CheckState == CheckState.Checked;

		/// <summary>
		/// Gives the file name of the csv file
		/// </summary>
		public string GetCSVPath()
			=> this.textboxCSV.Text;
		
		#region events handlers
		/// <summary>
		/// Checks the data and shows help message
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The checks are exclusive, so only the first problem found is reported. Setting
			// DialogResult to None keeps the dialog open and focuses the field to fix. Order of
			// precedence: address list, order list, query, CSV, KMZ.
			string warning = "";
			if(ShouldAdressListenSave() && GetListenName(comboBoxAdresslisten) == "") 
			{
				this.comboBoxAdresslisten.Focus();
				DialogResult = DialogResult.None;
				warning = ml.ml_string(1684, "Wenn Adresslisten gewählt wurde, darf der Listenname nicht leer sein.");
			}
			else if(ShouldAuftragsListenSave() && GetListenName(comboBoxAuftragsListen) == "")
			{
				this.comboBoxAuftragsListen.Focus();
				DialogResult = DialogResult.None;
				warning =ml.ml_string(2158, "Wenn Auftraglisten gewählt wurde, darf der Listenname nicht leer sein.");
			}
			else if(ShouldAbfrageSave() && comboBoxAbfragen.Text == "")
			{
				comboBoxAbfragen.Focus();
				DialogResult = DialogResult.None;
				warning = ml.ml_string(2236, "Wenn Abfrage gewählt wurde, darf der Abfragename nicht leer sein.");
			}
			else if (IsCSVDefined() && this.textboxCSV.Text == "")
			{
				this.textboxCSV.Focus();
				DialogResult = DialogResult.None;
				warning = ml.ml_string(2303, "Geben Sie eine CSV-Datei für die Ausgabe an.");

			}
			else if (IsKMLDefined() && this.textboxKML.Text == "")
			{
				this.textboxKML.Focus();
				DialogResult = DialogResult.None;
				warning = ml.ml_string(2303, "Geben Sie eine CSV-Datei für die Ausgabe an.");
			}

			if (DialogResult == DialogResult.None) 
			{
				MessageBox.Show(this.FindForm(), warning, 
					ml.ml_string(1, "Speichern"), 
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Any sender other than the address list box maps to the order list combo.
		/// </summary>
		private System.Windows.Forms.ComboBox getListenCombobox(GBCheckBox sender)
		{
			System.Windows.Forms.ComboBox cbo = null;
			if ( sender == checkBoxAdressListen)
			{
				cbo = this.comboBoxAdresslisten;
			}
			else
			{
				cbo = this.comboBoxAuftragsListen;
			};
			return cbo;
		}

		/// <summary>
		/// Enables the matching combo only while its box is checked. When the box becomes checked,
		/// the combo is prefilled with the name field's value if it is not empty, otherwise with
		/// the first item, usually the placeholder. Because name.Length is read here,
		/// SetAbfrageName must have set a non-null name before such a box can be checked.
		/// Unchecking clears the selection.
		/// </summary>
		private void gbCheckBoxListen_CheckedChanged(object sender, System.EventArgs e)
		{
			GBCheckBox checkB = (GBCheckBox)sender;
			System.Windows.Forms.ComboBox cbo = getListenCombobox( checkB );
			//combobox fill & enable
			cbo.Enabled = checkB.CheckState==CheckState.Checked;
			if (cbo.Enabled) 
			{
				if (name.Length>0)
				{
					cbo.Text = name;
				}
				else if (cbo.Items.Count>0)
				{
					cbo.SelectedIndex = 0;
				}
			}
			else
			{
				cbo.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Keeps a non-empty s. Otherwise it takes the text of an enabled list combo that is not a
		/// placeholder, trying the order list before the address list. For example, s "" with an
		/// enabled order combo showing "Baustelle 7" returns "Baustelle 7".
		/// </summary>
		private string getListenText(string s)
		{
			if (s.Length==0 && ShouldAuftragsListenSave() && 
				!this.comboBoxAuftragsListen.Text.StartsWith("<"))
			{
				s = this.comboBoxAuftragsListen.Text;
			}
			if (s.Length==0 && ShouldAdressListenSave() && 
				!this.comboBoxAdresslisten.Text.StartsWith("<"))
			{
				s = this.comboBoxAdresslisten.Text;
			}
			return s;
		}

		/// <summary>
		/// Enables the query combo from its box, clears the selection, and when enabled fills the
		/// text from the name field or from a chosen list name.
		/// </summary>
		private void gbCheckBoxAbfragen_CheckedChanged(object sender, System.EventArgs e)
		{
			this.comboBoxAbfragen.Enabled = gbCheckBoxAbfragen.CheckState==CheckState.Checked;
			comboBoxAbfragen.SelectedIndex = -1;
			//combobox fill & enable
			if (comboBoxAbfragen.Enabled) 
			{
				string s = name;
				getListenCombobox((GBCheckBox)sender);
				s=getListenText(s);
				comboBoxAbfragen.Text = s;
			};
		}

		/// <summary>
		/// When enabled, the file name is built from the name field, then a list name, then the
		/// user name, plus ".csv". For example, with no names set, user "meier" gives "meier.csv".
		/// Disabling the box clears the path.
		/// </summary>
		private void checkBoxCSV_CheckedChanged(object sender, System.EventArgs e)
		{
			this.textboxCSV.Enabled = checkBoxCSV.CheckState==CheckState.Checked;
			if (textboxCSV.Enabled) 
			{
				string s;
				s = name;
				s = getListenText(s);
				if (s.Length==0) 
				{
					s = GEObüroMain.UserName;
				}
				textboxCSV.Text = s + ".csv";
			}
			else 
			{
				textboxCSV.Text = string.Empty;
			}
		}

		/// <summary>
		/// Builds the name the same way as the CSV handler, with the ".kmz" extension, and clears
		/// the path when the box is unchecked.
		/// </summary>
		private void checkBoxKML_CheckedChanged(object sender, System.EventArgs e)
		{
			this.textboxKML.Enabled = checkBoxKML.CheckState == CheckState.Checked;
			if (textboxKML.Enabled) 
			{
				string s;
				s = name;
				s = getListenText(s);
				if (s.Length==0) 
				{
					s = GEObüroMain.UserName;
				}
				this.textboxKML.Text = s + ".kmz";
			}
			else 
			{
				this.textboxKML.Text = string.Empty;
			}
		}
		#endregion
		

	}
}
