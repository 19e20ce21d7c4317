/*
 * Shows an order hierarchy as a tree: an optional project node at the top, then main orders,
 * sub-orders and sections, all loaded by one SQL batch that first climbs from the requested order
 * to its root and then descends through every descendant. SetSelect is the entry point; it
 * rebuilds the nodes when the requested ID has no node or a filter change has set mustRequery,
 * then selects the matching node. A node's kind is encoded in its ImageIndex (-1 order, 0 project,
 * 4 section), and its Tag holds either the result DataRow or a converted project value. The menu,
 * drag and drop and the ID lookups all branch on these two properties. Renames, moves and
 * reparenting write straight to the database and then rebuild the tree through Requery.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.AuftragAdresse.Behaviors;
using VELVORA.GEObüro.BwEnaioREST;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.EF;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Schriftverkehr;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.Ressource;
using AbrechnungsmoduleBase = VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBAuftragTree : ContextMenuItemTree
    {

        /// <summary>
        /// The enum values equal the ImageIndex given to each node kind, so a node's ImageIndex can
        /// be cast directly. Order nodes keep the TreeNode default of -1, which makes the tree-wide
        /// default images 2 and 3 show for them.
        /// </summary>
        private enum NodeType
        {
            Projekt = 0,
            Auftrag = -1,
            Abschnitt = 4
        }
        #region class Auftrag

        /// <summary>
        /// Wraps one order ID, which stays -1 unless the constructor sets it; the attribute allows
        /// instances to be serialized.
        /// </summary>
        [Serializable]
        public class Auftrag
        {
            public int ID { get => id; }
            private int id = -1;
            public Auftrag(int id)
            {
                this.id = id;
            }
        }

        #endregion

        #region AuftragNode

        /// <summary>
        /// Node type used for every order and section row; nodeType is set to it in the
        /// constructor, and OnDragOver and OnDragDrop test drag data for this exact type.
        /// </summary>
        private class AuftragNode : TreeNode, IToolTipData
        {
            public string GetToolTipText(Point pt)
            {

                // A temporary order combo box is pointed at this node's ID (Name holds the row ID
                // as text) only to reuse its tooltip text, and is disposed right after.
                GBComboBoxAuftrag combo = new GBComboBoxAuftrag();
                combo.SelectedValue = Convert.ToInt32(this.Name);
                string txt = combo.GetToolTipText(pt);
                combo.Dispose();
                return txt;
            }

            public Size GetSize(Point pt)
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        private IContainer components;

        /// <summary>
        /// For a selected node with a DataRow tag the result is the row's ID. For a project node it
        /// is the int tag as stored, which is the converted project value and not the raw project
        /// ID.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int ID
        {
            get
            {
                if (SelectedNode != null)
                {
                    var tag = SelectedNode.Tag;
                    #region DataRow?

                    if (tag is DataRow row)
                    {
                        return Convert.ToInt32(row["ID"]);
                    }

                    #endregion
                    if (tag is int i)
                    {
                        //Projekt
                        return i;
                    }
                }

                // Fallback when nothing is selected or the tag is neither a row nor an int, e.g.
                // before the first SetSelect; a non-numeric form ID gives -1.
                if (int.TryParse(FormDetail.ID, out int id))
                {
                    return id;
                }

                return -1;
            }
        }

        public TreeNode SelectedNode => treeView1.SelectedNode;

        public GBAuftragTree()
        {
            InitializeComponent();

            // In designer mode the constructor returns right after InitializeComponent, so the
            // image list, the lazy services and the selection handler exist only at run time.
            if (Designer.DesignMode)
            {
                return;
            }

            // Changes to the order or company filter only set mustRequery; the tree is rebuilt on
            // the next SetSelect rather than at once. The section repository exists only when the
            // main form exists, and creating sections needs it.
            if (GEObüroMain.gbform != null)
            {
                GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged += AuftragFilterCombobox_SelectedIndexChanged;
                if (GEObüroMain.gbform.FirmaFilterCombobox != null)
                {
                    GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged += AuftragFilterCombobox_SelectedIndexChanged;
                }

                abschnittRepository = new AbschnittRepository(GBDB.Instance);
            }

            nodeType = typeof(AuftragNode);
            userCommunicator = CoreFactory.CreateUserCommunicatorLazy(this);
            dbConnector = new(() => GBDB.Instance);
            InitTreeView();
            // Selecting a node expands it, the same helper SetSelect calls after a programmatic
            // selection.
            treeView1.AfterSelect += TreeView1_AfterSelect;
        }

        private void TreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            expandSelectedNode();
        }

        #region Constructor

        private void InitTreeView()
        {
            // Close, Open) alle rote Ordner,is index 0 and 1 
            //                  offene und geschlossene graue, indez 2 and 3
            //                  blaue, index 4 and 5
            //in this order


            var imglist = new ImageList();
            imglist.Images.AddRange(new Bitmap[] { Icons16.Folder_Closed_red_16x16, 
                                                Icons16.Folder_Open_red_16x16, 
                                                Icons16.Folder_Closed_16x16, 
                                                Icons16.Folder_Open_16x16,
                                                Icons16.Folder_Closed_blue_16x16,
                                                Icons16.Folder_Open_blue_16x16});

            treeView1.ImageList = imglist;
            // Order nodes keep ImageIndex -1, so these tree defaults (grey closed and open
            // folders) are what they display; project and section nodes override them with 0/1 and
            // 4/5.
            treeView1.ImageIndex = 2;
            treeView1.SelectedImageIndex = 3;
            treeView1.Cursor = Cursors.Hand;
            this.treeView1.ShowNodeToolTips = false;
        }
        #endregion
        #region other Methods

        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                // Unhooks the handlers added in the constructor under the same main-form
                // condition, so the long-lived main form's combo boxes no longer reference this
                // control after disposal.
                if (GEObüroMain.gbform != null)
                {
                    GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= AuftragFilterCombobox_SelectedIndexChanged;
                    if (GEObüroMain.gbform.FirmaFilterCombobox != null)
                    {
                        GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged -= AuftragFilterCombobox_SelectedIndexChanged;
                    }
                }

                if (components != null)
                    components.Dispose();
                // The table and the clicked node are dropped together, so no disposed row data
                // stays reachable from the control.
                dt?.Dispose();
                dt = null;

                currentClickedNode = null;
                treeView1.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Only configures the inherited treeView1; the label-edit handler hooked here is what
        /// writes renamed numbers and section names to the database.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // treeView1
            //
            this.treeView1.LineColor = Color.Black;
            this.treeView1.AfterLabelEdit += treeView1_AfterLabelEdit;
            // 
            // GBAuftragTree
            // 
            this.Name = "GBAuftragTree";
            this.ResumeLayout(false);
        }

        #endregion
        #region SetSelect

        public override void SetSelect(SelectEventArgs e)
        {
            // Drag and drop follows the save right for orders; the intern flag stays true for the
            // whole method and is reset at its end.
            enableDragDrop = GEObüroMain.getZugriffsRecht("Auftrag", true).Speichern.Erlaubt;
            intern = true;
            // A rebuild happens only when the requested ID has no node in the current tree or a
            // filter change is pending; otherwise the existing nodes are reused and just
            // reselected.
            active = FindNode(treeView1.Nodes, e.ElementId);
            if (active == null || mustRequery)
            {
                CreateNodes(e.ElementId);
                active = FindNode(treeView1.Nodes, e.ElementId);
            }

            if (active != null)
            {

                treeView1.SelectedNode = active;
                // If the assignment did not take (SelectedNode still null), selection is retried
                // on the next mouse-up; removing before adding keeps at most one subscription.
                if (treeView1.SelectedNode == null)
                {
                    treeView1.MouseUp -= treeView1_MouseUp;
                    treeView1.MouseUp += treeView1_MouseUp;
                }
            }
            expandSelectedNode();
            intern = false;
            // Cleared only after the rebuild above has used it, so a filter change triggers
            // exactly one reload.
            mustRequery = false;
        }

        private void treeView1_MouseUp(object sender, MouseEventArgs e)
        {
            // One-shot handler: it unsubscribes itself first, then reapplies the node SetSelect
            // wanted selected.
            treeView1.MouseUp -= treeView1_MouseUp;
            if (active != null)
                treeView1.SelectedNode = active;
        }

        /// <summary>
        /// Depth-first, pre-order search that returns the first node whose row ID, or whose Tag's
        /// string form (project nodes carry an int tag), equals ID; null when no node matches.
        /// </summary>
        private TreeNode FindNode(TreeNodeCollection nodes, string ID)
        {
            TreeNode found = null;

            foreach (TreeNode node in nodes)
            {
                if ((node.Tag as DataRow)?["ID"]?.ToString() == ID || node.Tag?.ToString() == ID)
                {
                    found = node;
                    break;
                }
                // Children are searched before the next sibling, so a match deep in an earlier
                // branch wins over a later top-level node.
                found = FindNode(node.Nodes, ID);
                if (found != null)
                {
                    break;
                }
            }

            return found;
        }

        internal void CreateNodes(string auftragId)
        {
            try
            {
                // Sorting is switched off because the query's row order decides node order and
                // guarantees parents are inserted before their children; EndUpdate sits in finally
                // so the tree redraws even when the query throws.
                treeView1.BeginUpdate();
                treeView1.Sorted = false;

                ClearNodes();
                this.projektnode = null;

                // "-1" leaves the tree empty after clearing.
                if (auftragId != "-1")
                {

                    FillDataTable(auftragId);

                    if (dt.Rows.Count > 0)
                    {
                        #region Projekt

                        // The project node is made from the first row only, and only when its
                        // project column holds an int; with a DBNull project the order nodes go
                        // straight to the tree root.
                        var projekt = dt.Rows[0]["#Projekt"];
                        if (projekt is int)
                        {
                            CreateProjektNode(projekt.ToString());
                        }
                        #endregion

                        #region CreateNodes

                        CreateNodes();

                        #endregion

                    }

                }
            }
            finally
            {
                treeView1.EndUpdate();
            }
        }


        protected override string GetSelect(string auftragId)
        {
            // Sort direction follows the user's order combo box setting and is appended to the
            // section and number sort keys.
            var sort = GEObüroMain.GBEinstellungen.AuftragsComboboxSortierung == GEObüroEinstellungen.AuftragsSortierung.Absteigend ? " desc" : string.Empty;
            int projekt = -1;

            // An ID in the encoded project form becomes a project ID while the order ID turns into
            // -1, so the batch loads every parentless order of that project instead of one order's
            // family.
            if (AuftragProjektId.IsProjekt(auftragId))
            {
                projekt = AuftragProjektId.ConvertToProjektId(auftragId);
                auftragId = "-1";
            }

            // The first CTE climbs parent links and keeps one parentless row as root; the second
            // descends from it (and every parentless project order) with Sort as depth: root 0,
            // child 1, a child's section 2. Sections pass when their parent passes the order
            // filter. Depth ordering puts each parent before its children, which CreateNodes
            // relies on. Rows without a section number sort as 1000000, so at one depth sections
            // precede orders ascending and follow them descending.
            return $@"
DECLARE @rootId INT;
DECLARE @projektId INT;
DECLARE @auftragId int = {auftragId};

;WITH AuftragRootCTE AS
(
    SELECT 
        c.ID, c.#Auftrag#Hauptauftrag, c.#Projekt
        FROM GBAuftrag c WITH (NOLOCK)
        WHERE c.ID=@auftragId OR #Projekt={projekt}
    UNION ALL
        SELECT 
        s.ID, s.#Auftrag#Hauptauftrag, s.#Projekt
        FROM AuftragRootCTE t
        INNER JOIN GBAuftrag s ON s.ID =t.#Auftrag#Hauptauftrag
)
SELECT TOP 1 @rootId=ID, @projektId=CASE WHEN {projekt}>0 THEN {projekt} ELSE coalesce(#Projekt,-1) END
FROM AuftragRootCTE
where #Auftrag#Hauptauftrag is null;

with AufträgeTreeCTE(#Projekt, RootId,ParentId, ID, Sort) AS
(
	SELECT
		GBAuftrag.#Projekt,
		GBAuftrag.ID,
		GBAuftrag.#Auftrag#Hauptauftrag,
		GBAuftrag.ID,
		0 Sort
	FROM GBAuftrag WITH (NOLOCK)
	WHERE
		GBAuftrag.ID=@rootId /* ist Hauptauftrag */
