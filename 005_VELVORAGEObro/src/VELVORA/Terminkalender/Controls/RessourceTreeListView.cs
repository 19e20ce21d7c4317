/*
 * Shows resources from the database as a checkable list in one of two layouts. The flat layout
 * orders items by ReihenfolgeIDs and lets the user reorder them by drag and drop. The tree layout
 * puts items under a header for each type, and for type 0 it can add a level for each Gruppe. The
 * query comes from RessourceHelper.GetRessourceSelect, narrowed by Where and
 * ShowOnlyActiveRessources. Checks are set and read by resource ID through CheckedRessourceIDs.
 * Requery and a ViewTree switch save the checked IDs before fillTree rebuilds the items and
 * restore them afterwards. Bulk checking raises BeginCheckItems and EndCheckItems around the
 * changes.
 */
namespace VELVORA.Terminkalender.Controls
{
	using System;	
	using System.Drawing;
	using System.Windows.Forms;
  using System.Collections;
  using System.Data.OleDb;
  using VELVORA.Core.Data;
  using VELVORA.Core.Forms;
  using VELVORA.GEObüro.Data.OleDb;
  /// <summary>
  /// Summary description for RessourceTreeListView1.
  /// </summary>
  public class RessourceTreeListView : VELVORA.Core.Forms.TreeListView
  {
    /// <summary>
    /// Its Checked state decides in fillTree whether type-0 resources get a Gruppe level, and it
    /// mirrors viewTree.
    /// </summary>
    private System.Windows.Forms.MenuItem menuItemGruppe = new MenuItem( MultiLang.ml.ml_string( 281 , "Gruppe anzeigen"));
    private bool nurAktive = true;
    private ImageList imageList = new ImageList();
    private string where = "";
    /// <summary>
    /// IDs listed here come first in the flat layout, in this order; all other items follow.
    /// </summary>
    private int[] reihenfolgeIds = new int[]{};
		private ColumnHeader columnHeader1;
		private ContextMenu contextMenu;
		/// <summary>
		/// Set by OnItemCheck when a check state really changes, and reset after
		/// CheckedRessourceIDs is assigned.
		/// </summary>
		private bool itemChecked;
		private System.ComponentModel.Container components;
		private bool viewTree;
    public event EventHandler BeginCheckItems;
    public event EventHandler EndCheckItems;

    /// <summary>
    /// Reorders the items already loaded without querying again. The flat layout is assumed: every
    /// top-level item is cast to RessourceTreeItem and its ID is used as a hash key.
    /// </summary>
    public int[] ReihenfolgeIDs
    { set
      {
        this.reihenfolgeIds = value;
        Hashtable hash = new Hashtable();
        ArrayList list = new ArrayList();
        foreach( RessourceTreeItem item in this.Items )
        {
          hash.Add( item.ID , item );
          list.Add( item );
        }
        BeginUpdate();
        Items.Clear();
        sortItemsWithReihenfolge( hash , list );
        EndUpdate();
      }
    }
    [System.ComponentModel.DefaultValue(false)]
    public bool ViewTree
    { get{ return this.viewTree; }
      set
      { 
        // The checks are saved by ID because fillTree clears every item. Drag and drop is allowed
        // only in the flat layout.
        if( !this.viewTree.Equals( value ) )
        {
          BeginUpdate();
          int[] ressourceIds = this.CheckedRessourceIDs;
          this.viewTree = value;
          fillTree();
          this.CheckedRessourceIDs = ressourceIds;
          this.AllowDrop = !value;
          EndUpdate();
        }
      }
    }

    public override bool AllowDrop
    {
		  set 
		  {
			  // Handlers are attached or detached only on a real change, so they are never
			  // subscribed twice.
			  if( value!=base.AllowDrop )
			  {
				  base.AllowDrop = value;
            if( !value )
            {
              this.DragDrop -= new DragEventHandler( RessourceTreeListView_DragDrop );
              this.DragEnter -= new DragEventHandler( RessourceTreeListView_DragEnter );
              this.ItemDrag -= new ItemDragEventHandler( RessourceTreeListView_ItemDrag );
            }
            else
            {
              this.DragDrop += new DragEventHandler( RessourceTreeListView_DragDrop );
              this.DragEnter += new DragEventHandler( RessourceTreeListView_DragEnter );
              this.ItemDrag += new ItemDragEventHandler( RessourceTreeListView_ItemDrag );
            }

			  }
		  }
    }

