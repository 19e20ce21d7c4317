/*
 * Pairs a group combo box with a resource tree list so that choosing a group checks its resources,
 * and lets the user store the current checks as a new or existing group. Choosing an entry in the
 * combo box runs Zuordnung. For an employee group it reads the employee IDs from GBMitarbeiter;
 * for any other entry it hands the group ID to RessourceTreeListView.SelectRessourcesPerGroup. The
 * tree's context menu is rebuilt on each popup, and the access rights for "Termingruppe" decide
 * which items are enabled. Creating a group inserts a GBTermingruppe row and links the checked
 * resources; saving replaces the group's rows in GBRessourceTerminGruppe.
 */
namespace VELVORA.Terminkalender.Controls
{
	using System;
	using System.Windows.Forms;
	using System.Collections;
	using System.Data.OleDb;
	using VELVORA.Core.Data;
	using VELVORA.GEObüro.Data.OleDb;
  /// <summary>
  /// Zusammenfassung für RessourceSelector.
  /// </summary>
  public class RessourceSelector : System.Windows.Forms.UserControl
  {
    private System.Windows.Forms.ContextMenu contextMenu;
    private System.Windows.Forms.MenuItem menuItemHinzuSelektieren;
    private System.Windows.Forms.ImageList imageList;
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    private VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox groupBox1;
		private RessourceTreeListView ressourceTreeListView1;
		private System.Windows.Forms.MenuItem menuItemNeueGruppe;
		private System.Windows.Forms.MenuItem menuItemGruppeSpeichern;
		private TerminGruppeCombobox terminGruppeCombobox1;
		
		public RessourceTreeListView RessourceTreeListView
		{
			get { return ressourceTreeListView1; }
		}

		[System.ComponentModel.Browsable(false)]
		public TerminGruppeCombobox TerminGruppeCombobox
		{	
			get{ return terminGruppeCombobox1; }
		}

    public RessourceSelector()
    {
      // Dieser Aufruf ist fŸr den Windows.Forms-Komponenten-Designer erforderlich.
      InitializeComponent();
      // Only when the main form exists is contextMenu emptied, so its two group items can be
      // placed in the tree's own menu on popup, and only then is the popup handler attached.
      if( VELVORA.GEObüro.Windows.Forms.GEObüroMain.gbform!=null)
      {
        contextMenu.MenuItems.Clear();
        imageList.Images.Add(VELVORA.GEObüro.Terminkalender.Icons16.Worker_16x16);
				ressourceTreeListView1.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
      }
    }

