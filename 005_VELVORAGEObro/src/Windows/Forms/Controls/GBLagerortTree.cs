/*
 * Shows storage locations as a tree under an "Alle Lagerorte" root, with a fixed node (ID -2) that
 * collects orders that have no location. SetSelect reloads the GBLagerort rows and builds one
 * LagerOrtNode per row into nodeHash, keyed by ID. It hangs each node under its parent, then fills
 * in each node's own order count and its count of orders moved in by other users since lastVisit.
 * SetGesamtAuftragsAnzahl rolls these counts up into each label and bold state. Expanded states,
 * and the ID restored through Settings, survive a rebuild. Context menu items and label editing
 * create, rename, describe and delete locations in the database, while drag and drop reparents
 * locations or moves files and orders into a location.
 */
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Aktenfinder;
using VELVORA.GEObüro.Aktenfinder.Models;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Ressource;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
public class GBLagerortTree : ContextMenuItemTree
{
    #region Felder
    private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Start of the window for "new orders": the history query counts entries dated on or after
    /// this value, and Settings replaces it with the time saved at the last session.
    /// </summary>
    private DateTime lastVisit = DateTime.Today;
    private System.ComponentModel.IContainer components;
    private MenuItem menuHinzufügen;
    private MenuItem menuItemÄndern;
    private MenuItem menuItemBeschreibungÄndern;
    private MenuItem menuItemLöschen;
    private Lagerort lagerort = new Lagerort();
    /// <summary>
    /// ID of a node to expand fully on the next rebuild, taken from Settings; -1 means none, and
    /// SetSelect resets it to -1 at its end so it applies once.
    /// </summary>
    private int expandID = -1;
    /// <summary>
    /// Set only by a right click, so context menu actions work on the node under the cursor; null
    /// otherwise.
    /// </summary>
    private TreeNode clickedNode;
    private TreeNode rootNode = new TreeNode("Alle Lagerorte");
    /// <summary>
    /// Fixed pseudo location with ID -2, so it never clashes with database IDs or with -1, which
    /// marks a new node not yet saved; it is reused across rebuilds rather than recreated.
    /// </summary>
    private LagerOrtNode nichtZugeordneteAufträgeNode = new LagerOrtNode(-2, ml.ml_string(2359, "undefiniert"), ml.ml_string(2360, "Nicht zugewiesene Aufträge."));
    private DataTable table = new DataTable();
    /// <summary>
    /// Maps location ID to LagerOrtNode for the current tree, including the pseudo node under -2;
    /// null means the next SetSelect must rebuild.
    /// </summary>
    private Hashtable nodeHash;

    #endregion

    #region Properties

    /// <summary>
    /// Prefers the node hit by the last right click and falls back to the selected node after a
    /// left click or NewLagerort.
    /// </summary>
    public TreeNode ClickedNode
    {
        get {
            if (clickedNode == null) {
                return treeView1.SelectedNode;
            }
            return clickedNode;
        }
    }

    #endregion

    #region Public Methods