    [System.ComponentModel.DefaultValue("")]
    public string Where
    {
      get{ return this.where; }
      set
      { if( this.where!=value )
        {
          this.where = value;
          Requery();
        }
      }
    }

    [System.ComponentModel.DefaultValue(true)]
    public bool ShowOnlyActiveRessources
    {
      get{ return this.nurAktive; }
      set
      { if( this.nurAktive!=value )
        {
          this.nurAktive = value;
          Requery();
        }
      }
    }

    public RessourceTreeItem[] CheckedRessources
    {
      get
      { 
        ArrayList checkedRessourceList =new ArrayList();
        TreeListViewItem[] checkedItems = this.CheckedItems;
        // In the tree layout, checked resources are grouped by ImageIndex, which holds the type,
        // and returned in type order 0 to 3. Items of any other type are dropped.
        if( this.viewTree )
        {
          Hashtable hash = new Hashtable();
          foreach( TreeListViewItem tlvi in checkedItems )
          {
            if( tlvi is RessourceTreeItem )
            {
              ArrayList list = hash[((RessourceTreeItem)tlvi).ImageIndex] as ArrayList;
              if( list == null )
              {
                list = new ArrayList();
                hash[((RessourceTreeItem)tlvi).ImageIndex] = list;
              }
              list.Add(tlvi);
            }
          }
          for( int i=0; i<=3; i++ )
          {
            ArrayList list = hash[i] as ArrayList;
            if( list != null )
            {
              checkedRessourceList.AddRange( list );
            }
          }
        }
        else
        {
          // The flat layout keeps the display order, for example after a drag, by filtering Items
          // against the checked set.
          ArrayList checkAl = new ArrayList( checkedItems );
          foreach( TreeListViewItem item in this.Items )
          {
            if( checkAl.Contains( item ) )
              checkedRessourceList.Add( item );
          }
        }
        return (RessourceTreeItem[])(checkedRessourceList.ToArray(typeof(RessourceTreeItem)));
      }
    }
    public int[] CheckedRessourceIDs
    {
      get
      { 
        ArrayList list = new ArrayList();
        RessourceTreeItem[] items = this.CheckedRessources;
        foreach( RessourceTreeItem tlvi in items )
          list.Add( tlvi.ID );
        return (int[])list.ToArray(typeof(int));
      }
      set
      {
        // The tree is filled first so that there are items to check.
        if( this.Items.Count==0 )
          fillTree();
        checkItems( new ArrayList( value ) , this.Items );
        itemChecked = false;
      }
    }

    public RessourceTreeListView()
    {
			InitializeComponent();

			// In the designer no menu, icons or drag handlers are set up.
			if( System.Windows.Forms.Designer.DesignMode )
				return;

			Items.Sortable = false;
			Items.SortOrder = SortOrder.None;
      menuItemGruppe.Click += new EventHandler(itemGruppeAnzeigen_Click);
      contextMenu.MenuItems.Add( menuItemGruppe );
      this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
      this.Sorting = System.Windows.Forms.SortOrder.None;
      
      // Images 0 to 2 match types 0 to 2, because RessourceTreeItem passes its type as ImageIndex.
      // Type 3 has no image here.
      this.imageList.Images.AddRange(  
        new System.Drawing.Bitmap[] {
                                      VELVORA.GEObüro.Terminkalender.Icons16.Worker_16x16 ,
                                      VELVORA.GEObüro.Terminkalender.Icons16.Car_16x16 ,
                                      VELVORA.GEObüro.Terminkalender.Icons16.Camera_16x16
                                    } 
                                  );
      this.SmallImageList = this.imageList;

      this.menuItemGruppe.Checked = this.viewTree;
      this.AllowDrop = true;
    }
    #region EventHandler
    protected void OnBeginCheckItems()
    { if( BeginCheckItems!=null )
        BeginCheckItems(this, EventArgs.Empty );
    }
    protected void OnEndCheckItems()
    { if( EndCheckItems!=null )
        EndCheckItems(this, EventArgs.Empty );
    }
    #endregion