    /// <summary> 
    /// Die verwendeten Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
          components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Vom Komponenten-Designer generierter Code
    /// <summary> 
    /// Erforderliche Methode f¸r die Designerunterst¸tzung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor ge‰ndert werden.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RessourceSelector));
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemNeueGruppe = new System.Windows.Forms.MenuItem();
            this.menuItemGruppeSpeichern = new System.Windows.Forms.MenuItem();
            this.menuItemHinzuSelektieren = new System.Windows.Forms.MenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.terminGruppeCombobox1 = new VELVORA.Terminkalender.Controls.TerminGruppeCombobox();
            this.ressourceTreeListView1 = new VELVORA.Terminkalender.Controls.RessourceTreeListView();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemNeueGruppe,
            this.menuItemGruppeSpeichern});
            // 
            // menuItemNeueGruppe
            // 
            this.menuItemNeueGruppe.Index = 0;
            resources.ApplyResources(this.menuItemNeueGruppe, "menuItemNeueGruppe");
            this.menuItemNeueGruppe.Click += new System.EventHandler(this.menuItemNeueGruppe_Click);
            // 
            // menuItemGruppeSpeichern
            // 
            this.menuItemGruppeSpeichern.Index = 1;
            resources.ApplyResources(this.menuItemGruppeSpeichern, "menuItemGruppeSpeichern");
            this.menuItemGruppeSpeichern.Click += new System.EventHandler(this.menuItemGruppeSpeichern_Click);
            // 
            // menuItemHinzuSelektieren
            // 
            this.menuItemHinzuSelektieren.Index = -1;
            resources.ApplyResources(this.menuItemHinzuSelektieren, "menuItemHinzuSelektieren");
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.terminGruppeCombobox1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            // 
            // terminGruppeCombobox1
            // 
            resources.ApplyResources(this.terminGruppeCombobox1, "terminGruppeCombobox1");
            this.terminGruppeCombobox1.Name = "terminGruppeCombobox1";
            this.terminGruppeCombobox1.Storage = null;
            this.terminGruppeCombobox1.Typ = "TerminGruppe";
            this.terminGruppeCombobox1.SelectedIndexChanged += new System.EventHandler(this.terminGruppeCombobox1_SelectedIndexChanged);
            // 
            // ressourceTreeListView1
            // 
            this.ressourceTreeListView1.AllowDrop = true;
            this.ressourceTreeListView1.CheckBoxes = VELVORA.Core.Forms.CheckBoxesTypes.Recursive;
            this.ressourceTreeListView1.CheckedRessourceIDs = new int[0];
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.ressourceTreeListView1.Comparer = treeListViewItemCollectionComparer1;
            resources.ApplyResources(this.ressourceTreeListView1, "ressourceTreeListView1");
            this.ressourceTreeListView1.HideSelection = false;
            this.ressourceTreeListView1.Name = "ressourceTreeListView1";
            this.ressourceTreeListView1.Sorting = System.Windows.Forms.SortOrder.None;
            this.ressourceTreeListView1.UseCompatibleStateImageBehavior = false;
            // 
            // RessourceSelector
            // 
            this.Controls.Add(this.ressourceTreeListView1);
            this.Controls.Add(this.groupBox1);
            this.Name = "RessourceSelector";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

    }
    #endregion

    [System.ComponentModel.Browsable(false)]
    public int[] SelectedRessourceIDs
    {
      get{ return ressourceTreeListView1.CheckedRessourceIDs; }
      // The tree fills itself first if it is still empty, so IDs can be set before any load.
      set{ ressourceTreeListView1.CheckedRessourceIDs=value; }
    }

    private void terminGruppeCombobox1_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // SelectedItem is null when the selection is cleared; the current checks then stay as they
      // are.
      if( terminGruppeCombobox1.SelectedItem!=null )
      {
        Zuordnung( terminGruppeCombobox1.SelectedItem );
	      ressourceTreeListView1.ExpandAll();
      }
    }

    /// <summary>
    /// Any object that is neither a MitarbeitergruppeItem nor a BaseComboBox.ComboItem fails the
    /// cast in the else branch.
    /// </summary>
    public void Zuordnung( object o )
    {
      if( o is TerminGruppeCombobox.MitarbeitergruppeItem )
      {
        // The cast unboxes Wert, so it must hold a boxed int.
        int wert = (int)((TerminGruppeCombobox.MitarbeitergruppeItem)o).Wert;
        ArrayList list = new ArrayList();
        string query = "select ID from GBMitarbeiter where #Mitarbeitergruppe="+wert;
        using( OleDbDataReader dr = GBDB.Instance.CreateCommand(query).ExecuteReader() )
        {
          while(dr.Read())
          {
            list.Add(dr[0]);
          }
        }
        // ToArray(typeof(int)) needs every ID read to be an int. An employee group with no members
        // gives an empty array, which unchecks every resource.
        ressourceTreeListView1.CheckedRessourceIDs = (int[])list.ToArray(typeof(int));
      }
      else
      {
        ressourceTreeListView1.SelectRessourcesPerGroup( (int)((VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem)o).Wert );
      }
    }

    /// <summary>
    /// The menu is cleared and refilled on every popup, so the enabled states follow the current
    /// rights and combo selection.
    /// </summary>
    private void ContextMenu_Popup(object sender, EventArgs e)
    {
      ressourceTreeListView1.ContextMenu.MenuItems.Clear();
      VELVORA.GEObüro.Data.GBZugriffsrecht gbzr = VELVORA.GEObüro.Windows.Forms.GEObüroMain.getZugriffsRecht("Termingruppe",true);      
      ressourceTreeListView1.ContextMenu.MenuItems.Add( this.menuItemNeueGruppe );
      ressourceTreeListView1.ContextMenu.MenuItems.Add( this.menuItemGruppeSpeichern );
      menuItemNeueGruppe.Enabled = gbzr.Neu.Erlaubt;
			bool speichern = gbzr.Speichern.Erlaubt;
      if( speichern )
      {
				object odvGruppenID = terminGruppeCombobox1.SelectedValue;
				// Saving needs a selected value that is an int of 0 or more. This is the same test
				// that menuItemGruppeSpeichern_Click repeats.
				speichern = (odvGruppenID is int) && (int)odvGruppenID > -1;
      }
      menuItemGruppeSpeichern.Enabled = speichern;
    }

    private void menuItemNeueGruppe_Click(object sender, System.EventArgs e)
    {
      using( VELVORA.Core.Forms.TextBoxForm form = new VELVORA.Core.Forms.TextBoxForm() )
      {
        form.Text = MultiLang.ml.ml_string( 280 , "Neue Ressourcegruppe ..." );
        if( form.ShowDialog()==DialogResult.OK )
        {
          string name = form.TextBox.Text;
          // The batch inserts the row and returns its identity; coalesce falls back to @@IDENTITY
          // when Scope_Identity() yields null.
          string query = "insert into GBTermingruppe(Name) Values(?); select coalesce(Scope_Identity(),@@IDENTITY);";
          OleDbCommand command = GBDB.Instance.CreateCommand( query );
          command.Parameters.AddWithValue( "@Name" , name );
          int terminGruppenID = System.Convert.ToInt32( command.ExecuteScalar() );
          //vorher auswahl updaten!
          verbindeRessourceTermingruppe( terminGruppenID );
					//in die aktuell ausgewählte uebernehmen
					terminGruppeCombobox1.SelectedValue = terminGruppenID;
        }
      }
    }

    private void menuItemGruppeSpeichern_Click(object sender, System.EventArgs e)
    {
      object odvGruppenID = terminGruppeCombobox1.SelectedValue;
			// Existing links are deleted first, so only the resources checked now remain linked to
			// the group.
			if( (odvGruppenID is int) && (int)odvGruppenID > -1 )
      {
        //zuerst Loeschung
        string query = "delete from GBRessourceTerminGruppe where #Termingruppe ="+odvGruppenID;
        GBDB.Instance.CreateCommand( query ).ExecuteNonQuery();
        //und Neueinfuegung
        verbindeRessourceTermingruppe((int)odvGruppenID);
      }
    }

    private void verbindeRessourceTermingruppe( int terminGruppenID )
    {
      int[] ressourceids = ressourceTreeListView1.CheckedRessourceIDs;
      // The IDs are matched against GBRessource, so only IDs found there are linked. For example,
      // group 7 yields "select 7,ID from GBRessource where ID in(...)".
      string query = "insert into GBRessourceTerminGruppe(#Termingruppe,#Ressource) select {0},ID from GBRessource where ID in({1});";
      query = string.Format( query , terminGruppenID , GBDB.GetIdAuflistung( ressourceids ) );
      GBDB.Instance.CreateCommand( query ).ExecuteNonQuery();
    }
  }
}
