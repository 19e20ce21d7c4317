/*
 * A Windows Forms user control that searches addresses by free text and shows the hits as a tree
 * of parent and child addresses. Leaving the search box or clicking the find button runs
 * LoadIntoAdresstree, which builds SQL through makesql, fills the shared DataSet and passes the
 * rows to createTreebyRows. Selecting a node sets Value to that node's address ID. Double-click,
 * Enter or a label-edit attempt opens the selected address, and the new button starts an empty
 * one. When the detail form created there closes, the tree is rebuilt around the address it holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.Core;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBAdressSelektor : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Holds the host form's accept button, read in OnCreateControl. Suchtext_TextChanged
		/// replaces it with ButtonFind, and LoadIntoAdresstree puts it back once a search has hits.
		/// </summary>
		private IButtonControl _buttonsave;

		#region Properties
		public int Value
		{
			get { return value; }
			// A negative value clears the tree selection. A non-negative value selects no node, so
			// Value and the selection only match when AfterSelect sets it.
			set { this.value = value; if (value < 0) AdressTree.SelectedNode = null; }
		}
		/// <summary>
		/// -1 means no address is selected.
		/// </summary>
		private int value = -1;
		#endregion

		#region control defintion

		private GBPanel panel1;
		private TextBox Suchtext;
		private Core.Forms.Controls.GBButton ButtonFind;
		private Core.Forms.Controls.GBButton ButtonNeu;
		private TreeView AdressTree;
		private FormDetail adressenForm;

		/// <summary>
		/// Table 0 is cleared and refilled by LoadIntoAdresstree and appended to by
		/// AdressTree_BeforeExpand.
		/// </summary>
		DataSet ds = new DataSet();
		private Core.Forms.Controls.GBCheckBox checkBoxArchiv;
		#endregion

		/// <summary>
		/// Image indexes into the ImageList built in the constructor: 0 marks an address with
		/// children, 1 a single address.
		/// </summary>
		private readonly int oberadresse;
		private readonly int einzeladresse;
		/// <summary>
		/// Re-entrancy flag that stops a second load from starting while one is running.
		/// </summary>
		private bool adresstreeLoading;

		private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

		public GBAdressSelektor()
		{
			InitializeComponent();

			if (!System.Windows.Forms.Designer.DesignMode)
			{
				ImageList il = new ImageList();				
				// The image order must match oberadresse = 0 and einzeladresse = 1.
				il.Images.AddRange(new System.Drawing.Image[] {Ressource.Icons16.Stammadresse_16x16,Ressource.Icons16.Contact_16x16});
				AdressTree.ImageList=il;
				oberadresse = 0;
				einzeladresse = 1;
				ButtonNeu.Enabled = GEObüroMain.getZugriffsRecht("Adresse", true).Neu.Erlaubt;
			}
		}

		protected override void OnCreateControl()
		{
			if (!DesignMode)
				_buttonsave = FindForm().AcceptButton;
			base.OnCreateControl();
		}
		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAdressSelektor));
			this.panel1 = new VELVORA.Core.Forms.GBPanel();
			this.checkBoxArchiv = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.ButtonNeu = new VELVORA.Core.Forms.Controls.GBButton();
			this.ButtonFind = new VELVORA.Core.Forms.Controls.GBButton();
			this.Suchtext = new System.Windows.Forms.TextBox();
			this.AdressTree = new System.Windows.Forms.TreeView();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxArchiv.Properties)).BeginInit();
			this.SuspendLayout();
			//
			// panel1
			//
			this.panel1.Controls.Add(this.checkBoxArchiv);
			this.panel1.Controls.Add(this.ButtonNeu);
			this.panel1.Controls.Add(this.ButtonFind);
			this.panel1.Controls.Add(this.Suchtext);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			//
			// checkBoxArchiv
			//
			resources.ApplyResources(this.checkBoxArchiv, "checkBoxArchiv");
			this.checkBoxArchiv.Checked = false;
			this.checkBoxArchiv.Name = "checkBoxArchiv";
			this.checkBoxArchiv.Properties.Caption = resources.GetString("checkBoxArchiv.Properties.Caption");
			this.checkBoxArchiv.Properties.ValueGrayed = false;
			this.checkBoxArchiv.ThreeState = false;
			this.checkBoxArchiv.UseVisualStyleBackColor = false;
			//
			// ButtonNeu
			//
			resources.ApplyResources(this.ButtonNeu, "ButtonNeu");
			this.ButtonNeu.Appearance.Options.UseTextOptions = true;
			this.ButtonNeu.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.ButtonNeu.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.ButtonNeu.Name = "ButtonNeu";
			this.ButtonNeu.UseVisualStyleBackColor = false;
			this.ButtonNeu.Click += new System.EventHandler(this.ButtonNeu_Click);
			//
			// ButtonFind
			//
			resources.ApplyResources(this.ButtonFind, "ButtonFind");
			this.ButtonFind.Appearance.Options.UseTextOptions = true;
			this.ButtonFind.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.ButtonFind.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.ButtonFind.Image = VELVORA.Ressource.Icons16.Search_16x16;
			this.ButtonFind.Name = "ButtonFind";
			this.ButtonFind.TabStop = false;
			this.ButtonFind.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ButtonFind.UseVisualStyleBackColor = false;
			this.ButtonFind.Click += new System.EventHandler(this.ButtonFind_Click);
			//
			// Suchtext
			//
			resources.ApplyResources(this.Suchtext, "Suchtext");
			this.Suchtext.Name = "Suchtext";
			this.Suchtext.TextChanged += new System.EventHandler(this.Suchtext_TextChanged);
			this.Suchtext.Leave += new System.EventHandler(this.Suchtext_Leave);
			//
			// AdressTree
			//
			resources.ApplyResources(this.AdressTree, "AdressTree");
			this.AdressTree.FullRowSelect = true;
			this.AdressTree.HideSelection = false;
			this.AdressTree.LabelEdit = true;
			this.AdressTree.Name = "AdressTree";
			this.AdressTree.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.AdressTree_BeforeLabelEdit);
			this.AdressTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.AdressTree_BeforeExpand);
			this.AdressTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.AdressTree_AfterSelect);
			this.AdressTree.DoubleClick += new System.EventHandler(this.AdressTree_DoubleClick);
			this.AdressTree.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AdressTree_KeyPress);
			this.AdressTree.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AdressTree_MouseMove);
			//
			// GBAdressSelektor
			//
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.AdressTree);
			this.Controls.Add(this.panel1);
			this.Name = "GBAdressSelektor";
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxArchiv.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void Suchtext_Leave(object sender, EventArgs e)
		{
			if (adresstreeLoading)
				return;
			try
			{
				adresstreeLoading = true;
				LoadIntoAdresstree();
			}
			finally
			{
				// Reset in finally so a failing query does not block every later search.
				adresstreeLoading = false;
			}
		}

		private void LoadIntoAdresstree()
		{
			// The tree and Value are cleared before the empty-text check, so an empty box clears
			// the result without querying.
			AdressTree.Nodes.Clear();
			Value = -1;
			// Focus moving onto ButtonNeu skips the search, so clicking New does not run a query
			// first.
			if (Suchtext.Text == null || Suchtext.Text.Length == 0 || this.ButtonNeu.Focused)
				return;

			ds.Clear();
			string sqlJoin = GBAdresse.createAdressJoinKlausel(Suchtext.Text);
			// Retargets the generated join from the table name to the alias a used inside makesql.
			sqlJoin = sqlJoin.Replace("GBAdresse.ID", "a.ID");
			string sql = makesql(sqlJoin);
			LogWriter.Trace(Logger, this, sql, null, "LoadIntoAdresstree");
			using (OleDbDataAdapter dataAdapter = GBDB.Instance.CreateDataAdapter(sql))
				dataAdapter.Fill(ds);

			// makesql selects TOP 1000, so 1000 rows means the cap was hit; the tree stays empty
			// and Value stays -1.
			if (ds.Tables[0].Rows.Count >= 1000)
			{
				MessageBox.Show(ml.ml_string(4184, "Die maximale Treffermenge von 1000 wurde erreicht!\r\n\r\nBitte verfeinern Sie die Suchkriterien für eine sinnvolle Ergebnismenge.\r\n"), ml.ml_string(2056, "Adressuche"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DataRowCollection rows = ds.Tables[0].Rows;
			createTreebyRows(rows);
            {
                Form f = FindForm();
                // With zero rows, createTreebyRows leaves the tree empty, and the accept button
                // stays ButtonFind.
                if (f != null && AdressTree.Nodes.Count > 0)
                {
                    f.AcceptButton = _buttonsave;
                    AdressTree.Focus();
                }
            }
        }

		private string makesql(string where)
		{
			AdressDataManager manager = new AdressDataManager();
			// Builds the group-by list from the name columns without the street column, prefixed
			// with the alias, e.g. "Kurzname,Firma" becomes "a.Kurzname,a.Firma".
			string AdressNameSelectColumns = manager.AdressNameColumns.Replace(manager.Strasse + " ", "");
			AdressNameSelectColumns = "a." + AdressNameSelectColumns.Replace(",", ",a.");
			AdressNameSelectColumns = AdressNameSelectColumns + ",a.ID,a.#Panrede,a.#Panrede#Panrede2,a.#Adresse#übergeordnet,a.Archiviert ";

			// The inner select swaps Firma for FirmaOhneLF aliased as Firma, so grouping and
			// ordering still use the name Firma. AnzahlKinder counts the left-joined child rows u.
			// {0} takes a join clause and {1} the condition.
			string sql = "Select TOP 1000 a.*, count (u.id) AnzahlKinder from (SELECT " + manager.AdressNameColumns.Replace("Firma,", manager.FirmaOhneLF + " as Firma,") + ",ID,#Panrede,#Panrede#Panrede2,#Adresse#übergeordnet,Archiviert from GBAdresse) a {0}left join GBAdresse u on a.ID=u.#Adresse#übergeordnet where {1} group by " + AdressNameSelectColumns + " order by isnull (a.Kurzname, isnull(cast(a.Firma as varchar(40)),a.Nachname)),a.Nachname, a.Vorname";

			string join = null;
			// An argument starting with "join" goes into {0} and the condition becomes "1=1".
			// Otherwise it is qualified, e.g. "ID=42" becomes "a.ID=42".
			if (where.StartsWith("join"))
			{
				join = where;
				where = String.Empty;
			}
			if (where.Length > 0)
				where = "a." + where;
			else
				where = "1=1";
			// Archived addresses are excluded unless the archive box is checked.
			if (CheckState.Checked != checkBoxArchiv.CheckState)
				where += " and a.Archiviert=0";
			// With Mitarbeiteradressen_sperren set, addresses referenced from gbmitarbeiter are
			// filtered out.
			if (GEObüroMain.meineRechte.Mitarbeiteradressen_sperren)
				where += " and a.ID not in (select #Adresse from gbmitarbeiter)";
			return String.Format(sql, join, where);
		}

		/// <summary>
		/// Places rows in passes: each pass adds rows without a parent, or whose parent node
		/// already exists, and defers the rest. Example: child C listed before parent P gives pass
		/// 1 creating P and deferring C, then pass 2 placing C under P.
		/// </summary>
		private void createTreebyRows(DataRowCollection rows)
		{
			AdressTree.Nodes.Clear();
			if (rows.Count == 0)
			{
				// The early return avoids ExpandAll and Nodes[0], which would fail on an empty
				// tree.
				MessageBox.Show(ml.ml_string(2064, "keine Adresse gefunden"));
				return;
			}
			AdressTree.BeginUpdate();
			try
			{
				List<DataRow> rowList = new List<DataRow>(rows.Cast<DataRow>());
				while (rowList.Count != 0)
				{
					List<DataRow> remainingRows = new List<DataRow>();
					bool created = false;
					foreach (DataRow row in rowList)
					{
						TreeNode parentNode = null;
						if (!row.IsNull("#Adresse#übergeordnet"))
						{
							// Each lookup walks every root's subtree with FindParent.
							foreach (TreeNode n in AdressTree.Nodes)
							{
								parentNode = FindParent(n, (int)row["#Adresse#übergeordnet"]);
								if (parentNode != null)
									break;
							}
							if (parentNode == null)
							{
								remainingRows.Add(row);
								continue;
							}
						}
						CreateNode(row, parentNode);
						created = true;
					}
					rowList = remainingRows;
					// A pass that adds nothing means the remaining parents are not among the rows.
					// Those rows become roots below.
					if (!created)
						break;
				}
				foreach (DataRow row in rowList)
					CreateNode(row, null);
				// Sort reorders nodes by label, replacing the SQL order.
				AdressTree.Sort();
			}
			finally
			{
				AdressTree.EndUpdate();
			}
			AdressTree.ExpandAll();
			// Selecting the first node raises AfterSelect, which sets Value to its ID.
			AdressTree.SelectedNode = AdressTree.Nodes[0];
		}

		TreeNode CreateNode(DataRow r, TreeNode parent)
		{
			return CreateNode(r, parent, -1);
		}
		/// <summary>
		/// A pos below 0 appends the node; otherwise it is inserted at that index. Colours: child
		/// red, archived child violet, archived root blue. The image depends on whether
		/// AnzahlKinder is 0.
		/// </summary>
		TreeNode CreateNode(DataRow r, TreeNode parent, int pos)
		{
			TreeNode newNode = new TreeNode();
			newNode.Tag = new AdressInfo(r);
			newNode.ImageIndex = r["AnzahlKinder"].Equals(0) ? einzeladresse : oberadresse;
			if (!r.IsNull("#Adresse#übergeordnet"))
			{
				newNode.ForeColor = System.Drawing.Color.Red;
				if (true.Equals(r["Archiviert"]))
					newNode.ForeColor = System.Drawing.Color.Violet;
			}
			else if (true.Equals(r["Archiviert"]))
				newNode.ForeColor = System.Drawing.Color.Blue;
			newNode.SelectedImageIndex = newNode.ImageIndex;
			AdressInfo info = (AdressInfo)newNode.Tag;
			if (parent == null)
			{
				// Root labels come from the row alone, child labels from the row and the parent's
				// row.
				newNode.Text = AdressDataManager.GetAdressName(info.Row, null);
				if (pos < 0)
					AdressTree.Nodes.Add(newNode);
				else
					AdressTree.Nodes.Insert(pos, newNode);
			}
			else
			{
				AdressInfo parentInfo = (AdressInfo)parent.Tag;
				newNode.Text = AdressDataManager.GetAdressName(info.Row, parentInfo.Row);
				if (pos < 0)
					parent.Nodes.Add(newNode);
				else
					parent.Nodes.Insert(pos, newNode);
			}
			return newNode;
		}

		/// <summary>
		/// Depth-first search that returns the first node whose AdressInfo ID matches, or null.
		/// </summary>
		TreeNode FindParent(TreeNode n, int parent)
		{
			if (n.Tag != null && ((AdressInfo)n.Tag).ID == parent)
				return n;
			foreach (TreeNode sn in n.Nodes)
			{
				TreeNode res = FindParent(sn, parent);
				if (res != null)
					return res;
			}
			return null;
		}

		public void Reset()
		{
			Suchtext.ResetText();
			AdressTree.Nodes.Clear();
			Value = -1;
		}

		#region custom events
		protected override void OnGotFocus(EventArgs e)
		{
			Suchtext.Focus();
			// Passes null arguments, so the call only makes ButtonFind the accept button.
			Suchtext_TextChanged(null, null);
		}
		private void ButtonFind_Click(object sender, System.EventArgs e)
		{
			Suchtext_Leave(null, null);
		}
		private void Suchtext_TextChanged(object sender, System.EventArgs e)
		{
			// Enter in the search box then runs the search through ButtonFind.
			FindForm().AcceptButton = ButtonFind;
		}

		private void AdressTree_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.TreeNode hit = AdressTree.GetNodeAt(e.X, e.Y);
			// A hand cursor shows over the selected node only.
			bool isSelected = hit != null && hit == AdressTree.SelectedNode;
			AdressTree.Cursor = isSelected ? System.Windows.Forms.Cursors.Hand : System.Windows.Forms.Cursors.Default;
		}
		private void AdressTree_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			System.Windows.Forms.TreeNode parent = e.Node;
			// A first child that already carries AdressInfo means the children are loaded.
			// Otherwise that first child is removed and the children are fetched into table 0.
			if (parent.Nodes[0].Tag is AdressInfo)
				return;
			parent.Nodes.RemoveAt(0);
			DataRow[] childrow = null;
			using (OleDbDataAdapter dataAdapter = GBDB.Instance.CreateDataAdapter(makesql("#Adresse#übergeordnet=" + ((AdressInfo)parent.Tag).ID)))
				dataAdapter.Fill(ds.Tables[0]);
			// Select filters the whole accumulated table for this parent ID.
			childrow = ds.Tables[0].Select("#Adresse#übergeordnet=" + ((AdressInfo)parent.Tag).ID);
			for (int i = 0; i < childrow.Length; i++)
			{
				System.Data.DataRow r = childrow[i];
				CreateNode(r, parent);
			}
		}

		private void AdressTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			System.Windows.Forms.TreeNode n = AdressTree.SelectedNode;
			Value = (n == null) ? -1 : ((AdressInfo)n.Tag).ID;
		}

		private void AdressTree_BeforeLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			// Every label edit is cancelled and turned into opening the address.
			e.CancelEdit = true;
			AdressTree_DoubleClick(sender, EventArgs.Empty);
		}
		private void AdressTree_DoubleClick(object sender, EventArgs e)
		{
			TreeNode nd = AdressTree.SelectedNode;
			if (nd != null)
				openAdressDialog(((AdressInfo)nd.Tag).ID);
		}
		private void AdressTree_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
				AdressTree_DoubleClick(sender, EventArgs.Empty);
		}

		private void ButtonNeu_Click(object sender, System.EventArgs e)
		{
			openAdressDialog(-1);
		}
		#endregion

		private void openAdressDialog(int id)
		{
			// Unhooks the previous form, so only the newest detail form reports its closing.
			if (adressenForm != null)
				adressenForm.Closing -= new System.ComponentModel.CancelEventHandler(Adresse_Closing);
			adressenForm = FormDetail.CreateFormDetail("Adresse", null);
			adressenForm.Closing += new System.ComponentModel.CancelEventHandler(Adresse_Closing);
			// -1 starts a new address through OnNeu. Other IDs open the address as an MDI form.
			if (id == -1)
			{
				adressenForm.ObjektController.OnNeu();
				return;
			}
			GEObüroMain.gbform.ShowMdiForm("Adresse", id);
		}
		private void Adresse_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Acts only when the close is not cancelled; the tree is rebuilt around the form's
			// current element.
			if (!e.Cancel)
			{
				adressenForm.Closing -= new System.ComponentModel.CancelEventHandler(Adresse_Closing);
                GBAdresse adresse = (GBAdresse)adressenForm.ObjektControl;
				if (adresse.CurrentElem != null)
					showNodebyID(adresse.CurrentElem.ElementId);
				adressenForm = null;
			}
		}

		private void showNodebyID(string AdressID)
		{
			DataTable nd = new DataTable();
			// Runs a single-ID query through makesql, so the archive and employee filters still
			// apply. It fills a fresh table, not ds.
			using (OleDbDataAdapter dataAdapter = GBDB.Instance.CreateDataAdapter(makesql("ID=" + AdressID)))
				dataAdapter.Fill(nd);
			DataRowCollection rows = nd.Rows;
			createTreebyRows(rows);
			Control ctrl = AdressTree;
			// Moves focus to the next tab-stop control after the tree, skipping controls with
			// TabStop false.
			do
				ctrl = FindForm().GetNextControl(ctrl, true);
			while (ctrl != null && !ctrl.TabStop);
			if (ctrl != null)
				ctrl.Focus();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			// Unhooks Adresse_Closing, so a detail form closing later does not call into this
			// control.
			if (adressenForm != null)
			{
				adressenForm.Closing -= new System.ComponentModel.CancelEventHandler(Adresse_Closing);
				adressenForm = null;
			}
		}
	}
}