    #region private
    /// <summary>
    /// Works recursively. A resource is checked exactly when its ID is in idList.
    /// ArrayList.Contains compares boxed values, so the IDs must be boxed ints. Each level of
    /// recursion raises its own Begin and End events and calls ExpandAll.
    /// </summary>
    private void checkItems( ArrayList idList , TreeListViewItemCollection items )
    {
      OnBeginCheckItems();
      foreach( TreeListViewItem item in items )
      {
        if( item is RessourceTreeItem )
        { 
          bool check = idList.Contains( ((RessourceTreeItem)item).ID );
          item.Checked = check;
        }
        else 
        { if( item.Items.Count>0 )
          {
            BeginUpdate();
            item.Expand();
            checkItems( idList, item.Items );
            item.Collapse();
            EndUpdate();
          }
        }
      }
      ExpandAll();
      OnEndCheckItems();
    }
    #endregion
    #region custom methods
    /// <summary>
    /// Saves the checked IDs before fillTree clears the items and restores them afterwards.
    /// </summary>
    public void Requery()
    { int[] selectedRessourceIDs = this.CheckedRessourceIDs;
      fillTree();
      this.CheckedRessourceIDs = selectedRessourceIDs;
    }
    private void fillTree()
    {
      // Without the main form, no query runs and the current items stay.
      if( VELVORA.GEObüro.Windows.Forms.GEObüroMain.gbform==null ) return;
      this.Items.Clear();
      Hashtable hash = new Hashtable();
      TreeListViewItem typItemTop = null;
      string query = GEObüro.Data.RessourceHelper.GetRessourceSelect( this.nurAktive, false );
      if( this.where.Length>0 )
        query = string.Format("select * from ({0}) a where {1}", query , this.where );
      // Sorting by Typ keeps each type's rows together, so the loop below needs only one header
      // for each run of equal types.
      query += " order by Typ, Name ";

	    Hashtable htSortReihenfolge = new Hashtable();
	    ArrayList alSortReihenfolge = new ArrayList();
      using( OleDbDataReader dr = GBDB.Instance.CreateCommand( query ).ExecuteReader() )
      {
        int currentTyp = -1;
        while( dr.Read() )
        {
          int typ = (int)dr["Typ"];
          TreeListViewItem groupItem = null;
          // A new type header starts on the first row and whenever the type changes.
          if( this.viewTree && (typItemTop==null||currentTyp!=typ) )
          {
            currentTyp = typ;
            string text = this.getTypName( typ );
            typItemTop = this.Items.Add( text, typ );
          }
          if( this.viewTree && typ == 0 && this.menuItemGruppe.Checked )
          {
            object gruppe = dr["Gruppe"];
            groupItem = hash[gruppe] as TreeListViewItem;
            // A Gruppe that is not a string, such as DBNull, gets no group node, and the row falls
            // under the type header.
            if( groupItem==null && gruppe is string )
            {
              groupItem = typItemTop.Items.Add( (string)gruppe );
              hash.Add( gruppe , groupItem );
            }
          }

          RessourceTreeItem item = new RessourceTreeItem( dr );

          if( this.menuItemGruppe.Checked && groupItem != null )
            groupItem.Items.Add( item );
          else if( this.viewTree ) 
            typItemTop.Items.Add( item );
          else 
          {
            htSortReihenfolge.Add( item.ID , item );
            alSortReihenfolge.Add( item );
          }
        }
      }

      // The flat layout collects the rows first so that ReihenfolgeIDs can reorder them before
      // they are added.
      if( !this.viewTree )
        sortItemsWithReihenfolge( htSortReihenfolge , alSortReihenfolge  );

      ExpandAll();
    }

    /// <summary>
    /// The listed IDs that are present come first, then the rest in query order. With order {9,4}
    /// and items 2,4,7,9 the result is 9,4,2,7.
    /// </summary>
    private void sortItemsWithReihenfolge( Hashtable itemsHash , ArrayList itemsList )
    {
      foreach( int id in this.reihenfolgeIds )
      {
        RessourceTreeItem item = itemsHash[id] as RessourceTreeItem;
        if( item != null )
        {
          this.Items.Add( item );
          itemsList.Remove( item );
        }
      }
      foreach( RessourceTreeItem item in itemsList )
      {
        this.Items.Add( item );
      }
    }