OR(
		GBAuftrag.#Auftrag#Hauptauftrag is null
		AND
		GBAuftrag.#Projekt=@ProjektId
)

	UNION ALL

	SELECT
		GBAuftrag.#Projekt,
		AufträgeTreeCTE.RootId,
		GBAuftrag.#Auftrag#Hauptauftrag,
		GBAuftrag.ID,
		AufträgeTreeCTE.Sort+1 
	FROM GBAuftrag WITH (NOLOCK)
	JOIN AufträgeTreeCTE on AufträgeTreeCTE.ID=GBAuftrag.#Auftrag#Hauptauftrag 
)

SELECT *
INTO #AuftragTree
FROM AufträgeTreeCTE;


SELECT Nummer, GBAuftrag.ID, #Auftrag#Hauptauftrag, Abschnitt, Abschnittname,GBAuftrag.#Projekt,archiviert,gesperrt_seit 
FROM GBAuftrag WITH (NOLOCK)
JOIN #AuftragTree on #AuftragTree.ID=GBAuftrag.ID
WHERE
	(
		/* Alle Aufträge des Auftragsfilters */
		{GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("#AuftragTree.ID", true, false)}
	OR
		/* Abschnitte des Auftragsfilters auch */
		{GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("#AuftragTree.ParentId", true, false)} AND GBAuftrag.Abschnitt IS NOT NULL
	)

ORDER BY #AuftragTree.Sort, #projekt, isnull(abschnitt,1000000){sort}, nummer{sort};