    public GBLagerortTree()
    {
        InitializeComponent();
        nodeType = typeof(LagerOrtNode);
        // Gives the pseudo node a one-column DataRow as its Tag, so it carries a row like the
        // nodes built from GBLagerort rows.
        table.Columns.Add("ID", typeof(int));
        DataRow row = table.NewRow();
        row["ID"] = nichtZugeordneteAufträgeNode.ID;
        table.Rows.Add(row);
        table.AcceptChanges();
        nichtZugeordneteAufträgeNode.Tag = row;
        ImageList myImageList = new ImageList();
        myImageList.Images.AddRange(new Bitmap[] {
            Icons16.Archive_16x16,
            Icons16.Archive_Lock_16x16,
            Icons16.Archive_Unlock_16x16
        });
        // Image 0 is used only by the root, 1 by unselected nodes and 2 by the selected node.
        treeView1.ImageList = myImageList;
        treeView1.ImageIndex = 1;
        treeView1.SelectedImageIndex = 2;
        rootNode.ImageIndex = 0;
        rootNode.SelectedImageIndex = 0;
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.SuspendLayout();
        this.treeView1.LineColor = System.Drawing.Color.Black;
        this.treeView1.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView1_AfterLabelEdit);
        this.treeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDown);
        this.Name = "GBLagerortTree";
        this.ResumeLayout(false);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Saves [time of saving, ID of the selected location or -1, base settings]; the time becomes
    /// lastVisit on restore, so new orders are counted from the end of the previous session.
    /// </summary>
    public override object Settings
    {
        get {
            int expandID = -1;
            if (this.treeView1.SelectedNode is LagerOrtNode) {
                expandID = ((LagerOrtNode)treeView1.SelectedNode).ID;
            }
            return new object[] { DateTime.Now, expandID, base.Settings };
        }
        // Each element is applied only if present and of the expected type, so a shorter or partly
        // invalid array still restores what it can.
        set {
            if (value is System.Array) {
                object[] Data = (object[])value;
                if (Data.Length >= 1 && Data[0] is DateTime) {
                    lastVisit = (DateTime)Data[0];
                }
                if (Data.Length >= 2 && Data[1] is int) {
                    expandID = (int)Data[1];
                }
                if (Data.Length >= 3) {
                    base.Settings = Data[2];
                }
            }
        }
    }

    /// <summary>
    /// Clearing clickedNode makes the add handler use the selected node as parent, or the root when
    /// no location is selected.
    /// </summary>
    public void NewLagerort()
    {
        this.clickedNode = null;
        this.menuHinzufügen_Click(this, EventArgs.Empty);
    }

    protected override void afterDeleted()
    {
        // Rebuilds the tree without the deleted nodes, then moves the selection to the pseudo
        // node.
        SetSelect(null);
        ResetSelection();
        base.afterDeleted();
    }

    public AkteMoveController AkteMoveController { get; set; }

    protected override bool Delete()
    {
        return DoDelete();
    }

    public bool DoDelete()
    {
        LagerOrtNode node = this.ClickedNode as LagerOrtNode;
        return Delete(node);
    }

    public void ResetSelection()
    {
        treeView1.SelectedNode = nichtZugeordneteAufträgeNode;
    }

    public void _Requery()
    {
        // Clearing nodeHash forces the next SetSelect to rebuild even when it is given a
        // selection.
        nodeHash = null;
        Requery();
    }

    public override void SaveChanges()
    {
    }

    public void SelectRootNode()
    {
        treeView1.SelectedNode = this.rootNode;
    }

    /// <summary>
    /// With null or no existing node map, rebuilds the whole tree and its counts; with arguments it
    /// then selects the location named by ElementId, where an empty ElementId means the pseudo
    /// node.
    /// </summary>
    public override void SetSelect(SelectEventArgs e)
    {
        Hashtable hash = null;
        if (treeView1.Nodes.Count == 0) {
            treeView1.Nodes.Add(rootNode);
            nodeHash = null;
        } else {
            hash = new Hashtable();
            getExpandedStates(hash, rootNode);
        }
        if (e == null || nodeHash == null) {
            //Einfaches SELECT-Statement
            string sql = "select * from GBLagerort order by #Lagerort#übergeordnet,name";
            // The ordering by parent, then name, keeps siblings sorted by name when createTree
            // adds them in row order.
            base.SetSelect(new SelectEventArgs(sql));
            nodeHash = createTreeNodes();
            createTree(nodeHash, hash);

            //Anzahl der Aufträge je Lagerort
            sql = "select case when GBAuftrag.#Lagerort is null then " +
                nichtZugeordneteAufträgeNode.ID.ToString() + " else GBAuftrag.#Lagerort end #Lagerort, " +
                "count(GBAuftrag.ID) as anzahl_aufträge " +
                "from GBAuftrag " +
                "where Abschnitt is null " +
                "and " + GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("GBAuftrag.ID", true, false) +
                "group by GBAuftrag.#Lagerort";
            // Orders with no location are mapped to the pseudo ID -2 in SQL, and getID also maps
            // any non-int value to -2, so the pseudo node receives those counts.
            using (OleDbDataReader dr = GBDB.Instance.CreateCommand(sql).ExecuteReader())
            {
                while (dr.Read())
                {
                    int ID = getID(dr["#Lagerort"]);
                    ((LagerOrtNode)nodeHash[ID]).AnzahlAufträge = (int)dr["anzahl_aufträge"];
                }
            }

            // Counts history entries per location since lastVisit made by users other than the
            // current one; the two ? parameters are bound in order, first the date, then the user
            // ID.
            sql = "select #Lagerort, " +
                "count(#Auftrag) as Anzahl_Neue_Aufträge " +
                    "from GBLagerOrtHistorie where Datum >= ? and #Benutzer != ? and " + GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("#Auftrag", true, false) +
                    "group by #LagerOrt";
            OleDbCommand command = GBDB.Instance.CreateCommand(sql);
            command.Parameters.Add(GBDB.Instance.CreateParameter(lastVisit));
            command.Parameters.Add(GBDB.Instance.CreateParameter(GBForm.UserID));
            using (OleDbDataReader dr = command.ExecuteReader())
            {
                while (dr.Read())
                {
                    int ID = getID(dr["#Lagerort"]);
                    ((LagerOrtNode)nodeHash[ID]).AnzahlNeueAufträge = (int)dr["Anzahl_Neue_Aufträge"];
                }
            }

            //Anzahl aller enthaltenen Aufträge berechnen
            foreach (LagerOrtNode node in rootNode.Nodes) {
                // Runs once per top-level node; the recursion sets every label to
                // "name(own/total)" and makes a branch bold when it or any descendant has new
                // orders.
                SetGesamtAuftragsAnzahl(node);
            }

            // A location ID restored from Settings is opened with all its descendants.
            if (expandID != -1) {
                object node = nodeHash[expandID];
                if (node != null) {
                    ((TreeNode)node).ExpandAll();
                }
            }
            rootNode.Expand();
            Refresh();
        }
        //Übergebene ID auswählen und darauf scrollen
        if (e != null) {
            int id = nichtZugeordneteAufträgeNode.ID;
            if (e.ElementId != "") {
                // ElementId is expected to be an integer string; an ID that is not in nodeHash
                // leaves the selection unchanged.
                id = Convert.ToInt32(e.ElementId);
            }
            if (nodeHash != null && nodeHash.Contains(id))
            {
                // The selection change is bracketed by the intern flag, which marks it as set by
                // this code rather than by the user.
                intern = true;
                treeView1.SelectedNode = (TreeNode)nodeHash[id];
                if (treeView1.SelectedNode != null) {
                    treeView1.SelectedNode.Expand();
                }
                intern = false;
            }
        }
        // Runs on every path, so a restored expand ID only takes effect on the first rebuild.
        expandID = -1;
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Drop rules: a location may not be moved out of, or into, the pseudo node; files cannot go
    /// onto the root or onto the location they are shown from; a foreign tree node is accepted only
    /// if its row has a null Abschnitt and the target is not the root.
    /// </summary>
    protected override void OnDragOver(TreeNode dropOverNode, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(typeof(LagerOrtNode))) {
            LagerOrtNode sourceNode = (LagerOrtNode)e.Data.GetData(typeof(LagerOrtNode));
            if (sourceNode == null  ||
                dropOverNode == null  ||
                sourceNode == nichtZugeordneteAufträgeNode || dropOverNode == nichtZugeordneteAufträgeNode) {
                e.Effect = DragDropEffects.None;
                return;
            }
            base.OnDragOver(dropOverNode, e);
        } else if (e.Data.GetDataPresent(typeof(IAkte[]))) {
            if (dropOverNode == null  ||
                dropOverNode == rootNode  || dropOverNode == treeView1.SelectedNode) {
                e.Effect = DragDropEffects.None;
                return;
            }
        } else if (e.Data.GetDataPresent(typeof(TreeNode))) {
            TreeNode sourceNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (dropOverNode == null ||
                !((sourceNode.Tag as DataRow) != null &&
                  ((DataRow)sourceNode.Tag)["Abschnitt"] is DBNull &&
                  dropOverNode != rootNode)) {
                e.Effect = DragDropEffects.None;
                return;
            }
        } else {
            e.Effect = DragDropEffects.None;
        }
    }

    protected override bool OnDragDrop(TreeNode dropOverNode, IDataObject dropData)
    {
        bool ret = false;
        object parentID = null;
        // Dropping on the root gives a null parent, which makes a moved location top-level.
        if (dropOverNode != rootNode) {
            parentID = ((LagerOrtNode)dropOverNode).ID;
        }
        if (dropData.GetDataPresent(typeof(LagerOrtNode))) {
            (dropData.GetData(typeof(LagerOrtNode)) as LagerOrtNode).Lagerort.Parent = parentID;
            ret = true;
        } else if (dropData.GetDataPresent(typeof(IAkte[]))) {
            // Dropping on the pseudo node gives a null target, which removes the location from the
            // files.
            string targetLagerort = null;
            if (dropOverNode != nichtZugeordneteAufträgeNode) {
                targetLagerort = parentID.ToString();
            }
            string message = null;
            // The optional remark is asked once per drop and applied to every dropped file.
            if (GEObüroMain.GBEinstellungen.LagerortBemerkungEingeben) {
                using (BemerkungsForm form = new BemerkungsForm()) {
                    form.ShowDialog(this.FindForm());
                    message = form.TextBox.Text as string;
                }
            }
            foreach (IAkte akte in (IAkte[])dropData.GetData(typeof(IAkte[]))) {
                akte.Bemerkung = message;
                // Counts are adjusted locally for each file: one less on the selected source
                // location, one more on the target, then both subtrees are relabelled, without
                // reloading from the database.
                LagerOrtNode node = treeView1.SelectedNode as LagerOrtNode;
                if (node != null) {
                    node.AnzahlAufträge--;   //Auftrag dort entfernt
                    node = dropOverNode as LagerOrtNode;
                    node.AnzahlAufträge++;   //Auftrag hier neu
                    SetGesamtAuftragsAnzahl(node);
                }
                node = treeView1.SelectedNode as LagerOrtNode;
                if (node != null) {
                    SetGesamtAuftragsAnzahl(node);
                }
                Refresh();
            }
            // The controller receives the target as a nullable int, so the pseudo node becomes
            // null; it then performs the move.
            AkteMoveController.TargetLagerortId = targetLagerort == null ? (int?)null : Int32.Parse(targetLagerort);
            AkteMoveController.MoveArtikel();
            ret = true;
        } else if (dropData.GetDataPresent(typeof(TreeNode))) {
            string targetLagerort = null;
            if (dropOverNode != nichtZugeordneteAufträgeNode) {
                targetLagerort = parentID.ToString();
            }
            string comment = null;
            if (GEObüroMain.GBEinstellungen.LagerortBemerkungEingeben) {
                using (BemerkungsForm form = new BemerkungsForm()) {
                    form.ShowDialog(this.FindForm());
                    comment = form.TextBox.Text as string;
                }
            }
            TreeNode sourceNode = (TreeNode)dropData.GetData(typeof(TreeNode));
            if (sourceNode.Tag is DataRow)
            {
                DataRow dr = (DataRow)(sourceNode.Tag);
                // Only a row from a GBAuftrag table with an ID column is treated as an order; it
                // is assigned to the target, logged with the remark, and the tree is rebuilt to
                // show new counts.
                if (dr.Table.TableName == "GBAuftrag" &&
                    dr.Table.Columns.Contains("ID")) {
                    int orderId = (int)dr["ID"];
                    Lagerort.AddAuftrag(orderId, targetLagerort);
                    Lagerort.Log(orderId, targetLagerort, comment);
                    _Requery();
                }
            }
            ret = true;
        }
        return ret;
    }

    /// <summary>
    /// Deletes the node and all its descendants in one transaction; any exception rolls back and
    /// returns false, and the pseudo node is never deleted.
    /// </summary>
    protected bool Delete(LagerOrtNode node)
    {
        bool ret = false;
        if (node != nichtZugeordneteAufträgeNode) {
            GBDB.Instance.BeginTransaction();
            try {
                Lagerort.Delete(getIDs(node));
                GBDB.Instance.CommitTransaction();
                ret = true;
            } catch {
                GBDB.Instance.RollbackTransaction();
            }
        }
        return ret;
    }
    #endregion

    #region Custom Code
    public IGBObjekt ObjektController { get; set; }

    protected override void OnContextMenuChanged(EventArgs e)
    {
        base.OnContextMenuChanged(e);
        // Builds the four entries each time a context menu is assigned; ContextMenu_Popup sets
        // their enabled states when the menu opens.
        menuHinzufügen = new ContextMenuItem(
            ml.ml_string(201, "Hinzufügen"),
            Icons16.Archive_New_16x16,
            Shortcut.None,
            new EventHandler(menuHinzufügen_Click));
        menuItemÄndern = new ContextMenuItem(
            ml.ml_string(2362, "Name ändern"),
            Icons16.Aktenfinder_Name_ändern_16x16,
            Shortcut.None,
            new EventHandler(menuÄndern_Click));
        menuItemBeschreibungÄndern = new ContextMenuItem(
            ml.ml_string(2363, "Beschreibung ändern"),
            Icons16.Aktenfinder_Name_ändern_16x16,
            Shortcut.None,
            new EventHandler(menuBeschreibungÄndern_Click));
        menuItemLöschen = new ContextMenuItem(
            ml.ml_string(108, "Löschen"),
            Icons16.Delete_Red_16x16,
            Shortcut.None,
            new EventHandler(menuLöschen_Click));
        this.ContextMenu.MenuItems.AddRange(new MenuItem[] {
            menuHinzufügen,
            menuItemÄndern,
            menuItemBeschreibungÄndern,
            menuItemLöschen,
        });
    }

    #region Private Methods

    /// <summary>
    /// Lists descendants before their parent, comma-separated: node 5 with child 7 (whose child is
    /// 9) and child 8 gives "9,7,8,5".
    /// </summary>
    private string getIDs(LagerOrtNode currentNode)
    {
        StringBuilder ret = new StringBuilder();
        foreach (LagerOrtNode node in currentNode.Nodes) {
            ret.Append(getIDs(node));
            ret.Append(",");
        }
        ret.Append(currentNode.ID);
        return ret.ToString();
    }

    /// <summary>
    /// Any value that is not an int, such as DBNull for a missing location, counts as the pseudo
    /// node's ID -2.
    /// </summary>
    private int getID(object oID)
    {
        int ID = nichtZugeordneteAufträgeNode.ID;
        if (oID is int)
        {
            ID = (int)oID;
        }
        return ID; 
    }

    /// <summary>
    /// Only LagerOrtNodes are recorded, so the root's own state is not stored; Hashtable.Add
    /// expects each ID at most once.
    /// </summary>
    private void getExpandedStates(Hashtable hash, TreeNode currentNode)
    {
        foreach (TreeNode node in currentNode.Nodes) {
            getExpandedStates(hash, node);
        }
        if (currentNode is LagerOrtNode) {
            hash.Add(((LagerOrtNode)currentNode).ID, ((LagerOrtNode)currentNode).IsExpanded);
        }
    }

    private Hashtable createTreeNodes()
    {
        LogWriter.Trace(Logger, this);
        Hashtable nodeHash = new Hashtable();
        // The pseudo node is reused, so its counts are cleared here; freshly built nodes start at
        // zero.
        nichtZugeordneteAufträgeNode.AnzahlAufträge = 0;
        nichtZugeordneteAufträgeNode.AnzahlNeueAufträge = 0;
        nodeHash.Add(nichtZugeordneteAufträgeNode.ID, nichtZugeordneteAufträgeNode);
        foreach (DataRow row in ds.Tables[0].Rows) {
            int ID = (int)row["id"];
            string name = row["name"] as string;
            if (name == null) {
                name = "";
            }
            string beschreibung = row["beschreibung"] as string;
            if (beschreibung == null) {
                beschreibung = "";
            }
            LagerOrtNode node = new LagerOrtNode(ID, name, beschreibung);
            node.Tag = row;
            nodeHash.Add(ID, node);
        }
        return nodeHash;
    }

    /// <summary>
    /// All nodes exist in nodeHash before this runs, so a parent is found whatever position its row
    /// has in the result set.
    /// </summary>
    private void createTree(Hashtable nodeHash, Hashtable expandingNodeHash)
    {
        rootNode.Nodes.Clear();
        // Clearing the root and re-adding the pseudo node first keeps it as the first child after
        // every rebuild.
        rootNode.Nodes.Add(nichtZugeordneteAufträgeNode);
        ArrayList expandNodes = new ArrayList();
        foreach (DataRow row in ds.Tables[0].Rows) {
            int ID = (int)row["id"];
            LagerOrtNode node = (LagerOrtNode)nodeHash[ID];
            if (expandingNodeHash != null) {
                object expandO = expandingNodeHash[ID];
                if (expandO is bool && (bool)expandO) {
                    expandNodes.Add(node);
                }
            }
            if (row["#Lagerort#übergeordnet"] is DBNull) {
                rootNode.Nodes.Add(node);
            } else {
                int parentID = (int)row["#Lagerort#übergeordnet"];
                ((LagerOrtNode)nodeHash[parentID]).Nodes.Add(node);
            }
        }
        // Expansion waits until every node is attached, so each reopened branch already has its
        // full set of children.
        foreach (object node in expandNodes) {
            ((TreeNode)node).Expand();
        }
    }

    /// <summary>
    /// Returns the order total of the subtree: own count plus the children's totals; own 3 and
    /// children totalling 2 and 4 give the label "name(3/9)" and return 9.
    /// </summary>
    private int SetGesamtAuftragsAnzahl(LagerOrtNode currentNode)
    {
        int actual = currentNode.AnzahlAufträge;
        bool childBold = false;
        foreach (LagerOrtNode child in currentNode.Nodes)
        {
            //Rekursion
            actual += SetGesamtAuftragsAnzahl(child);
            childBold = childBold || child.Bold;
        }
        // Name holds the plain location name, so the label is rebuilt from it and never
        // accumulates count suffixes.
        currentNode.Text = currentNode.Name + "(" + currentNode.AnzahlAufträge.ToString() + "/" + actual.ToString() + ")";
        if (currentNode.AnzahlNeueAufträge > 0) {
            currentNode.Bold = true;
        } else {
            currentNode.Bold = childBold;
        }
        return actual;
    }

    private void menuHinzufügen_Click(object sender, EventArgs e)
    {
        LagerOrtNode node = this.ClickedNode as LagerOrtNode;
        // The pseudo node cannot have child locations; the tree is reloaded and nothing is added.
        if (node != null && node.ID == this.nichtZugeordneteAufträgeNode.ID) {
            this.ErrorMessage(ml.ml_string(2364, "Hier können keine Unterlagerorte definiert werden."));
            SetSelect(null);
            return;
        }
        // ID -1 marks the node as unsaved, so after the rename started below,
        // treeView1_AfterLabelEdit inserts it instead of updating; a cancelled edit leaves it
        // unsaved, and the following reload drops it.
        LagerOrtNode newNode = new LagerOrtNode(-1, ml.ml_string(4756, "neu"), "");
        if (node != null) {
            this.ClickedNode.Nodes.Add(newNode);
            this.ClickedNode.Expand();
        } else {
            rootNode.Nodes.Add(newNode);
            rootNode.Expand();
        }
        this.clickedNode = newNode;
        this.menuÄndern_Click(sender, e);
    }

    private void menuÄndern_Click(object sender, EventArgs e)
    {
        LagerOrtNode node = this.ClickedNode as LagerOrtNode;
        // Only IDs above -2 can be renamed, which allows real locations and the unsaved -1 node
        // but not the pseudo node.
        if (node.ID > nichtZugeordneteAufträgeNode.ID) {
            treeView1.LabelEdit = true;
            // Shows the bare name for editing instead of the label with counts.
            node.Text = node.Name;
            this.ClickedNode.BeginEdit();
        }
    }

    private void menuBeschreibungÄndern_Click(object sender, EventArgs e)
    {
        LagerOrtNode node = this.ClickedNode as LagerOrtNode;
        using (MultilineTextBoxForm dialog = new MultilineTextBoxForm())
        {
            dialog.Text = ml.ml_string(2365, "Lagerort - Beschreibung");
            dialog.TextBox.Text = node.Beschreibung;
            if (dialog.ShowDialog(this.FindForm()) == DialogResult.OK)
            {
                object oBeschreibung = dialog.TextBox.Text;
                if (oBeschreibung == null || oBeschreibung is DBNull) {
                    oBeschreibung = "";
                }
                // The node's Beschreibung is read-only, so the tree is reloaded to show the new
                // description and tooltip.
                node.Lagerort.ChangeBeschreibung(oBeschreibung.ToString());
                SetSelect(null);
            }
        }
    }

    private void menuLöschen_Click(object sender, EventArgs e)
    {
        this.OnLöschen();
    }

    protected override string GetLöschenMessage()
    {
        return ml.ml_string(2366, "Lagerort wirklich löschen ?");
    }

    protected override void ContextMenu_Popup(object sender, EventArgs e)
    {
        base.ContextMenu_Popup(sender, e);
        LagerOrtNode node = treeView1.SelectedNode as LagerOrtNode;
        GBZugriffsrecht zugriffsRecht = GEObüroMain.getZugriffsRecht(ObjektController.Name, true);
        // Rename, description and delete need a real location plus the matching right; adding also
        // works when no location is selected (root or empty space), which adds at top level.
        bool valid = node != null && node.ID != nichtZugeordneteAufträgeNode.ID;
        this.menuItemÄndern.Enabled = valid && zugriffsRecht.Speichern.Erlaubt;
        this.menuItemBeschreibungÄndern.Enabled = this.menuItemÄndern.Enabled;
        this.menuItemLöschen.Enabled = valid && zugriffsRecht.Löschen.Erlaubt;
        this.menuHinzufügen.Enabled = zugriffsRecht.Neu.Erlaubt && (valid || node == null);
    }

    private void treeView1_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right) {
            // A right click selects the node under the cursor, or no node on empty space, before
            // the menu opens.
            treeView1.SelectedNode = treeView1.GetNodeAt(e.X, e.Y);
            clickedNode = treeView1.SelectedNode;
        } else {
            clickedNode = null;
        }
    }

    private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
        // Label editing is switched on only by menuÄndern_Click, so it is switched off again for
        // every finished edit.
        treeView1.LabelEdit = false;
        LagerOrtNode node = this.ClickedNode as LagerOrtNode;
        int ID = node.ID;

        // A null label means the edit was cancelled or unchanged, and nothing is written.
        if (e.Label != null ) {
            string gbLagerortBezeichnung = e.Label;
            int MaximaleLaenge = ds.Tables[0].Columns["Name"].MaxLength;
            // The name is cut to the width of the Name column: a 60-character label with a limit
            // of 50 keeps its first 50 characters.
            if (gbLagerortBezeichnung.Length > MaximaleLaenge) {
                gbLagerortBezeichnung = gbLagerortBezeichnung.Substring(0, MaximaleLaenge);
            }
            try {
                if (node.ID == -1) {
                    LagerOrtNode parentNode = node.Parent as LagerOrtNode;
                    object parentID = null;
                    if (parentNode != null) {
                        parentID = parentNode.ID;
                    }
                    string sql = "INSERT gblagerort(#Lagerort#übergeordnet,Name,Beschreibung) " +
                        "VALUES (?,?,?); " +
                        "SELECT coalesce(Scope_Identity(),@@IDENTITY)";
                    OleDbCommand insertCommand = GBDB.Instance.CreateCommand(sql);
                    insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(parentID));
                    insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(gbLagerortBezeichnung));
                    insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(node.Beschreibung));
                    ID = Convert.ToInt32(insertCommand.ExecuteScalar());
                } else {
                    string sql = "UPDATE gblagerort SET Name=? WHERE ID=?";
                    OleDbCommand updateCommand = GBDB.Instance.CreateCommand(sql);
                    updateCommand.Parameters.Add(GBDB.Instance.CreateParameter(gbLagerortBezeichnung));
                    updateCommand.Parameters.Add(GBDB.Instance.CreateParameter(node.ID));
                    updateCommand.ExecuteNonQuery();
                }
            } catch (OleDbException exc) {
                foreach (OleDbError err in exc.Errors) {
                    // SQLSTATE 23000 is an integrity constraint violation, reported to the user as
                    // a location name that already exists.
                    if (err.SQLState == "23000") {
                        this.ErrorMessage(
                            string.Format(
                                ml.ml_string(2367, "Der Lagerort '{0}' existiert bereits."),
                                gbLagerortBezeichnung));
                    }
                }
            }
        }
        // Reloads the tree to show the saved name with counts, then refreshes the form's selection
        // list and points the form at the new or edited location.
        SetSelect(null);

        FormDetail form = this.FindForm() as FormDetail;
        GBObjekt gbobjekt = form.ObjektControl as GBObjekt;
        if (gbobjekt != null) {
            gbobjekt.AuswahlComboBox.Requery();
        }
        if (ID != -1) {
            form.ID = ID.ToString();
        }
        // Cancelling the edit keeps the typed text from replacing the label that the reload just
        // produced.
        e.CancelEdit = true;
    }
    #endregion

    #region LagerOrtNode
    /// <summary>
    /// Tree node for one location, carrying its database ID, description, and the counts used for
    /// its label and bold state.
    /// </summary>
    public class LagerOrtNode : TreeNode
    {
        public readonly int ID;
        protected Lagerort lagerort;
        /// <summary>
        /// Creates the Lagerort object for this ID on first access and reuses it afterwards.
        /// </summary>
        public Lagerort Lagerort {
            get {
                if (lagerort == null) {
                    lagerort = new Lagerort(ID);
                }
                return lagerort;
            }
        }
        public readonly string Beschreibung;

        public int AnzahlAufträge;
        public int AnzahlNeueAufträge;

        /// <summary>
        /// A node without its own font reports the tree view's font, so Bold can be read before any
        /// font is set.
        /// </summary>
        public Font Font
        {
            get
            {
                Font font = this.NodeFont;
                if (font == null) {
                    font = this.TreeView.Font;
                }
                return font;
            }
            set
            {
                this.NodeFont = value;
            }
        }

        public bool Bold
        {
            get
            { 
                return this.Font.Bold;
            }
            set
            {
                // A new font is created only when the bold state actually changes.
                if (value != this.Bold) {
                    if (value) {
                        this.Font = new Font(this.Font, FontStyle.Bold);
                    } else {
                        this.Font = new Font(this.Font, FontStyle.Regular);
                    }
                }
            }
        }

        /// <summary>
        /// Text starts as the plain name; SetGesamtAuftragsAnzahl later replaces it with the name
        /// plus counts, while Name keeps the plain name.
        /// </summary>
        public LagerOrtNode (int id, string name, string beschreibung) : base (name)
        {
            this.ID = id;
            this.Name = name;
            this.Beschreibung = beschreibung;
            this.ToolTipText = beschreibung;
        }
    }
    #endregion
    #endregion Custom Code
}
}