    /// <summary>
    /// Returns an empty string for any type other than 0 to 3.
    /// </summary>
    private string getTypName( int index )
    {
      string typ = "";
      switch( index )
      {
        case 0:
          typ = MultiLang.ml.ml_string( 285, "Mitarbeiter");
          break;
        case 1:
          typ = MultiLang.ml.ml_string( 393, "Fahrzeuge");
          break;
        case 2:
          typ = MultiLang.ml.ml_string( 286, "Instrumente");
          break;
        case 3:
          typ = MultiLang.ml.ml_string( 287, "Sonstige Ressourcen");
          break;
      }
      return typ;
    }
    /// <summary>
    /// Listed IDs get a light gray background; all other resource items get the control's BackColor
    /// back.
    /// </summary>
    public void MarkRessources( int[] ressourceIDs )
    { 
      ArrayList ressourceIDList = new ArrayList( ressourceIDs );
      for( int i=0; i<this.ItemsCount; i++)
      { 
        RessourceTreeItem item = this.GetTreeListViewItemFromIndex(i) as RessourceTreeItem;
        if( item!=null )
        { if( ressourceIDList.Contains( item.ID ) )
            item.BackColor = System.Drawing.Color.LightGray;
          else
            item.BackColor = this.BackColor;
        }
      }
    }
    /// <summary>
    /// Returns the first top-level item whose ImageIndex equals index, and adds a header for that
    /// type if none exists.
    /// </summary>
    public TreeListViewItem GetTypItem( int index )
    {
      TreeListViewItem typItem = null;
      foreach( TreeListViewItem item in Items )
      { if( item.ImageIndex == index )
        { typItem = item;
          break;
        }
      }
      if( typItem==null )
        typItem = this.Items.Add( this.getTypName( index ), index );
      return typItem;
    }
    #endregion
    #region overrides
    protected override void OnItemCheck(ItemCheckEventArgs ice)
    {
      base.OnItemCheck (ice);
      // True only when the new state differs from the current one.
      this.itemChecked = !(ice.CurrentValue==ice.NewValue);
    }
    #endregion

    /// <summary>
    /// groupId -2 checks every top-level item, and -5 unchecks everything through checkItems. Any
    /// value of 0 or more loads the linked IDs from GBRessourceTerminGruppe. Any other value leaves
    /// the checks unchanged.
    /// </summary>
    public void SelectRessourcesPerGroup( int groupId )
    {
      BeginUpdate();
      if( groupId==-2 )
      {
        OnBeginCheckItems();
        foreach( TreeListViewItem it in this.Items )
          it.Checked=true;
        OnEndCheckItems();
      }
      else if( groupId==-5 )
      {
        this.checkItems( new ArrayList() , this.Items );
      }
      else if( groupId>-1 )
      { 
        string query = "SELECT #ressource FROM GBRessourceTerminGruppe WHERE #Termingruppe="+groupId;
        ArrayList ressourceIdList = new ArrayList();
        using( OleDbDataReader dr = GBDB.Instance.CreateCommand(query).ExecuteReader() )
        {
          while( dr.Read() )
          {
            ressourceIdList.Add( dr[0] );
          }
        }
        this.checkItems( ressourceIdList , this.Items );
      }
      EndUpdate();
    }

    #region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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