drop table #AuftragTree;
";
        }

        private void FillDataTable(string auftragId)
        {
            FillDataTable(auftragId, "GBAuftrag");
        }
        
        /// <summary>
        /// Each row becomes an AuftragNode whose Tag is the row and whose Name is its ID. Because
        /// rows arrive depth-ordered, FindNode already finds the parent node of every non-root row;
        /// rows whose parent is not in the tree (roots, or children of filtered-out orders) go
        /// under the project node, or to the tree root when there is none.
        /// </summary>
        private void CreateNodes()
        {

            foreach (DataRow dr in dt.Rows)
            {
                TreeNode n = new AuftragNode();
                n.Tag = dr;
                n.Name = dr["ID"].ToString();
                // Sections get the blue folder images 4/5, which also marks them as sections for
                // isAbschnitt, AnalysiereAuswahl and the drag rules.
                if (dr["Abschnitt"] is int)
                {
                    n.ImageIndex = 4;
                    n.SelectedImageIndex = 5;
                }
                // Archived rows are drawn in blue text; true.Equals is false for DBNull, so a
                // missing value counts as not archived.
                if (true.Equals(dr["archiviert"]))
                {
                    n.ForeColor = Color.Blue;
                }

                string parentId = dr["#Auftrag#Hauptauftrag"].ToString();
                TreeNode p = FindNode(treeView1.Nodes, parentId);

                DataRow parentDr = p?.Tag as DataRow;
                // The label lists only values that differ from the parent row: a root order
                // numbered A-100 shows "A-100", while its section with the same number, section 2
                // and name Nord shows "2, Nord" because the equal number is skipped.
                StringBuilder s = new StringBuilder();
                strdiff(s, parentDr, dr, "Nummer");

                if (dr["Abschnitt"] is int)
                {
                    strdiff(s, parentDr, dr, "Abschnitt");
                    strdiff(s, parentDr, dr, "Abschnittname");
                }

                // Drops the trailing ", " that strdiff leaves after the last value.
                if (s.Length > 2)
                    s.Length -= 2;
                n.Text = s.ToString();

                if (p != null)
                {
                    p.Nodes.Add(n);

                }
                else if (projektnode != null)
                {
                    projektnode.Nodes.Add(n);
                }
                else
                {
                    treeView1.Nodes.Add(n);
                }
            }
        }
        protected override string getTreeNodeID(TreeNode node)
        {
            // Project nodes carry an int tag, so their ID is that tag's text; all other nodes use
            // the base lookup.
            if (node.Tag is int)
                return node.Tag.ToString();

            return base.getTreeNodeID(node);
        }
        /// <summary>
        /// Set by CreateProjektNode and reset to null at each rebuild; CreateNodes attaches rows
        /// without a parent node to it.
        /// </summary>
        private TreeNode projektnode;
        public static ImageList ImgList;
        private void CreateProjektNode(string projekt)
        {
            // Reads the project name with a scalar query, then stores the converted project value
            // as Tag, which FindNode, ID and getTreeNodeID treat as this node's ID; images 0/1
            // make IsProjekt true.
            string sql = "select name from gbprojekt where id=" + projekt;
            string name = dbConnector.Value.ExecuteScalar<string>(sql);
            projektnode = new TreeNode(name);
            projektnode.ImageIndex = 0;
            projektnode.SelectedImageIndex = 1;
            projektnode.Tag = AuftragProjektId.Convert(projekt);
            treeView1.Nodes.Add(projektnode);
        }
        private static void strdiff(StringBuilder s, DataRow x, DataRow y, string column)
        {
            // Appends the child's value and ", " when there is no parent row or the string forms
            // differ; DBNull prints as empty text, so a parent without a section number and a
            // child with one always differ.
            if (x == null || x[column].ToString() != y[column].ToString())
            {
                s.Append(y[column]);
                s.Append(", ");
            }
        }
        #endregion
        #region... menu ...

        protected override void OnContextMenuChanged(EventArgs e)
        {
            // The item set is recreated whenever a ContextMenu is assigned: template items the
            // user may not use are dropped, the rest are appended in a fixed order, and the
            // technical-data items are removed without the matching right.
            base.OnContextMenuChanged(e);

            CreateItems();
            EntferneItemsSchriftverkehr();
            auftragsMenuItems = GetItemsByOrder();

            AddItemsToContextMenu(auftragsMenuItems);

            EntferneItemTechnDaten();
        }

        private void EntferneItemsSchriftverkehr()
        {
            // Items are added to the menu only after this runs, so setting a field to null is what
            // keeps the item out of GetItemsByOrder. The separator stays in the list and is shown
            // later by MakeSchriftverkehrVisible only if one template item survived.
            GBZugriffsrecht schriftverkehr = GEObüroMain.getZugriffsRecht("Schriftverkehr", true);
            bool schriftverkehr_ansicht = schriftverkehr.Ansicht.Erlaubt;
            if (!schriftverkehr_ansicht)
            {
                ContextMenu.MenuItems.Remove(menuItemSchriftverkehrVoransicht);
                menuItemSchriftverkehrVoransicht = null;
            }
            bool schriftverkehr_drucken = schriftverkehr.Drucken.Erlaubt;
            if (!schriftverkehr_drucken)
            {
                ContextMenu.MenuItems.Remove(menuItemSchriftverkehrDokumentErzeugen);
                menuItemSchriftverkehrDokumentErzeugen = null;
            }
            if (!(schriftverkehr_drucken || schriftverkehr_ansicht))
            {
                ContextMenu.MenuItems.Remove(menuItemTrennSchriftverkehr);
            }
        }

        private void AddItemsToContextMenu(MenuItem[] items)
        {

            this.ContextMenu.MenuItems.AddRange(items);
        }

        private void EntferneItemTechnDaten()
        {
            // Runs after the items are in the menu, so removal takes them out of the visible menu
            // while they stay in auftragsMenuItems and keep receiving visibility updates.
            if (GEObüroMain.getZugriffsRecht("Auftrag_TechnDaten", true).Aufrufen.Erlaubt)
            {
                return;
            }

            ContextMenu.MenuItems.Remove(menuItemTechnischeDaten);
            ContextMenu.MenuItems.Remove(menuItemTrennDelete);
        }

        private MenuItem[] GetItemsByOrder()
        {
            // Fixed display order; the Where clause drops the items nulled for missing rights.
            return new[]
                {
                    menuItemAuftragKopieren,
                    menuItemAbschnittAnlegen,
                    menuItemAbschnittKopieren,
                    menuItemTrenner1,
                    menuItemUnterauftragVon,
                    menuItemStammauftrag,
                    menuItemTrenn2,
                    menuItemNummerÄndern,
                    menuItemAbschnittsnamenÄndern,
                    menuItemAbschnittsnummerÄndern,
                    menuItemTrennTechnDaten,
                    menuItemTechnischeDaten,
                    menuItemTrennDelete,
                    DeleteItem,
                    menuItemTrennSchriftverkehr,
                    menuItemSchriftverkehrVoransicht,
                    menuItemSchriftverkehrDokumentErzeugen,
                    menuItemTrennRechnungsAnsatz,
                    menuItemRechnungsAnsatz,
                    menuItemRechnungsAnsatzAnzeigen,
                    menuItemTrennPortalEnaio,
                    menuItemBwPortalAntragSenden,
                    menuItemBwPortalAntragStornieren
                }.Where(m => m != null).ToArray();
        }

        private void CreateItems()
        {
            // Fresh MenuItem instances are created on every call and replace the previous field
            // values.
            menuItemAuftragKopieren = CreateMenuItem(ml.ml_string(162, "Auftrag kopieren"),
                Icons16.Folder_Copy_16x16, menuAuftragKopieren_Click);

            menuItemAbschnittAnlegen = CreateMenuItem(ml.ml_string(2205, "Abschnitt neu anlegen"), Icons16.Folder_New_blue_16x16, menuAbschnittNeu_Click);

            menuItemAbschnittKopieren = CreateMenuItem(ml.ml_string(78, "Abschnitt kopieren"), Icons16.Abschnitt_kopieren_16x16, menuAbschnittKopieren_Click);

            menuItemTrenner1 = MenuItemFactory.CreateContextMenuItem("-");

            menuItemUnterauftragVon = CreateMenuItem(ml.ml_string(2206, "als Unterauftrag von ..."), Icons16.Folder_Out_Box_16x16, menuUnterauftragVon_Click);

            menuItemStammauftrag = CreateMenuItem(ml.ml_string(2207, "als Stammauftrag"), Icons16.Folder_Drafts_16x16, menuStammauftrag_Click);

            menuItemTrenn2 = MenuItemFactory.CreateContextMenuItem("-");

            menuItemNummerÄndern = CreateMenuItem(ml.ml_string(2208, "Nummer ändern"), Icons16.Auftragsnummer_ändern_16x16, menuNummer_Click);

            // Both number items share text and handler; the popup decides which one is visible,
            // and menuNummer_Click itself decides whether the order number or the section number
            // is edited.
            menuItemAbschnittsnummerÄndern = CreateMenuItem(ml.ml_string(2208, "Nummer ändern"), Icons16.Abschnittsname_16x16, menuNummer_Click);

            menuItemAbschnittsnamenÄndern = CreateMenuItem(ml.ml_string(2209, "Abschnittsnamen ändern"), Icons16.Abschnittsname_16x16, menuAbschnitt_Click);

            menuItemTrennTechnDaten = MenuItemFactory.CreateContextMenuItem("-");

            // The technical-data item wraps the main form's existing bar sub-item, so the main
            // form must exist when the menu is created.
            var wrapper = (TechnischeDatenWrapper)GEObüroMain.gbform.barItemExtender
                .GetWrapper(GEObüroMain.gbform.barSubItemTechnischeDaten);
            menuItemTechnischeDaten = new TechnischeDatenMenuItem(wrapper);

            menuItemTrennDelete = MenuItemFactory.CreateContextMenuItem("-");

            menuItemRechnungsAnsatz = new ContextMenuItem(
                ml.ml_string(4696, "Rechnungsansatz erzeugen"))
            {
                Icon = Icons16.Ansatz_erzeugen_16x16
            };

            menuItemRechnungsAnsatzAnzeigen = new ContextMenuItem(
                ml.ml_string(4697, "Rechnungsansatz anzeigen"))
            {
                Icon = Icons16.Ansatz_anzeigen_16x16
            };

            menuItemTrennRechnungsAnsatz = MenuItemFactory.CreateContextMenuItem("-");
            menuItemTrennPortalEnaio = MenuItemFactory.CreateContextMenuItem("-");

            menuItemBwPortalAntragSenden = new ContextMenuItem("enaio-Antrag abschließen", menuItemBwPortalAntragSenden_Click);
            menuItemBwPortalAntragStornieren = new ContextMenuItem("enaio-Antrag stornieren", menuItemBwPortalAntragStornieren_Click);

            menuItemSchriftverkehrVoransicht = new ContextMenuItem("Schriftverkehr Dokumentvorschau") { Icon = Icons16.Print_All_Pages_16x16 };

            menuItemSchriftverkehrDokumentErzeugen = new ContextMenuItem("Schriftverkehr Dokument erzeugen") { Icon = Icons16.Print_All_Pages_16x16 };

            menuItemTrennSchriftverkehr = MenuItemFactory.CreateContextMenuItem("-");


        }

        private ContextMenuItem CreateMenuItem(string text, Bitmap image, Action<object, EventArgs> ClickAction)
        {
            // Adapts an Action to the item's click handler, with no shortcut.
            return new ContextMenuItem(text, image, Shortcut.None, (sender, e) => ClickAction(sender, e));
        }

        protected override void ContextMenu_Popup(Object sender, EventArgs e)
        {
            base.ContextMenu_Popup(sender, e);

            // Every item is hidden first and then re-shown for the clicked node. Nodes without a
            // row tag, i.e. the project node or a click on empty space, get no order items at all.
            HideAllItems();

            if (currentClickedNode == null || !(currentClickedNode.Tag is DataRow))
            {
                hideExpandTrenner();
                return;
            }
            
            // Selecting the clicked node makes ID, and with it the template and billing actions,
            // refer to that node.
            treeView1.SelectedNode = currentClickedNode;

            var auftragsZugriffsrecht = GEObüroMain.getZugriffsRecht("Auftrag", true);

            DataRow r = (DataRow)currentClickedNode.Tag;
            try
            {
                bool archiviert = IsRowArchiviert(r);

                // AnalysiereAuswahl dispatches by node kind; delete and portal visibility are set
                // explicitly afterwards, overriding the blanket value SetMenuItemsForAuftrag gives
                // every item.
                AnalysiereAuswahl(() => SetMenuItemsForAuftrag(auftragsZugriffsrecht, archiviert), () => SetMenuItemsForAbschnitt(auftragsZugriffsrecht, archiviert));

                SetMenuItemLöschen(auftragsZugriffsrecht, archiviert);

                SetMenuItemRechnungsansatz();

                SetMenuItemPortalBw();

                FillSchriftverkehrsVorlagenItems(menuItemSchriftverkehrVoransicht, SchriftverkehrVoransicht);

                FillSchriftverkehrsVorlagenItems(menuItemSchriftverkehrDokumentErzeugen, SchriftverkehrDokumentErzeugen);
            }
            catch (RowNotInTableException)
            {
                return;
            }
        }

        private void FillSchriftverkehrsVorlagenItems(MenuItem item, Action<object, EventArgs> onClick)
        {
            // Null means the item was removed for missing rights; otherwise the submenu is rebuilt
            // from the current settings on every popup.
            if (item == null)
            {
                return;
            }

            ClearSubItems(item);
            FillItems(item, GEObüroMain.GBEinstellungen.AuftragsSchriftverkehrVorlagen, onClick);
        }

        private void ClearSubItems(MenuItem item)
        {
            item.MenuItems.Clear();
        }

        private void SchriftverkehrVoransicht(object sender, EventArgs e)
        {
            var vorlage = ((MenuItem)sender).Tag as SchriftverkehrsVorlage;
            ExecuteSchriftverkehr(vorlage, true);
        }


        private void ExecuteSchriftverkehr(SchriftverkehrsVorlage vorlage, bool voransicht)
        {
            // A null template (sender Tag not a template) does nothing. Otherwise one item is
            // printed or previewed for the current ID; SchriftverkehrWriter has to be assigned by
            // the owner before any template item is clicked.
            if (vorlage == null)
            {
                return;
            }
            var item = new AuftragSchriftverkehrsItem {
                Vorlage = vorlage.DateiPfad
            };

            var items = new System.Collections.Generic.List<GEObüro.Contracts.Data.ISchriftverkehrsItem>();
            items.Add(item);
            SchriftverkehrWriter.PrintItems(items, ID, voransicht, false, DateTime.Now);
        }

        private void SchriftverkehrDokumentErzeugen(object sender, EventArgs e)
        {
            var vorlage = ((MenuItem)sender).Tag as SchriftverkehrsVorlage;
            ExecuteSchriftverkehr(vorlage, false);
        }

        public ISchriftverkehrWriter SchriftverkehrWriter { get; set; }

        private void FillItems(MenuItem item, SchriftverkehrsVorlageCollection schriftverkehrsVorlageCollection, Action<object, EventArgs> onClick)
        {
            // Null or empty collections leave the submenu empty; each template becomes one subitem
            // whose Tag carries the template for the click handler.
            if (schriftverkehrsVorlageCollection == null)
            {
                return;
            }
            if (schriftverkehrsVorlageCollection.Count == 0)
            {
                return;
            }

            foreach (SchriftverkehrsVorlage vorlage in schriftverkehrsVorlageCollection)
            {
                var vorlageItem = CreateMenuItem(vorlage.Name, null, onClick);

                vorlageItem.Tag = vorlage;

                item.MenuItems.Add(vorlageItem);
            }
        }

        private bool IsRowArchiviert(DataRow r)
        {
            // True only for a boolean true; DBNull counts as not archived.
            return (true.Equals(r["archiviert"]));
        }

        private void HideAllItems()
        {
            foreach (var menuItem in auftragsMenuItems)
            {
                menuItem.Visible = false;
            }
        }
        private void AnalysiereAuswahl(Action onAuftragAusgewählt, Action onAbschnittAusgewählt)
        {
            // Casts ImageIndex to NodeType: -1 runs the order callback, 4 the section callback,
            // and any other value runs neither.
            switch ((NodeType)currentClickedNode.ImageIndex)
            {
                case NodeType.Auftrag: //Auftrag
                    onAuftragAusgewählt();
                    break;

                case NodeType.Abschnitt: //Abschnitt
                    onAbschnittAusgewählt();
                    break;
            }
        }

        private void SetMenuItemPortalBw()
        {
            // Portal actions need the licence module, a stored portal ID for the clicked order and
            // no parent order, so nodes with a parent order never show them.
            bool istAktiv = GEObüroMain.LizenzManager.Module.BSPORTBW && GetCurrentBwEnaioId() != null && !HasHauptauftrag();

            menuItemTrennPortalEnaio.Visible =
            menuItemBwPortalAntragSenden.Visible =
            menuItemBwPortalAntragStornieren.Visible = istAktiv;
        }

        private void SetMenuItemRechnungsansatz()
        {
            // With either billing module, both submenus are refilled from current data on every
            // popup; without either, these items keep the visibility given earlier in the popup.
            if (GEObüroMain.LizenzManager.Module.BSSQLRECH || GEObüroMain.LizenzManager.Module.BSSQLLV)
            {
                SetRechnungsAnsatzSubItems();
                SetRechnungsAnsatzAnzeigenSubItems();

                menuItemTrennRechnungsAnsatz.Visible = true;
                menuItemRechnungsAnsatz.Visible = true;
                menuItemRechnungsAnsatzAnzeigen.Visible = true;
            }
        }

        private void SetMenuItemLöschen(GBZugriffsrecht rech, bool archiviert)
        {
            // ImageIndex 0 excludes project nodes; an archived node may show the delete item, but
            // not its separator.
            if (rech.Löschen.Erlaubt && currentClickedNode.ImageIndex != 0)
            {
                menuItemTrennDelete.Visible = !archiviert;
                DeleteItem.Visible = true;
            }
            else
            {
                menuItemTrennDelete.Visible = false;
                DeleteItem.Visible = false;
            }
        }

        private void SetMenuItemsForAbschnitt(GBZugriffsrecht rech, bool archiviert)
        {
            // Copying a section needs only the create right. Renaming and renumbering also need
            // the save right and a non-archived row, and renumbering additionally needs the user
            // not to be barred from changing order numbers. The order-number item is always hidden
            // here in favour of the section-number item.
            bool speichernErlaubt = rech.Speichern.Erlaubt && !archiviert;
            menuItemAbschnittKopieren.Visible = rech.Neu.Erlaubt;
            menuItemNummerÄndern.Visible = false;
            menuItemAbschnittsnummerÄndern.Visible = (speichernErlaubt && !GEObüroMain.meineRechte.AuftragsNr_nicht_ändern);
            menuItemAbschnittsnamenÄndern.Visible = speichernErlaubt;
            menuItemTrennTechnDaten.Visible = (speichernErlaubt || menuItemAbschnittKopieren.Visible);
            menuItemTechnischeDaten.Visible = true;

            MakeSchriftverkehrVisible();
        }

        private void MakeSchriftverkehrVisible()
        {
            // Shows whichever template items survived the rights check, plus their separator if at
            // least one did.
            if (menuItemSchriftverkehrDokumentErzeugen != null)
            {
                menuItemSchriftverkehrDokumentErzeugen.Visible = true;
            }
            if (menuItemSchriftverkehrVoransicht != null)
            {
                menuItemSchriftverkehrVoransicht.Visible = true;
            }
            if (menuItemSchriftverkehrVoransicht != null || menuItemSchriftverkehrDokumentErzeugen != null)
            {
                menuItemTrennSchriftverkehr.Visible = true;
            }
        }

        private void SetMenuItemsForAuftrag(GBZugriffsrecht rech, bool archiviert)
        {
            // Starts by showing every item exactly when saving is allowed and the order is not
            // archived, then narrows: new sections need the create right and a live order, copying
            // the order needs only the create right, and the section-only items are hidden.
            foreach (var menuItem in auftragsMenuItems)
            {
                menuItem.Visible = (rech.Speichern.Erlaubt && !archiviert);
            }
            menuItemAbschnittAnlegen.Visible = (rech.Neu.Erlaubt && !archiviert);
            menuItemAuftragKopieren.Visible = rech.Neu.Erlaubt;
            menuItemTechnischeDaten.Visible = true;
            menuItemAbschnittKopieren.Visible = false;
            // A parent with ImageIndex -1 is an order; a null or project parent means the order is
            // already top-level, so "as main order" is pointless.
            if (currentClickedNode.Parent == null || currentClickedNode.Parent.ImageIndex != -1)
            {
                menuItemStammauftrag.Visible = false;
            }
            // Both number entries stay visible only when the user may change order numbers.
            menuItemTrenn2.Visible = menuItemTrenn2.Visible && !GEObüroMain.meineRechte.AuftragsNr_nicht_ändern;
            menuItemNummerÄndern.Visible = menuItemNummerÄndern.Visible && !GEObüroMain.meineRechte.AuftragsNr_nicht_ändern;
            menuItemAbschnittsnamenÄndern.Visible = false;
            menuItemAbschnittsnummerÄndern.Visible = false;

            MakeSchriftverkehrVisible();
        }

        #region RechnungsAnsatz

        private void SetRechnungsAnsatzAnzeigenSubItems()
        {
            menuItemRechnungsAnsatzAnzeigen.MenuItems.Clear();

            // Lists the ten most recently changed billing records of the current ID; the label is
            // number, name, a tab and the change date in dd.mm.yyyy form (SQL style 104), and the
            // Tag is the record ID.
            string sql = @"
select TOP 10 ID, (Cast(Ansatznr as varchar) + ' ' + ISNULL(Ansatzname,'') + Char(9) + ISNULL( ' - ' + CONVERT( char(11),geändert_am,104),'')) as Name
from GBRechnungsdaten
where #auftrag = {0}
ORDER BY GEÄNDERT_AM DESC
";
            sql = string.Format(sql, ID);

            using (OleDbDataReader oleDbDataReader = GBDB.Instance.CreateCommand(sql).ExecuteReader())
            {
                while (oleDbDataReader.Read())
                {
                    var item = new ContextMenuItem(oleDbDataReader[1].ToString(), menuItemRechnungsAnsatzAnzeigen_Click);
                    item.Tag = oleDbDataReader[0];


                    menuItemRechnungsAnsatzAnzeigen.MenuItems.Add(item);
                }
            }
        }

        private void menuItemRechnungsAnsatzAnzeigen_Click(object sender, EventArgs e)
        {
            if (!GEObüroMain.IsBSMULTINOhneFirmenauswahl(true))
            {
                // The Tag cast needs the ID column to come back as an int; the record opens only
                // when the multi-company check returns false.
                int aufzurufenderAnsatz = (int)((MenuItem)sender).Tag;

                OnSelected(new SelectEventArgs("Abrechnungsmodule", aufzurufenderAnsatz));
            }
        }

        private void SetRechnungsAnsatzSubItems()
        {
            menuItemRechnungsAnsatz.MenuItems.Clear();

            // One subitem per configured billing output, tagged with its output definition.
            foreach (AbrechnungsmoduleBase.RechnungsAusgabe item in GEObüroMain.GBEinstellungen.RechnungsAusgabeCollection)
            {
                var menuItem = new ContextMenuItem(item.Name, menuItemRechnungsAnsatz_Click);

                menuItem.Tag = item;
                menuItemRechnungsAnsatz.MenuItems.Add(menuItem);
            }
        }

        private void menuItemRechnungsAnsatz_Click(object sender, EventArgs e)
        {
            if (!GEObüroMain.IsBSMULTINOhneFirmenauswahl(true))
            {
                AbrechnungsmoduleBase.RechnungsAusgabe ausgabe =
                    (AbrechnungsmoduleBase.RechnungsAusgabe)((MenuItem)sender).Tag;

                // The billing MDI form is opened or focused; if it has not been shown yet, the new
                // record is created from its Shown event, otherwise at once.
                FormDetail fd = GEObüroMain.gbform.ShowMdiForm("Abrechnungsmodule");

                if (fd != null)
                {
                    GBAbrechnungsmodule abrechnungsModule = (GBAbrechnungsmodule)fd.ObjektControl;
                    if (!fd.IsShown)
                    {
                        fd.Shown += (sender_, e_) => CreateAnsatz(ausgabe, abrechnungsModule);
                    }
                    else
                    {
                        CreateAnsatz(ausgabe, abrechnungsModule);
                    }
                }
            }
        }

        private void CreateAnsatz(Abrechnungsmodule.Base.RechnungsAusgabe ausgabe, GBAbrechnungsmodule abrechnungsModule)
        {
            // Returns without the create or the save right on billing. Otherwise the current ID is
            // assigned, the form's New command runs, name and output are set between New and Save,
            // and isNeu is cleared before saving.
            GBZugriffsrecht rech = GEObüroMain.GetZugriffsRecht(GEObüro.Contracts.Zugriffsrechte.Abrechnungsmodule, true);

            if (!rech.Neu.Erlaubt)
            {
                return;
            }
            if (!rech.Speichern.Erlaubt)
            {
                return;
            }

            abrechnungsModule.AuftragsID = ID;

            FormDetail fd = abrechnungsModule.FormDetail;
            fd.NewCommand.Execute(null);
            abrechnungsModule.AnsatzKonfigurationen.Ansatzname = CreateAnsatzName(ausgabe);
            abrechnungsModule.Ausgabe = ausgabe;

            abrechnungsModule.isNeu = false;

            fd.SaveCommand.Execute(null);
        }

        private void AddDefaultBerechnungen(Abrechnungsmodule.Base.RechnungsAusgabe ausgabe, GBAbrechnungsmodule abrechnungsModule)
        {
            // An empty setting returns before any query.
            if (string.IsNullOrEmpty(ausgabe.AddGuidToNewAnsätze))
            {
                return;
            }

            // GUIDs are split on |, /, ;, comma or space with empty parts dropped; each GUID with
            // a billing module in the article master is added, and the helper is rebuilt once at
            // the end.
            string[] guids = ausgabe.AddGuidToNewAnsätze.Split("|/;, ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            string sql = @"
SELECT #Rechnungsmodul
FROM GBArtikelstamm
WHERE [GUID]=?;
";
            foreach (string guid in guids)
            {
                var module = GBDB.Instance.ExecuteScalar<int?>(sql, guid);

                if (module.HasValue)
                {
                    abrechnungsModule.AddBerechnungToList(guid, module.Value, true);
                }
            }
            abrechnungsModule.AbrechnungsartenListe.AbrechnungsHelper.Rebuild();
        }

        private string CreateAnsatzName(AbrechnungsmoduleBase.RechnungsAusgabe ausgabe)
        {
            // Keeps name plus " (date)" within 40 characters: with a 10-character short date the
            // suffix is 13 long, so a 35-character name is cut to 27 and the result is exactly 40.
            var datum = " (" + DateTime.Today.ToShortDateString() + ")";

            return (ausgabe.Name.Length + datum.Length > 40 ? ausgabe.Name.Substring(0, 40 - datum.Length) : ausgabe.Name) + datum;
        }
        #endregion
        private void menuAbschnittKopieren_Click(object sender, EventArgs e)
        {
            // The section's parent node supplies the order ID while ID supplies the section; a
            // successful copy navigates the form to the new record.
            var taggedData = SelectedNode.Parent.Tag as DataRow;
            if (taggedData != null)
            {
                using (var rkform = new VELVORA.GEObüro.Windows.Forms.AbschnittKopierenForm(ID, (int)taggedData["ID"]))
                {
                    rkform.ShowDialog(FindForm());
                    if (rkform.DialogResult == DialogResult.OK && rkform.NeueID != -1)
                    {
                        ((FormDetail)FindForm()).ID = rkform.NeueID.ToString();
                    }
                }
            }
        }

        private void menuAuftragKopieren_Click(object sender, EventArgs e)
        {
            // ID is passed both as source and as the second argument; OK with a new ID switches
            // the form to the copy.
            using (var rkform = new VELVORA.GEObüro.Windows.Forms.AuftragKopierenForm(this.MaxAuftragLength, ID, ID))
            {
                rkform.ShowDialog(FindForm());
                if (rkform.DialogResult == DialogResult.OK && rkform.NeueID != -1)
                {
                    ((FormDetail)FindForm()).ID = rkform.NeueID.ToString();
                }
            }
        }

        private void menuUnterauftragVon_Click(object sender, EventArgs e)
        {
            // Moves the clicked order under another order chosen in a combo box limited to orders.
            string id = ((DataRow)currentClickedNode.Tag)["ID"].ToString();
            string title = "übergeordneten Auftrag auswählen";

            // getSubIDs starts with a comma, so Substring(1) yields e.g. "5,7,9" for node 5 with
            // children 7 and 9; the filter below hides the order itself and all its descendants.
            string subIds = getSubIDs(currentClickedNode).Substring(1);

            GBComboBoxAuftrag comboBox = new GBComboBoxAuftrag
            {
                Dock = DockStyle.Fill,
                TabIndex = 0,
                ForceNurLaufendeEinträge = false,
                NurAufträge = true,
                Filter = "GBAuftrag.ID not in (" + subIds + ")"
            };

            ComboBoxProvider comboBoxProvider = new (comboBox);
            // A second check while editing: a descendant or a section entered anyway is rejected
            // with a message and the value is cleared.
            comboBoxProvider.EditChanged += (_, __) =>
            {
                string[] subIDs = subIds.Split(new char[] { ',' });
                if (subIDs.Contains(comboBoxProvider.Value?.ToString()))
                {
                    userCommunicator.Value.Info(title, "Aufträge dürfen nicht Unterauftrag einer ihrer Unteraufträge sein.");
                    comboBoxProvider.Value = null;
                }
                if (comboBoxProvider.Value is int auftragOderAbschnittId)
                {
                    if (IsAbschnittId(auftragOderAbschnittId))
                    {
                        userCommunicator.Value.Info(title, "Aufträge dürfen nicht Unterauftrag von Abschnitten sein.");
                        comboBoxProvider.Value = null;

                    }
                }
            };

            // Null means the dialog was cancelled or the value was cleared by the checks above.
            int? selected = XtraControlBox<int?>.Show(FindForm(), title,
                ml.ml_string(694, "Auftrag:"), comboBoxProvider, false);

            if (selected != null)
            {
                string sql = "update gbauftrag set #Auftrag#Hauptauftrag=" + selected + " where id=" + id;
                GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();

                // After the parent link is set, the order takes over the new parent's project;
                // Requery then reloads the tree.
                sql = "update gbauftrag set #projekt=(select #projekt from gbauftrag where id=" + selected + ") where id=" + id;
                GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();

                Requery();
            }
        }

        private bool IsAbschnittId(int id)
        {
            // True when the row's section column holds an int; DBNull or a missing row gives
            // false.
            string sql = string.Format("select {0} from {1} where {2} = {3}",
                "abschnitt", "GBAuftrag", "ID", id);
            var abschnitt = GBDB.Instance.CreateCommand(sql).ExecuteScalar();
            return abschnitt is int;
        }

        private string getSubIDs(TreeNode n)
        {
            // Pre-order list with every ID prefixed by a comma, taking row IDs and project tags
            // alike.
            StringBuilder s = new StringBuilder(",");
            if (n.Tag is DataRow)
                s.Append(((DataRow)n.Tag)["ID"]);
            else if (n.Tag != null)
                s.Append(n.Tag.ToString());

            foreach (TreeNode sub in n.Nodes)
                s.Append(getSubIDs(sub));

            return s.ToString();
        }

        private void menuStammauftrag_Click(object sender, EventArgs e)
        {
            // Clears the parent link so the order becomes top-level; its project column is left
            // unchanged.
            string id = ((DataRow)currentClickedNode.Tag)["ID"].ToString();
            GBDB.Instance.CreateCommand("update gbauftrag set #Auftrag#Hauptauftrag = null where id=" + id).ExecuteNonQuery();

            Requery();
        }

        private void menuAbschnittNeu_Click(object sender, EventArgs e)
        {
            // Inserts a section row for the clicked order and its Gemarkung row, plus a process
            // entry by the current user when a process type for new sections is configured.
            int AuftragsID = (int)(currentClickedNode.Tag as DataRow)["ID"];
            int abschnittId = abschnittRepository
                .InsertAbschnittFor(AuftragsID, null, null, null, null, null, null);

            abschnittRepository.InsertAbschnittsGemarkungFor(abschnittId, AuftragsID, null);

            if (ShouldInsertAbschnittsVorgang())
            {
                var vorgangsart = GEObüroMain.GBEinstellungen.VorgangsartAbschnittAngelegt.ID;
                var userId = GBForm.UserID;

                abschnittRepository.InsertAbschnittsVorgangFor(abschnittId,
                    vorgangsart,
                    userId);
            }

            ((FormDetail)FindForm()).ID = abschnittId.ToString();
            // The form is switched to the new section first; the name edit needs its node in the
            // tree, and if none is found currentClickedNode becomes null and menuAbschnitt_Click
            // does nothing.
            currentClickedNode = FindNode(treeView1.Nodes, abschnittId.ToString());
            menuAbschnitt_Click(sender, e);
        }

        private bool ShouldInsertAbschnittsVorgang()
        {
            return GEObüroMain.GBEinstellungen.ExistVorgangsartForAbschnittAngelegt();
        }

        private void menuNummer_Click(object sender, EventArgs e)
        {
            DataRow r = currentClickedNode.Tag as DataRow;

            // editElem tells treeView1_AfterLabelEdit which column to write; the node text is
            // replaced by the bare value so the user edits only that value, not the composed
            // label.
            editElem = isAuftrag(currentClickedNode) ? "Nummer" : "Abschnitt";
            currentClickedNode.Text = r[editElem].ToString();

            treeView1.LabelEdit = true;
            currentClickedNode.BeginEdit();

        }

        private void menuAbschnitt_Click(object sender, EventArgs e)
        {
            // Null-guarded because menuAbschnittNeu_Click calls it with a node that may not have
            // been found.
            if (currentClickedNode != null)
            {
                DataRow r = currentClickedNode.Tag as DataRow;

                editElem = "Abschnittname";
                currentClickedNode.Text = r[editElem].ToString();

                treeView1.LabelEdit = true;
                currentClickedNode.BeginEdit();
            }
        }

        private void menuItemBwPortalAntragSenden_Click(object sender, EventArgs e)
        {
            int auftragsId;
            try
            {
                if (currentClickedNode == null)
                {
                    return;
                }

                // Requires a configured process type for finished applications before anything is
                // sent.
                if (GEObüroMain.GBEinstellungen.EnaioRestKonfiguration.AntragFertigVorgangsart.ID == -1)
                {
                    userCommunicator.Value.Info("Service BW Portal-Antrag abschließen",
                        "Bitte wählen Sie in den GEObüro-Einstellungen zuerst eine Auswahl für \"BW Antrag fertig Vorgangsart\".");
                    return;
                }

                DataRow r = currentClickedNode.Tag as DataRow;
                auftragsId = Convert.ToInt32(r["ID"]);
                string ffSignatur = r["Nummer"].ToString();
                var bwPortalID = GetCurrentBwEnaioId();

                // The web requester is built from the stored connection settings; the controller
                // gets a callback that logs the finished process type on the order.
                var requester = new BwEnaioREST.BwPortalWebRequester(
                    GEObüroMain.GBEinstellungen.EnaioRestKonfiguration.EnaioUrl,
                    GEObüroMain.GBEinstellungen.EnaioRestKonfiguration.EnaioUsername,
                    GEObüroMain.GBEinstellungen.EnaioRestKonfiguration.EnaioPasswort);

                using (var model = new GEObueroModel())
                {
                    var auswahlRepo = new GEObüro.BwPortal.RechnungsAuswahlRepository(model);

                    var controller = new GEObüro.BwPortal.BwPortalAntragSendenController(requester,
                        DokumentenManagement.Instance,
                        () => AddVorgangToAuftrag(auftragsId, GEObüroMain.GBEinstellungen.EnaioRestKonfiguration.AntragFertigVorgangsart.ID),
                        userCommunicator.Value,
                        auswahlRepo);
                    // Value assumes a stored portal ID; the popup shows this item only when one
                    // exists.
                    controller.LoadFor(auftragsId, bwPortalID.Value, ffSignatur);

                    var settingsManager = new GEObüro.Settings.DetailSettingsStore("BwEnaioAntragSendenForm", dbConnector.Value, GBForm.UserID);
                    var settingsController = new Core.Forms.Settings.SettingsController(settingsManager, WaitView.WaitController, null, userCommunicator);

                    using (var form = new GEObüro.BwPortal.BwEnaioAntragSendenForm(controller, settingsController))
                    {
                        form.ShowDialog(ffSignatur);
                    }
                }
            }
            catch (Exception ex)
            {
                userCommunicator.Value.Error("Service BW Portal-Antrag abschließen",
                    ex);
            }
        }

        private void AddVorgangToAuftrag(int auftragId, int vorgangsartId)
        {
            // Adds one process entry of the given type in its own model context and saves at once.
            using (var model = new GEObueroModel())
            {
                var vorgangService = new VorgangRepository(model, auftragId);
                vorgangService.AddVorgang(vorgangsartId);
                model.SaveChanges();
            }
        }

        private void menuItemBwPortalAntragStornieren_Click(object sender, EventArgs e)
        {
            try
            {
                if (currentClickedNode == null)
                {
                    return;
                }

                if (GEObüroMain.GBEinstellungen.EnaioRestKonfiguration.AntragAbgebrochenVorgangsart.ID == -1)
                {
                    userCommunicator.Value.Info("Service BW Portal-Antrag abschließen",
                        "Bitte wählen Sie in den GEObüro-Einstellungen zuerst eine Auswahl für \"BW Antrag abgebrochen Vorgangsart\".");
                    return;
                }

                DataRow r = currentClickedNode.Tag as DataRow;

                int auftragsId = Convert.ToInt32(r["ID"]);

                int bwPortalID = GetCurrentBwEnaioId().Value;

                var requester = new BwEnaioREST.BwPortalWebRequester(
                  GEObüroMain.GBEinstellungen.EnaioRestKonfiguration.EnaioUrl,
                  GEObüroMain.GBEinstellungen.EnaioRestKonfiguration.EnaioUsername,
                  GEObüroMain.GBEinstellungen.EnaioRestKonfiguration.EnaioPasswort);

                // The application is set to cancelled and the cancel process type is logged on the
                // order whatever the answer; the answer counts as an error when it contains
                // "error" in any letter case.
                var antwort = requester.UpdateVermessungsantrag(bwPortalID, BwEnaioREST.Json.BwPortal.StatusWorkflow.storniert, null);

                AddVorgangToAuftrag(auftragsId, GEObüroMain.GBEinstellungen.EnaioRestKonfiguration.AntragAbgebrochenVorgangsart.ID);
                if (!antwort.ToLower().Contains("error"))
                {
                    userCommunicator.Value.Info("Service BW Portal-Antrag stornieren",
                        "Der Antrag wurde in enaio abgebrochen.");
                }
                else
                {
                    userCommunicator.Value.Error("Service BW Portal-Antrag stornieren",
                        $"Beim Abbrechen des Antrags ist ein Fehler aufgetreten.\n\n{antwort}");
                }
            }
            catch (Exception ex)
            {
                userCommunicator.Value.Error("Service BW Portal-Antrag stornieren",
                    ex);
            }
        }

        private int? GetCurrentBwEnaioId()
        {
            // Null when no node is clicked, no mapping row exists or the value is not an int.
            int? bwPortalID = default;

            if (currentClickedNode != null)
            {
                DataRow r = currentClickedNode.Tag as DataRow;
                string auftragsId = r["ID"].ToString();

                using (var command = dbConnector.Value.CreateCommand(
                    $"Select BwEnaioId from BwEnaioAuftrag where [#Auftrag]={auftragsId}"))
                {
                    bwPortalID = command.ExecuteScalar() as int?;
                }
            }

            return bwPortalID;
        }

        private bool HasHauptauftrag()
        {
            bool hasHauptauftrag = false;
            var dataRow = currentClickedNode?.Tag as DataRow;
            if (dataRow != null)
            {
                // DBNull prints as empty, so top-level orders give false.
                hasHauptauftrag = !string.IsNullOrEmpty(dataRow["#Auftrag#Hauptauftrag"].ToString());
            }

            return hasHauptauftrag;
        }

        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label editing is switched off again first, so only menu actions can start it.
            treeView1.LabelEdit = false;

            DataRow r = e.Node.Tag as DataRow;
            int id = -1;
            // Nothing is written when the edit was cancelled (null label), left empty or unchanged
            // from the bare value menuNummer_Click or menuAbschnitt_Click put in.
            if (r != null && e.Label != null && e.Label.Length > 0 && e.Label != e.Node.Text)
            {
                string sql;
                object[] werte;
                string s = e.Label.Trim();
                switch (editElem)
                {
                    case "Abschnittname":
                        sql = "update gbauftrag set abschnittname=? where id=" + r["ID"];
                        id = (int)r["ID"];
                        werte = new object[] { s };
                        break;

                    case "Abschnitt":
                        // Non-numeric or non-positive input ends as 0 and empties s, so no update
                        // runs: "abc" and "-3" are both ignored.
                        int abschnitt = 0;
                        try
                        {
                            abschnitt = Int32.Parse(s);
                        }
                        catch { }
                        if (abschnitt <= 0)
                            s = "";

                        sql = "update gbauftrag set abschnitt=? where id=" + r["ID"];
                        id = (int)r["ID"];
                        werte = new object[] { abschnitt };
                        break;

                    // Any other editElem edits the order number. It is upper-cased and cut to
                    // MaxAuftragLength, e.g. "ab-12" becomes "AB-12". The update hits rows still
                    // holding the old number that are the order itself or its direct children, so
                    // sections sharing the number follow the rename.
                    default:
                    case "Nummer":
                        sql = "update gbauftrag set nummer=? where nummer=?" + string.Format(" AND (ID={0} OR #Auftrag#Hauptauftrag={0})", r["ID"]);
                        s = s.ToUpper();
                        if (s.Length > MaxAuftragLength)
                            s = s.Substring(0, MaxAuftragLength);
                        id = (int)r["ID"];
                        werte = new object[] { s, r["Nummer"].ToString() };
                        break;
                }

                // An empty s, after parsing or truncation, skips the database write, though the
                // tree is still rebuilt below.
                if (s.Length > 0)
                {
                    OleDbCommand command = GBDB.Instance.CreateCommand(sql);
                    foreach (object wert in werte)
                        command.Parameters.Add(GBDB.Instance.CreateParameter(wert));
                    try
                    {

                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                // When the edited row is the form's current record, order lookups are flagged for
                // reload and the navigator is refreshed.
                if (id.ToString() == FormDetail.ID)
                {
                    MarkForLookUpEditReload("GBAuftrag");
                    FormDetail.ReloadNavigator();
                }
            }
            // Without a resolvable ID the tree is rebuilt around the edited row's ID instead; id
            // stays -1 when nothing was edited, which just clears the tree.
            if (this.ID == -1)
            {
                Reload(id);
            }
            else
            {
                Requery();
            }
            // The typed text is never applied to the node; labels come only from the rebuilt rows.
            e.CancelEdit = true;
        }
        public override void Reset()
        {
            // A selected project node keeps the tree as it is.
            if (!IsProjekt(SelectedNode))
            {

                this.ClearNodes();
                base.Reset();
            }
        }

        public bool IsEmpty()
        {
            return this.treeView1.Nodes.Count == 0;
        }

        public override void SaveChanges()
        {
            // Nothing is written here; every change made through this control has already gone to
            // the database directly.
            this.ClearNodes();

        }

        //wird benötigt, wenn ein Teil des Baums gelöscht wird
        public object GetFolgeID()
        {
            // Picks the node to show after the selected one is deleted: next sibling, else
            // previous sibling, else parent. Returns null when that node is missing or a project
            // node, else its row ID via NodeID.
            TreeNode node = this.treeView1.SelectedNode;
            if (node.NextNode != null)
                node = node.NextNode;
            else if (node.PrevNode != null)
                node = node.PrevNode;
            else
                node = node.Parent;

            if (!isAuftrag(node) && !isAbschnitt(node))
                return null;

            return NodeID(node);
        }

        public int GetSelectedId()
        {
            // Prefers the row ID; for a project node the int tag is used and turned back into a
            // project ID by GetSelectedId(string), and an empty ID yields 0.
            var node = SelectedNode;
            var id = GetAuftragId(node);

            if (string.IsNullOrEmpty(id) && node.Tag is int tag)
            {
                id = tag.ToString();
            }

            return GetSelectedId(id);
        }

        private int GetSelectedId(string id)
        {
            if (AuftragProjektId.IsProjekt(id))
            {
                //projekt
                return AuftragProjektId.ConvertToProjektId(id);
            }

            return string.IsNullOrEmpty(id) ? 0 : int.Parse(id);
        }

        public string GetIDs()
        {
            // Comma list of the selected node and all its descendants in pre-order, e.g. "3,7,12";
            // empty when nothing is selected.
            StringBuilder s = new StringBuilder();
            if (this.SelectedNode != null)
                GetIDs(SelectedNode, s);
            return s.ToString();
        }

        public string GetSuperIDs()
        {
            // Walks from the selected node up to, but not including, the project node: section 12
            // under order 7 under order 3 gives "12,7,3".
            StringBuilder s = new StringBuilder();
            TreeNode node = SelectedNode;
            while (node != null && !IsProjekt(node))
            {
                DataRow r = node.Tag as DataRow;
                if (r != null)
                {
                    if (s.Length > 0)
                        s.Append(',');
                    s.Append(r["ID"]);
                }
                node = node.Parent;
            }

            return s.ToString();
        }

        private void GetIDs(TreeNode n, StringBuilder s)
        {

            // Nodes without a row, i.e. project nodes, add no ID but their children are still
            // visited.
            string id = GetAuftragId(n);
            if (!string.IsNullOrEmpty(id))
            {
                if (s.Length > 0)
                    s.Append(',');
                s.Append(id);
            }

            foreach (TreeNode t in n.Nodes)
                GetIDs(t, s);
        }

        private string GetAuftragId(TreeNode n)
        {
            DataRow r = n.Tag as DataRow;
            return r?["ID"]?.ToString();
        }

        public string GetZusammenfassungIDs()
        {
            // Selected row ID plus its direct child sections only; sub-orders and their sections
            // are left out, and project nodes yield an empty string.
            DataRow r = SelectedNode.Tag as DataRow;
            if (r == null)
                return "";
            StringBuilder s = new StringBuilder();
            s.Append(r["ID"]);

            foreach (TreeNode t in SelectedNode.Nodes)
                if (isAbschnitt(t))
                {
                    DataRow rSub = (DataRow)t.Tag;
                    s.Append(",");
                    s.Append(rSub["ID"]);
                }

            return s.ToString();
        }

        protected override void Requery()
        {
            // Rebuilds around the selected node's ID, so the same node is selected again after the
            // reload.
            Reload(ID);
        }

        public void Reload()
        {
            // Uses the form's record ID and ignores the tree selection; a non-numeric form ID does
            // nothing.
            if (Int32.TryParse(this.FormDetail.ID, out int id))
            {
                Reload(id);
            }
        }

        private void Reload(int id)
        {
            // Clearing first means SetSelect always rebuilds, since the empty tree has no matching
            // node; -1 leaves the tree empty.
            this.ClearNodes();
            if (id != -1)
            {
                SelectEventArgs e = new SelectEventArgs("Auftrag", id);
                SetSelect(e);
            }
        }

        protected override object NodeID(TreeNode n)
        {
            if (n != null)
            {
                // Project nodes map to -1, row nodes to their ID, anything else to null.
                if (this.IsProjekt(n))
                    return -1;

                DataRow r = n.Tag as DataRow;
                if (r != null)
                    return r["ID"];
            }

            return null;
        }

        protected override void OnDragOver(TreeNode dropOverNode, System.Windows.Forms.DragEventArgs e)
        {
            #region gleicher Node?

            // Dropping the selected node onto itself is refused.
            if (treeView1.SelectedNode == dropOverNode)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            #endregion

            #region DataObject

            if (e.Data.GetDataPresent(typeof(AuftragNode)))
            {
                #region Node

                // Tree-internal moves: after the base check, sections can be neither moved nor
                // targets, and a node with no parent node can be dropped only onto an order.
                base.OnDragOver(dropOverNode, e);

                if (e.Effect != DragDropEffects.None)
                {
                    AuftragNode sourceNode = (AuftragNode)e.Data.GetData(typeof(AuftragNode));
                    //Abschnitte dürfen nicht verschoben werden
                    if (isAbschnitt(dropOverNode) || isAbschnitt(sourceNode) || (!isAuftrag(dropOverNode) && !isAuftrag(sourceNode.Parent) && !IsProjekt(sourceNode.Parent)))
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }

                #endregion
            }
            else if (e.Data.GetDataPresent(typeof(DataRow[])))
            {
                //Rows von anderem Auftrag verschieben

                DataRow[] rows = (DataRow[])e.Data.GetData(typeof(DataRow[]));
                // Rows carrying a #Tätigkeitsart or #Nebenkostenart column may be dropped onto any
                // order or section that is neither locked nor archived.
                bool IstNichtVerschieben = rows.Length > 0 && (rows[0].Table.Columns.Contains("#Tätigkeitsart") ||
                    rows[0].Table.Columns.Contains("#Nebenkostenart"));
                // Other rows need Alt held (key-state bit 32), or a section on either side with
                // target and selected node being parent and child or siblings. No target, a
                // project node, a locked or an archived order refuse every drop.
                if (
                    (dropOverNode == null) ||
                    IsProjekt(dropOverNode) ||
                    IsAuftragGesperrt(dropOverNode) ||
                    IsAuftragArchiviert(dropOverNode) ||
                    (
                     (e.KeyState & 32) == 0
                     && !IstNichtVerschieben
                     && (!(isAbschnitt(dropOverNode) || isAbschnitt(SelectedNode))
                         || ((treeView1.SelectedNode.Parent != dropOverNode)
                             && (dropOverNode.Parent != treeView1.SelectedNode)
                             && (treeView1.SelectedNode.Parent != dropOverNode.Parent)))
                     )
                    )
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
            }
            else
            {
                // Any other payload type is refused.
                e.Effect = DragDropEffects.None; //none of our accepted data was there
            }

            #endregion
        }

        private bool IsAuftragGesperrt(TreeNode dropOverNode)
        {
            var dr = getDataRow(dropOverNode);
            var gesperrtSeit = dr?["gesperrt_seit"];

            // Locked when gesperrt_seit holds a date at or before now; a future date or DBNull is
            // not locked.
            return gesperrtSeit is DateTime && (DateTime)gesperrtSeit <= DateTime.Now;
        }

        private bool IsAuftragArchiviert(TreeNode dropOverNode)
        {
            var dr = getDataRow(dropOverNode);
            var gesperrtSeit = dr?["archiviert"];

            // Only a boolean true counts as archived.
            return gesperrtSeit is bool && (bool)gesperrtSeit == true;
        }

        protected override bool OnDragDrop(TreeNode dropOverNode, IDataObject dropData)
        {
            // A tree node becomes a child of the target order, or top-level when dropped onto a
            // project node or empty space (no target row). An address marker goes to the address
            // behavior for the target order, and rows from another control are re-pointed to the
            // target order. Returns whether anything moved.
            bool moved = false;
            DataRow dropOverNodeRow = getDataRow(dropOverNode); //null if root
            object neuerHauptauftrag = dropOverNodeRow?["ID"];

            if (dropData.GetDataPresent(typeof(AuftragNode)))
            {
                AuftragNode dropNode = (AuftragNode)dropData.GetData(typeof(AuftragNode));
                moved = MoveAuftrag(dropOverNode, moved, dropOverNodeRow, neuerHauptauftrag, dropNode);
            }
            else if (IsAdressVerschiebung(dropData))
            {
                int auftragId = (int)dropOverNodeRow["ID"];
                var behavior = new AuftragAdresseDropOnAuftrag(userCommunicator, dbConnector, this);
                moved = behavior.MoveAdresseToAuftrag(auftragId, dropData);
            }
            else if (dropData.GetDataPresent(typeof(DataRow[])) && neuerHauptauftrag != null)
            {
                DataRow[] rows = (DataRow[])dropData.GetData(typeof(DataRow[]));
                moved = MoveAuftragRows(dropData, neuerHauptauftrag, rows);
            }
            return moved;
        }

        private bool IsAdressVerschiebung(IDataObject dropData)
        {
            // Address drags are recognised by a string payload equal to "GBAuftragAdresse".
            return (dropData.GetDataPresent(typeof(string)) &&
                                dropData.GetData(typeof(string)).Equals("GBAuftragAdresse"));
        }

        private bool MoveAuftragRows(IDataObject dropData, object neuerHauptauftrag, DataRow[] rows)
        {
            // Only rows with an #Auftrag column, dragged from a control nested inside a GBAuftrag
            // control, are moved.
            if (rows[0].Table.Columns.Contains("#Auftrag"))
            {
                //Rows von anderem Auftrag verschieben
                GBControl quellObjekt = (GBControl)dropData.GetData(typeof(GBControl));
                Control wrapper = FindGBAuftragControl(quellObjekt);

                if (wrapper != null)
                {
                    //quelle ist ein gbauftrag control, die hauptauftrag-id wird also gesetzt

                    MoveAuftragInRowsTo(neuerHauptauftrag, rows, quellObjekt);
                    return true;
                }
            }

            return false;
        }

        private void MoveAuftragInRowsTo(object neuerHauptauftrag, DataRow[] rows, GBControl saveByControl)
        {
            foreach (DataRow r in rows)
            {
                // Unchanged rows are marked modified so the source control's save writes them;
                // after saving, the form's object controller refreshes.
                if (r.RowState == DataRowState.Unchanged)
                    r.SetModified();
                r["#Auftrag"] = neuerHauptauftrag;
            }

            saveByControl.SaveChanges();
            ((FormDetail)FindForm()).ObjektController.OnAktualisieren();
        }

        private static Control FindGBAuftragControl(GBControl quellObjekt)
        {
            var sender = (Control)quellObjekt;
            // Walks up the parent chain to the nearest GBAuftrag ancestor and returns null when
            // there is none.
            while (!(sender is GBAuftrag) && sender != null)
            {
                sender = sender.Parent;
            }
            return sender;
        }

        private bool MoveAuftrag(TreeNode dropOverNode, bool moved, DataRow dropOverNodeRow, object neuerHauptauftrag, TreeNode dropNode)
        {
            DataRow dr = getDataRow(dropNode);
            try
            {
                string u = "";
                // A section would also take over the target's number; OnDragOver keeps sections
                // from being dragged, so this branch runs only when that check is bypassed.
                if (!(dr["Abschnitt"] is DBNull))
                    u = ", nummer=?";
                object projekt = null;

                // The project comes from the new parent, stays the row's own when dropped onto the
                // project node, and is null when neither applies, e.g. a drop on empty space.
                if (neuerHauptauftrag != null)
                {
                    projekt = GBDB.Instance.CreateCommand(
                        "select #Projekt from GBAuftrag where id=" + neuerHauptauftrag).ExecuteScalar();
                }
                else if (IsProjekt(dropOverNode))
                {
                    projekt = dr["#Projekt"];
                }

                string sql = $"update GBAuftrag set #Auftrag#Hauptauftrag=?, #Projekt=?{u} where id=?";
                using (OleDbCommand command = GBDB.Instance.CreateCommand(sql))
                {
                    command.Parameters.Add(GBDB.Instance.CreateParameter(neuerHauptauftrag));
                    command.Parameters.Add(GBDB.Instance.CreateParameter(projekt));
                    // Parameter order has to match the placeholders: parent, project, the optional
                    // number, then id.
                    if (u.Length > 0)
                        command.Parameters.Add(GBDB.Instance.CreateParameter(dropOverNodeRow["Nummer"]?.ToString()));
                    command.Parameters.Add(GBDB.Instance.CreateParameter(dr["ID"]));
                    command.ExecuteNonQuery();
                }

                var ids = new StringBuilder();
                // The same project is then written to the dragged node's whole subtree, which
                // GetIDs lists including the node itself.
                GetIDs(dropNode, ids);
                if (ids.Length > 0)
                {
                    using (OleDbCommand command = GBDB.Instance.CreateCommand("update GBAuftrag set #Projekt=? where id in (" + ids + ")"))
                    {
                        command.Parameters.Add(GBDB.Instance.CreateParameter(projekt));
                        command.ExecuteNonQuery();
                    }
                }
                moved = true;
            }
            catch (Exception except)
            {
                // Errors are shown to the user and leave moved as it was passed in.
                ErrorMessage(ml.ml_string(4089, "Der Auftrag konnte nicht verschoben werden\n") + except.Message);
            }

            return moved;
        }
        public bool isAbschnitt(TreeNode n)
        {
            // Node kinds rest on ImageIndex alone: 4 section, -1 order, 0 project.
            return n != null && n.ImageIndex == 4;
        }
        private bool isAuftrag(TreeNode n)
        {
            return n != null && n.ImageIndex == -1;
        }
        public bool IsProjekt(TreeNode n)
        {
            return n != null && n.ImageIndex == 0;
        }
        protected DataRow getDataRow(TreeNode node)
        {
            // Null for a null node, project nodes and nodes without a row tag.
            if (node != null && node.Tag is DataRow)
                return (DataRow)node.Tag;

            return null;
        }

        private void AuftragFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Filter changes only flag a rebuild for the next SetSelect.
            mustRequery = true;
        }
        /// <summary>
        /// Lazily resolved, so the database instance is fetched only on first use.
        /// </summary>
        private readonly Lazy<IDbConnector> dbConnector;
        private readonly Lazy<IUserCommunicator> userCommunicator;
        /// <summary>
        /// Set by filter changes and cleared at the end of SetSelect.
        /// </summary>
        private bool mustRequery = false;
        /// <summary>
        /// Maximum order-number length, used to cut renamed numbers and passed to the copy dialog;
        /// it is not set inside this control, and at 0 every renamed number is cut to empty and
        /// nothing is written.
        /// </summary>
        public int MaxAuftragLength;


        private AbschnittRepository abschnittRepository;
        #endregion
        /// <summary>
        /// Node SetSelect last wanted selected; the deferred mouse-up handler reapplies it.
        /// </summary>
        private TreeNode active = null;

        private MenuItem menuItemAuftragKopieren;

        private MenuItem menuItemAbschnittAnlegen;

        private MenuItem menuItemAbschnittKopieren;

        private MenuItem menuItemTrenner1;

        private MenuItem menuItemUnterauftragVon;

        private MenuItem menuItemStammauftrag;

        private MenuItem menuItemTrenn2;

        private MenuItem menuItemNummerÄndern;

        private MenuItem menuItemAbschnittsnamenÄndern;

        private MenuItem menuItemAbschnittsnummerÄndern;

        private MenuItem menuItemTrennTechnDaten;

        private MenuItem menuItemTechnischeDaten;

        private MenuItem menuItemTrennDelete;

        private MenuItem menuItemTrennRechnungsAnsatz;

        private MenuItem menuItemRechnungsAnsatz;

        private MenuItem menuItemRechnungsAnsatzAnzeigen;

        private MenuItem menuItemTrennSchriftverkehr;
        private MenuItem menuItemTrennPortalEnaio;
        private MenuItem menuItemBwPortalAntragSenden;
        private MenuItem menuItemBwPortalAntragStornieren;
        /// <summary>
        /// Full ordered list from GetItemsByOrder, including items later removed from the menu; the
        /// popup toggles visibility through it.
        /// </summary>
        private MenuItem[] auftragsMenuItems;
        private MenuItem menuItemSchriftverkehrVoransicht;
        private MenuItem menuItemSchriftverkehrDokumentErzeugen;

        /// <summary>
        /// Column the current label edit targets: "Nummer", "Abschnitt" or "Abschnittname".
        /// </summary>
        private string editElem;
    }
}
