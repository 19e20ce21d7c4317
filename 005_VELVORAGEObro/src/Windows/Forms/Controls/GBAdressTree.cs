/*
 * Shows the address hierarchy around one address as a tree. SetSelect loads the whole family of
 * the requested address, from its topmost ancestor downward, with one recursive SQL query.
 * BuildNodes turns the rows into nodes whose Tag holds the DataRow, and SetNodeText names and
 * alphabetically sorts them per level. Context-menu and drag-and-drop actions rewrite an address's
 * #Adresse#übergeordnet link or copy an address in the database, then clear the tree and select
 * again so it is rebuilt. The user's address access rights decide which menu items appear and
 * whether dragging is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Components;
using Icons16 = VELVORA.Ressource.Icons16;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBAdressTree : ContextMenuItemTree
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Index 0 (Stammadresse icon) is given to nodes that have children; index 1 (contact icon)
		/// is the default set in CreateNodesFor.
		/// </summary>
		private readonly ImageList imageList;
		/// <summary>
		/// Node found by the last SetSelect; treeView1_MouseUp applies it again when the first
		/// selection attempt did not take.
		/// </summary>
		private TreeNode active;
		private readonly IUserCommunicator userCommunicator;
		private AdressDataManager adressDataManager;
		/// <summary>
		/// Kept so ContextMenu_Popup can hide it for top-level nodes; stays null when the user
		/// lacks the save right.
		/// </summary>
		private MenuItem stammadresseItem;

		public GBAdressTree()
		{
			InitializeComponent();
			// In design mode none of the runtime fields are created, so imageList,
			// userCommunicator and adressDataManager stay null.
			if (!Designer.DesignMode)
			{
				adressDataManager = new AdressDataManager();
				this.AutoScroll = true;

				this.imageList = new ImageList();
				this.imageList.Images.AddRange(new Bitmap[]{
					Icons16.Stammadresse_16x16, Icons16.Contact_16x16
				});

				this.userCommunicator = Core.Forms.CoreFactory.CreateUserCommunicator(null);

				// AdressNode is also the type OnDragDrop looks for in dragged data.
				this.nodeType = typeof(AdressNode);
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose(); 
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			SuspendLayout();
			((TreeView)this.treeView1).LineColor = Color.Black;
			this.Name = "GBAdressTree";

			ResumeLayout(false);
		}

		/// <summary>
		/// Alle Unteradressadressen zu einer gegebenen adressId zurückgeben
		/// </summary>
		/// <param name="id">übergeordnete Adresse</param>
		/// <returns></returns>
		public int[] GetSubIDs(string id)
		{
			// Local variable shadowing the field; the ID is matched as text anywhere in the tree.
			TreeNode active = FindNode(this.treeView1.Nodes, id);
			List<int> list = new List<int>();

			if (active != null)
			{
				fillListWithSubIds(list, active);
			}

			return list.ToArray();
		}

		/// <summary>
		/// Alle Adressadressen zu der gewählten AdressId zurückgeben
		/// </summary>
		/// <returns></returns>
		public int[] GetSubIDs()
		{
			List<int> list = new List<int>();

			if (this.treeView1.SelectedNode != null)
			{
				fillListWithSubIds(list, treeView1.SelectedNode);
			}

			return list.ToArray();
		}

		/// <summary>
		/// Depth first, each child's descendants are added before the child itself, and the
		/// starting node is never added. Example: A with child B with child C gives [C, B] for A.
		/// </summary>
		private void fillListWithSubIds(List<int> list, TreeNode node)
		{
			if (node.Nodes.Count > 0)
			{
				foreach (TreeNode subnode in node.Nodes)
				{
					fillListWithSubIds(list, subnode);

					// Every subnode Tag must be a DataRow whose ID column holds a boxed int, or
					// the casts throw.
					DataRow row = (DataRow)subnode.Tag;
						
					list.Add((int)row["ID"]);
				}	// foreach
			}
		}

		/// <summary>
		/// markiert in der control den gewünschten Eintrag
		/// </summary>
		/// <param name="e"></param>
		public override void SetSelect(SelectEventArgs e)
		{
			// Dragging is possible only when the user may save addresses.
			this.enableDragDrop = GEObüroMain.getZugriffsRecht("Adresse", true).Speichern.Erlaubt;
			intern = true;

			this.active = FindNode(this.treeView1.Nodes, e.ElementId);
			// If the address is not in the current tree, its family is loaded from the database
			// and the search is repeated.
			if (this.active == null)
			{
				this.CreateNodesFor(e.ElementId);
				this.active = FindNode(this.treeView1.Nodes, e.ElementId);
			}
			if (this.active != null)
			{
				this.treeView1.SelectedNode = this.active;
				// If the assignment did not take, a one-shot MouseUp handler applies the node
				// later; removing before adding keeps a single subscription.
				if (this.treeView1.SelectedNode == null)
				{
					((Control)this.treeView1).MouseUp -= new MouseEventHandler(treeView1_MouseUp);
					((Control)this.treeView1).MouseUp += new MouseEventHandler(treeView1_MouseUp);
				}
			}

			expandSelectedNode();
			intern = false;
		}

		private void treeView1_MouseUp(object sender, MouseEventArgs e)
		{
			((Control)this.treeView1).MouseUp -= new MouseEventHandler(treeView1_MouseUp);
			if (this.active != null) this.treeView1.SelectedNode = this.active;
		}

		public void Reload()
		{
			int id;
			// A non-numeric form ID leaves the tree unchanged.
			if (int.TryParse(FormDetail.ID, out id))
				this.Reload(id);
		}

		private void Reload(int id)
		{
			this.ClearNodes();
			// -1 stands for no address, so the tree stays empty.
			if (id != -1)
			{
				SelectEventArgs e = new SelectEventArgs("Adresse", id);
				SetSelect(e);
			}
		}

		/// <summary>
		/// Diese Methode wird von der Basisklasse aufgerufen, wenn die Tab-Seite angezeigt wird.
		/// </summary>
		protected override void Requery()
		{
			this.Reload();
		}

		/// <summary>
		/// Diese Methode wird von der Basisklasse aufgerufen.
		/// Sie soll es ermöglichen daß unspeicherte Elemente gelöscht werden bzw. bereits gelöschte wieder
		/// rückgängig gemacht werden.
		/// </summary>
		public override void Reset()
		{
			// Clearing is enough here because the next SetSelect reloads the family from the
			// database.
			ClearNodes();
		}

		/// <summary>
		/// Diese Methode wird von der Basisklasse aufgerufen, wenn die Seite geschlossen wird mit speicher_aendern.
		/// </summary>
		public override void SaveChanges()
		{
			ClearNodes();
		}

		/// <summary>
		/// Diese Methode liefert den entsprechenden TreeNode zur Auswahl.
		/// </summary>
		/// <param name="nodes"></param>
		/// <param name="ID"></param>
		/// <returns></returns>
		private TreeNode FindNode(TreeNodeCollection nodes, string ID)
		{
			// Pre-order depth-first search comparing the ID column as text; returns the first
			// match or null.
			TreeNode node = null;
			foreach(TreeNode subnode in nodes)
			{
				DataRow dr = subnode.Tag as DataRow;
				if (dr != null && dr["ID"].ToString() == ID)
				{
					node = subnode;
					break;
				}
				else
				{
					node = FindNode(subnode.Nodes, ID);
					if (node != null) break;
				}
			}
			return node;
		}

		/// <summary>
		/// Erzeugt die Baumelemente der TreeView
		/// </summary>
		private void CreateNodesFor(string adressId)
		{
			try
			{
				this.treeView1.BeginUpdate();
				// The adapter is created once and reused; the table is emptied between loads so
				// rows of an earlier family do not remain.
				if (this.da == null)
				{
					this.da = GBDB.Instance.CreateDataAdapter("");
				}
				if (this.dt == null)
					this.dt = new DataTable();
				else
					dt.Clear();
				((TreeView)this.treeView1).ImageList = this.imageList;
				((TreeView)this.treeView1).ImageIndex = this.treeView1.SelectedImageIndex = 1;
				((Control)this.treeView1).Cursor = Cursors.Hand;

				((TreeView)this.treeView1).ShowNodeToolTips = false;

				this.ClearNodes();
				// "-1" skips the query and leaves the tree empty.
				if (adressId != "-1")
				{
					FillDataTable(adressId);

					this.BuildNodes();
					// Texts are set after all nodes exist because each name is built from the
					// node's row together with its parent's row.
					this.SetNodeText(((TreeView)this.treeView1).Nodes, null);
				}
			}
			finally
			{
				this.treeView1.EndUpdate();
			}
		}

		protected override string GetSelect(string id)
		{
			string where = GetWhere();

			int adressId;
			// An unparsable id leaves adressId at 0.
			int.TryParse(id, out adressId);

			const string strSQL = @"
DECLARE @rootId INT;
DECLARE @adressId int={0};

;WITH AdressRootCTE AS
(
    SELECT 
        c.ID, c.#Adresse#übergeordnet
        FROM GBAdresse c WITH (NOLOCK)
        WHERE c.ID=@adressId
    UNION ALL
        SELECT 
        s.ID, s.#Adresse#übergeordnet
        FROM AdressRootCTE t
        INNER JOIN GBAdresse s ON s.ID =t.#Adresse#übergeordnet
)

SELECT @rootId=ID
FROM AdressRootCTE
where #Adresse#übergeordnet is null;

;with AdressTreeCTE(RootId,#Übergeordnet, #Adresse, Sort) as  (  

select @rootId, NULL, @rootId, 1

UNION all

SELECT d.RootId, a.#Adresse#übergeordnet, a.ID, d.Sort+1
FROM gbadresse a WITH (NOLOCK)
INNER JOIN AdressTreeCTE d ON a.#adresse#übergeordnet = d.#adresse  
)  

Select
	GBAdresse.ID, Kurzname,
	{1} as Firma,
	Abteilung,
	#Panrede, Vorname, Nachname,
	#Panrede#Panrede2, Vorname2, Nachname2,
	GBFunktion.Name Funktion,
	{2} Strasse,
	PLZ+' '+Ort as Ort,
	#Adresse#übergeordnet,
	archiviert
from GBAdresse
join AdressTreeCTE on AdressTreeCTE.#Adresse = GBAdresse.ID
left join GBFunktion on #Funktion=GBFunktion.ID
{3}
Order by AdressTreeCTE.Sort;
";

			// {1} and {2} are column expressions taken from adressDataManager, {3} is the WHERE
			// clause from GetWhere.
			return string.Format(strSQL, adressId, adressDataManager.FirmaOhneLF, adressDataManager.Strasse, where);
		}

		/// <summary>
		/// Joins the active filters with AND and returns an empty string when none applies. Example
		/// with both active: WHERE GBAdresse.ID not in (...) AND GBAdresse.archiviert=0. A
		/// filtered-out parent makes its children appear as top-level nodes in BuildNodes.
		/// </summary>
		private string GetWhere()
		{
			List<string> conditions = new List<string>();
			if (GEObüroMain.meineRechte.Mitarbeiteradressen_sperren) conditions.Add("GBAdresse.ID not in (select #Adresse from gbmitarbeiter)");
			if (IsNurLaufendeEinträgeAktiv()) conditions.Add("GBAdresse.archiviert=0");

			if (conditions.Count == 0)
				return string.Empty;

			return $"WHERE {String.Join(" AND ", conditions)}";
		}

		bool IsNurLaufendeEinträgeAktiv()
		{
			// Requires the hosting form to be a FormDetail whose AuswahlCombo is a
			// GBComboBoxAdresse; otherwise the casts throw.
			return ((GBComboBoxAdresse)((FormDetail)FindForm()).AuswahlCombo).IsNurLaufendeEinträgeAktiv();
		}

		private void FillDataTable(string adressId)
		{
			this.FillDataTable(adressId, "GBAdresse");
		}

		/// <summary>
		/// Build the Tree Nodes in the data table
		/// </summary>
		private void BuildNodes()
		{
			// Rows arrive parent-first, so each row's parent node, if loaded, already exists; a
			// row whose parent is not found becomes a top-level node. Node Name holds the ID as
			// text, which AdressNode uses for its tooltip.
			foreach (DataRow dataRow in this.dt.Rows)
			{
				AdressNode node = new AdressNode();
				node.Name = dataRow["ID"].ToString();
				node.Tag = dataRow;
				node.ToolTipText = " ";

				// Only a true archiviert value turns the node blue; false or DBNull keep the
				// default color.
				if (true.Equals(dataRow["archiviert"]))
					node.ForeColor = Color.Blue;

				object parent = dataRow["#Adresse#übergeordnet"];
				// A null parent becomes an empty string, which matches no node, so the root goes
				// to the top level.
				TreeNode fnode = FindNode(((TreeView)this.treeView1).Nodes, parent.ToString());

				if (fnode != null)
				{
					fnode.Nodes.Add(node);
					fnode.ImageIndex = 0;
					fnode.SelectedImageIndex = 0;
				}
				else
				{
					((TreeView)this.treeView1).Nodes.Add(node);
				}
			}
		}

		/// <summary>
		/// Recursive: each node's text comes from its row and its parent's row, then the level is
		/// sorted once all its texts are set.
		/// </summary>
		private void SetNodeText(TreeNodeCollection nodes, DataRow parent)
		{
			foreach(TreeNode node in nodes)
			{
				DataRow dr = node.Tag as DataRow;
				if (dr != null) node.Text = AdressDataManager.GetAdressName(dr, parent);
				SetNodeText(node.Nodes, dr);
			}
			SortNodes(nodes);
		}

		/// <summary>
		/// Orders nodes by Text using the culture-sensitive, case-sensitive string.Compare.
		/// </summary>
		public class NodeComparer: IComparer, IComparer<TreeNode>
		{
			public int Compare(object a, object b)
			{
				TreeNode aTreeNode = (TreeNode)a;
				TreeNode bTreeNode = (TreeNode)b;

				return Compare(aTreeNode, bTreeNode);
			}
			public int Compare(TreeNode aTreeNode, TreeNode bTreeNode)
			{
				return string.Compare(aTreeNode.Text, bTreeNode.Text);
			}
		}

		/// <summary>
		/// Levels with zero or one node are left alone; otherwise a sorted copy replaces the
		/// collection's contents.
		/// </summary>
		private void SortNodes(TreeNodeCollection nodes)
		{
			if (nodes.Count > 1)
			{
				List<TreeNode> sortList = new List<TreeNode>(nodes.OfType<TreeNode>());

				NodeComparer comparer = new NodeComparer ();
				sortList.Sort (comparer);

				var sortarray = sortList.ToArray();
				nodes.Clear();
				nodes.AddRange(sortarray);
			}
		}

		/// <summary>
		/// Appends items to the newly set menu: the three hierarchy items only with the save right,
		/// the delete item only with the delete right.
		/// </summary>
		protected override void OnContextMenuChanged(EventArgs e)
		{
			base.OnContextMenuChanged(e);
			GBZugriffsrecht zugriffsRecht = GEObüroMain.getZugriffsRecht("Adresse", true);
			if (zugriffsRecht.Speichern != null && zugriffsRecht.Speichern.Erlaubt)
			{
				this.stammadresseItem = CreateMenuItem(ml.ml_string(2069, "als Stammadresse"), Icons16.Als_Stammadresse_16x16, menuStammAdresse_Click);
				this.ContextMenu.MenuItems.AddRange(new MenuItem[]
				{
					CreateMenuItem(ml.ml_string(2076, "neue Unteradresse"), Icons16.neue_Unteradresse_16x16, this.menuNeuUnteradresse_Click),
					stammadresseItem,
					CreateMenuItem(ml.ml_string(2082, "als Unteradresse von..."), Icons16.Als_Unteradresse_16x16, this.menuUnteradresseVon_Click)
				});
			}

			// "-" creates a separator line between the correspondence item and the clipboard
			// items.
			MenuItem connectItem = MenuItemFactory.CreateContextMenuItem("-");

			this.ContextMenu.MenuItems.AddRange(new MenuItem[]
			{
				CreateMenuItem(ml.ml_string(1179, "Adress-Schriftverkehr"), Icons16.Adress_Schriftverkehr_16x16, this.menuSchriftverkehr_Click),
				connectItem,
				CreateMenuItem(ml.ml_string(2090, "in Zwischenablage kopieren"), Icons16.Copy_16x16, this.menuZwischenablageKopieren_Click),
				CreateMenuItem(ml.ml_string(2093, "aus Zwischenablage einfügen"), Icons16.Paste_16x16, this.menuZwischenablageEinfuegen_Click)
			});

			if (zugriffsRecht.Löschen != null && zugriffsRecht.Löschen.Erlaubt)
			{
				this.ContextMenu.MenuItems.Add(DeleteItem);
			}
		}

		private ContextMenuItem CreateMenuItem(string text, Bitmap image, Action<object, EventArgs> ClickAction)
		{
			return new ContextMenuItem(text, image, Shortcut.None, (sender, e) => ClickAction(sender, e));
		}

		/// <summary>
		/// Every item is disabled when the right-click hit no node. The clicked node becomes the
		/// selection, which menuNeuUnteradresse reads. "als Stammadresse" is hidden for top-level
		/// nodes, which already have no parent.
		/// </summary>
		protected override void ContextMenu_Popup(object sender, EventArgs e)
		{
			base.ContextMenu_Popup(sender, e);
			bool ready = currentClickedNode != null;
			foreach (MenuItem mi in this.ContextMenu.MenuItems) mi.Enabled = ready;
			((TreeView)this.treeView1).SelectedNode = currentClickedNode;
			if (currentClickedNode != null && stammadresseItem != null) stammadresseItem.Visible = currentClickedNode.Parent != null;
		}

		/// <summary>
		/// In one transaction, copies the selected address as a new row whose parent is the source
		/// (copying 12 gives #Adresse#übergeordnet = 12), with archiviert 0, the current user and
		/// time. It then copies the communication rows, optionally the list memberships, and the
		/// first user-data row. Finally it raises selection of the new ID.
		/// </summary>
		private void menuNeuUnteradresse_Click(object sender, EventArgs e)
		{
			string id = ((DataRow)((TreeView)this.treeView1).SelectedNode.Tag)["ID"].ToString();
			object newId = null;
			GBDB.Instance.BeginTransaction();
			try
			{
				OleDbCommand command = GBDB.Instance.CreateCommand(@"
					insert into gbadresse (Briefanrede, Anrede, #PAnrede, #Titel, Vorname, Nachname, #PAnrede#PAnrede2
						, #Titel#Titel2, Vorname2, Nachname2, Firma, Abteilung, Strasse,Hausnr, PLZ, Ort,#Bundesland,#Land
						, Kundennummer, Postfach, PostfachPLZ, PostfachOrt, dauernd, #Benutzer_#angelegt, Datum_angelegt
						, archiviert, #Adresse#übergeordnet, #Konto) 
					select Briefanrede,Anrede, #PAnrede, #Titel, Vorname, Nachname, #PAnrede#PAnrede2
						, #Titel#Titel2, Vorname2, Nachname2, Firma, Abteilung, Strasse,Hausnr, PLZ, Ort,#Bundesland,#Land
						, Kundennummer, Postfach, PostfachPLZ, PostfachOrt, dauernd, ?,?, 0 ,id,#Konto
					from gbadresse where id=" + Convert.ToInt32(id) + "; select coalesce(Scope_Identity(),@@IDENTITY);"
				);
				// OleDb placeholders are positional, so the user ID fills #Benutzer_#angelegt and
				// the time fills Datum_angelegt, in this order.
				command.Parameters.Add(GBDB.Instance.CreateParameter(GBForm.UserID));
				command.Parameters.Add(GBDB.Instance.CreateParameter(DateTime.Now));

				// The scalar is the result of the trailing select, the new row's identity.
				newId = command.ExecuteScalar();
				// The later commands reuse this object with values formatted into the text, so the
				// two parameters must go.
				command.Parameters.Clear();

				command.CommandText = string.Format(@"INSERT into gbadressekommunikation (#adresse,typ,name, wert,_wert,sortierung) SELECT {0},typ,name, wert,_wert, sortierung from gbadressekommunikation where #adresse={1}", Convert.ToInt32(newId), Convert.ToInt32(id));
				command.ExecuteNonQuery();

				if (GEObüroMain.GBEinstellungen.AdresslistenzuordnungÜbernehmen)
				{
					command.CommandText = string.Format(@"INSERT into gbadresseAdressliste (#adressliste,#adresse) SELECT #adressliste,{0} from gbadresseAdressliste where #adresse={1}", Convert.ToInt32(newId), Convert.ToInt32(id));
					command.ExecuteNonQuery();
				}

				//Benutzerdaten kopieren
				string selectUserdatenSql = $"SELECT * from GBAdresseUserdaten WHERE _#adresse={Convert.ToInt32(id)}";
				using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(selectUserdatenSql, (ada)=>new CommandBuilder(ada, true)))
				{
					DataTable table = new DataTable();
					adapter.Fill(table);
					// Only the first user-data row is copied; _#Adresse points to the new address,
					// and the CommandBuilder supplies the insert run by Update.
					if (table.Rows.Count > 0)
					{
						DataRow source = table.Rows[0];
						DataRow row = table.NewRow();
						foreach (DataColumn c in table.Columns)
						{
							if (c.ColumnName == "_#Adresse")
							{
								row[c] = newId;
								continue;
							}

							row[c] = source[c];
						}
						table.Rows.Add(row);
						adapter.Update(table);
					}
				}

				GBDB.Instance.CommitTransaction();
			}
			finally
			{
				GBDB.Instance.RollbackTransaction();
			}
			// Selection is raised only when an ID came back.
			if (newId != null)
				this.OnSelected(new SelectEventArgs("Adresse", newId.ToString()));
		}

		/// <summary>
		/// Clears the clicked address's parent link, making it the top of its own tree, then
		/// reloads showing it. Needs a parent node, which the popup ensures by hiding the item for
		/// top-level nodes.
		/// </summary>
		private void menuStammAdresse_Click(object sender, EventArgs e)
		{
			string id = ((DataRow)this.currentClickedNode.Tag)["ID"].ToString();
			string parentId = ((DataRow)this.currentClickedNode.Parent.Tag)["ID"].ToString();
			GBDB.Instance.BeginTransaction();
			try
			{
				string where = "update gbadresse set #Adresse#übergeordnet = null where id=" + Convert.ToInt32(id);
				OleDbCommand command = GBDB.Instance.CreateCommand(where);
				command.ExecuteNonQuery();
				GBDB.Instance.CommitTransaction();
			}
			finally
			{
				GBDB.Instance.RollbackTransaction();
			}
			this.ClearNodes();
			this.SetSelect(new SelectEventArgs("Adresse", id));
		}

		private void menuUnteradresseVon_Click(object sender, EventArgs e)
		{
			string id;
			string parentId = null;
			id = ((DataRow)this.currentClickedNode.Tag)["ID"].ToString();
			if (this.currentClickedNode.Parent != null)
				parentId = ((DataRow)this.currentClickedNode.Parent.Tag)["ID"].ToString();

			// Example: node 5 with children 8 and 9 gives ",5,8,9", trimmed to "5,8,9", so the
			// combo filter becomes ID not in (5,8,9).
			string subIds = getSubIDs(currentClickedNode).Substring(1);

			GBComboBoxAdresse comboBox = new GBComboBoxAdresse()
			{
				Dock = DockStyle.Fill,
				TabIndex = 0,
				ForceNurLaufendeEinträge = false,
				Filter = "ID not in (" + subIds + ")"
			};

			ComboBoxProvider provider = new ComboBoxProvider(comboBox);

			var title = ml.ml_string(2102, "Übergeordnete Adresse auswählen");

			// If one of the excluded IDs is entered anyway, the user is told and the value is
			// reset.
			provider.EditChanged += (_, __) =>
			{
				if (subIds.Split(',').Contains(provider.Value?.ToString()))
				{
					userCommunicator.Info(title, "Adressen dürfen nicht Unteradresse einer ihrer Unteradressen sein.");
					provider.Value = default;
				}
			};

			var parentAdresseId = XtraControlBox<int?>.Show(this.FindForm(), title, ml.ml_string(694, "Adresse:"), provider, false);
			// Null means no address came back from the dialog, and nothing is changed.
			if (parentAdresseId != null)
			{
				moveAdresse(id, parentId, parentAdresseId.ToString());
				ClearNodes();
				SetSelect(new SelectEventArgs("Adresse", id));
			}
		}

		#region Drag und Drop
		/// <summary>
		/// Walks from the selected node to the root and joins the IDs, selected one first. Example:
		/// C under B under A gives "C,B,A"; empty when nothing is selected.
		/// </summary>
		public string GetSuperIDs()
		{
			const string separator = ",";
			StringBuilder builder = new StringBuilder();
			var node = this.SelectedNode;

			while (node != null)
			{
				DataRow dr = node.Tag as DataRow;
				if (builder.Length > 0) builder.Append(separator);
				builder.Append(dr["ID"]);
				node = node.Parent;
			}

			return builder.ToString();
		}

		/// <summary>
		/// Pre-order list of the node's and all descendants' IDs, each preceded by a comma.
		/// </summary>
		private string getSubIDs(TreeNode n)
		{
			string result = "," + ((DataRow)n.Tag)["ID"] ?? string.Empty;
			foreach (TreeNode sn in n.Nodes)
				result += getSubIDs(sn);
			return result;
		}

		private void menuSchriftverkehr_Click(object sender, EventArgs e)
		{
			string id = ((DataRow)(this.currentClickedNode.Tag)) ["ID"].ToString();
			GEObüroMain.gbform.ShowMdiForm("AdressSchriftverkehr", id);
		}

		/// <summary>
		/// Diese Methode überprüft, ob bei dem Drag&Drop-Vorgang der Zielknoten dargestellt
		/// und welches Verschiebesymbol gezeigt wird.
		/// </summary>
		/// <param name="dropOverNode"></param>
		/// <param name="e"></param>
		protected override void OnDragOver(TreeNode dropOverNode, DragEventArgs e)
		{
			// Dropped row arrays may move onto any node except the selected one; empty space
			// refuses them, and other data goes to the base class.
			if (e.Data.GetDataPresent(typeof(DataRow[])))
			{
				if (dropOverNode == null || dropOverNode == ((TreeView)this.treeView1).SelectedNode)
				{
					e.Effect = DragDropEffects.None;
				}
				else
				{
					e.Effect = DragDropEffects.Move;
				}
			}
			else base.OnDragOver(dropOverNode, e);
		}

		/// <summary>
		/// A dragged AdressNode is reparented in the database; dropping on empty space passes a
		/// null target, making the address top-level. Row arrays get their #Adresse column set only
		/// in memory.
		/// </summary>
		protected override bool OnDragDrop(TreeNode dropOverNode, IDataObject dropData)
		{
			bool result = false;
			object dropOverID = NodeID(dropOverNode);

			if (dropData.GetDataPresent(typeof(AdressNode)))
			{
				AdressNode sourceNode = (AdressNode)dropData.GetData(typeof(AdressNode));
				object sourceID = NodeID(sourceNode);
				object parentalt = NodeID(sourceNode.Parent);
				result = moveAdresse(sourceID, parentalt, dropOverID);
			}
			else if (dropData.GetDataPresent(typeof(DataRow[])) && dropOverID != null)
			{
				DataRow[] sourceRow = (DataRow[])dropData.GetData(typeof(DataRow[]));
				// Only the first row's table is checked for the column.
				if (sourceRow[0].Table.Columns.Contains("#Adresse"))
				{
					foreach (DataRow row in sourceRow) row["#Adresse"] = dropOverID;
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the ID as text, or null for no node or a non-DataRow tag; text keeps the Equals
		/// check in moveAdresse between equal types.
		/// </summary>
		protected override object NodeID(TreeNode n)
		{
			if (n != null)
			{
				DataRow tag = n.Tag as DataRow;
				if (tag != null) return tag["ID"].ToString();
			}
			return null;
		}

		/// <summary>
		/// Refuses to make an address its own parent, writes the literal null when no new parent is
		/// given, and returns false after rolling back a failed update.
		/// </summary>
		private bool moveAdresse(object id, object parentalt, object parentneu)
		{
			bool result = false;
			if (id.Equals(parentneu))
			{
				MessageBox.Show(ml.ml_string(2111, "Adresse kann nicht sich selbst zugeordnet werden"));
			}
			else
			{
				GBDB.Instance.BeginTransaction();
				try
				{
					OleDbCommand command = GBDB.Instance.CreateCommand("");
					object value = parentneu == null ? (object)"null" : Convert.ToInt32(parentneu);
					command.CommandText = "update gbadresse set #Adresse#übergeordnet=" + value + " where id=" + Convert.ToInt32(id);
					command.ExecuteNonQuery();

					GBDB.Instance.CommitTransaction();
					result = true;
				}
				catch
				{
					GBDB.Instance.RollbackTransaction();
				}
			}
			return result;
		}
		#endregion
		/// <summary>
		/// Tooltip comes from a temporary GBComboBoxAdresse set to the node's ID, disposed right
		/// after; Name must hold an integer, as BuildNodes sets it.
		/// </summary>
		private class AdressNode : TreeNode, IToolTipData
		{
			public string GetToolTipText(Point pt)
			{
				GBComboBoxAdresse comboBox = new GBComboBoxAdresse()
				{
					SelectedValue = Convert.ToInt32(this.Name)
				};

				string result = comboBox.GetToolTipText(pt);
				comboBox.Dispose();
				return result;
			}

			public Size GetSize(Point pt)
			{
				throw new NotSupportedException();
			}
		}

		public TreeNode SelectedNode
		{ 
			get{ return treeView1.SelectedNode; } 
		}

		/// <summary>
		/// Only an int ID is handed to the selection combo's clipboard method; any other value does
		/// nothing.
		/// </summary>
		private void menuZwischenablageKopieren_Click(object sender, EventArgs e)
		{
			object id=((DataRow)(this.currentClickedNode.Tag))["ID"];
			if(id is int)
				((GBComboBoxAdresse)((FormDetail)this.FindForm()).AuswahlCombo).SetClipboardAdresse((int)id);

		}
		private void menuZwischenablageEinfuegen_Click(object sender, EventArgs e)
		{
			// Sends Ctrl+V to whichever control has focus.
			SendKeys.SendWait("^v");

		}
	}
}