    /// <summary> 
    /// Erforderliche Methode fï¿½r die Designerunterstï¿½tzung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geï¿½ndert werden.
    /// </summary>
    private void InitializeComponent()
    {
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
						this.contextMenu = new System.Windows.Forms.ContextMenu();
						// 
						// columnHeader1
						// 
						this.columnHeader1.Text = "Ressource";
						this.columnHeader1.Width = 117;
						// 
						// treeListView1
						// 
						this.CheckBoxes = VELVORA.Core.Forms.CheckBoxesTypes.Recursive;
						this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					this.columnHeader1});
						this.ContextMenu = this.contextMenu;
						this.Resize += new System.EventHandler(this.RessourceTreeListView_Resize);

    }
		#endregion

		/// <summary>
		/// Set the size of the ColumnHeader when this Control is resized
		/// </summary>
		private bool resizing = false;
		private void RessourceTreeListView_Resize(object sender, EventArgs e)
		{
			if (!resizing) 
			{
				this.resizing = true;
				// A width of -2 makes WinForms size the column automatically. The flag stops the
				// handler from running again if that change raises Resize.
				columnHeader1.Width = -2;
				this.resizing = false;
			}
		}

    private void itemGruppeAnzeigen_Click(object sender, System.EventArgs e)
    {
      // The menu check must change before ViewTree, because fillTree reads menuItemGruppe.Checked.
      this.menuItemGruppe.Checked = !this.menuItemGruppe.Checked;
      this.ViewTree = this.menuItemGruppe.Checked;
    }

    #region DragAndDrop
    /// <summary>
    /// Moves the selected items to the drop position by inserting a clone and then removing the
    /// original.
    /// </summary>
    private void RessourceTreeListView_DragDrop(object sender, DragEventArgs e)
    {
			if( this.SelectedItems.Count == 0 ) 
				return;
			
			Point point = this.PointToClient(new Point(e.X, e.Y));
      TreeListViewItem item = this.GetItemAt( point.X, point.Y );
			if( item == null ) 
				return;

      int index = item.Index;
      // The selection is copied first, because Insert and Remove change SelectedItems.
      TreeListViewItem[] selItems = new TreeListViewItem[SelectedItems.Count];
      for( int i = 0; i <= SelectedItems.Count - 1; i++)
      {
        selItems[i] = SelectedItems[i];
      }
      for( int i=0; i<selItems.GetLength(0); i++ ) 
			{
        TreeListViewItem selItem = selItems[i];
        int newIndex = index;
        // Dropping onto an item's own position ends the whole move, and any later selected items
        // stay where they are.
        if( newIndex == selItem.Index ) 
					return;
        // When moving down, the clone goes after the target, so removing the original leaves it
        // there; item 2 dropped on 5 is inserted at 6 and ends at 5. When moving up, index + i
        // keeps the selected items in their order.
        if( selItem.Index < newIndex )
        {
          newIndex = newIndex + 1;
        }
        else 
        {
          newIndex = index + i;
        }

        TreeListViewItem clonedItem = (TreeListViewItem)selItem.Clone();
        Items.Insert( newIndex, clonedItem );
        Items.Remove( selItem );
      }	
		}

		private void RessourceTreeListView_DragEnter(object sender, DragEventArgs e)
		{
			string[] formats = e.Data.GetFormats();
			for( int i = 0; i < formats.Length; i++ )
			{
				// Only data in this format gets the Move effect; anything else keeps the default
				// effect, and the drop is refused.
				if( formats[i].Equals( "System.Windows.Forms.SelectedTreeListViewItemCollection" ) ) 
					e.Effect = DragDropEffects.Move;
			}
		}

		private void RessourceTreeListView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// The data passed is the SelectedItems collection, whose format DragEnter checks.
			this.DoDragDrop(this.SelectedItems, DragDropEffects.Move);
		}
		#endregion
		#region EigeneClassen
    /// <summary>
    /// A resource row whose readonly ID keys checks, order and marking, and whose ImageIndex holds
    /// its type.
    /// </summary>
    public class RessourceTreeItem : TreeListViewItem
    {
      public readonly int ID;
      private RessourceTreeItem( int ID , string name , int typ ) : base( name , typ )
      {
        this.ID = ID;
      }

      /// <summary>
      /// Reads the name, typ, id and archiviert columns; archived resources are shown in blue.
      /// </summary>
      public RessourceTreeItem( System.Data.OleDb.OleDbDataReader dr ): base( dr["name"].ToString() , (int)dr["typ"] )
      {
        this.ID = (int)dr["id"];
        if( (bool)dr["archiviert"] )
          this.ForeColor = System.Drawing.Color.Blue;
      }
      #region Ueberschriebene Methoden
      /// <summary>
      /// The copy keeps its ID, text, type and check state and is selected, so the dragged items
      /// stay selected after the move.
      /// </summary>
      public override object Clone()
      {
				RessourceTreeItem item = new RessourceTreeItem( this.ID, this.Text, base.ImageIndex);
				item.Checked = this.Checked;
				item.Selected = true;
        return item;
      }
      #endregion
    }
    #endregion
	}
}
