/*
 * Shows a planning hierarchy held in a DataTable as a tree, where each row's ParentID points at
 * its parent's ID and each node's Tag carries its row. Rebuild clears the nodes and builds them
 * again from Table, starting at the one row with ParentID 0. Drag and drop and the context menu
 * change Table first and then call Rebuild. Expand and collapse write the Expanded column back
 * into the rows. Validation runs before the selection moves to another node and through CheckAll,
 * and an invalid node is selected and reported.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using VELVORA.Ressource;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Data.OleDb;
using System.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	internal class PlanungTree : ContextMenuItemTree
	{
		//=================================================================
		//  Constructor
		//=================================================================
		public PlanungTree()
		{
			this.intern = true;
			ImageList imgl = new ImageList();
			imgl.Images.AddRange( new Image[] {
				Icons16.Folder_Closed_16x16,
				Icons16.Folder_Open_16x16,
				Icons16.Folder_Closed_blue_16x16,
				Icons16.Folder_Open_blue_16x16,
				Icons16.Task_Schedule_16x16
			} );
			this.treeView1.ImageList = imgl;
			this.treeView1.AfterCollapse += new TreeViewEventHandler( treeView1_AfterCollapse );
			this.treeView1.AfterExpand += new TreeViewEventHandler( treeView1_AfterExpand );
			this.treeView1.AfterSelect += new TreeViewEventHandler( treeView1_AfterSelect );
			this.treeView1.BeforeSelect += new TreeViewCancelEventHandler( treeView1_BeforeSelect );
			this.reloadAfterDragDrop = false;
		}

		/// <summary>
		/// Source of every node, and it must be set before Rebuild is called. Rows need the columns
		/// ID, ParentID, Typ, Name and Expanded, and Abschnitt and Vorgang rows also use Nummer,
		/// Tage, Vorgangsart and AuftragsartAbschnitt.
		/// </summary>
		public DataTable Table;
		public event TreeViewEventHandler SelectNode;
		public event TreeViewEventHandler NodeAdded;

		/// <summary>
		/// Null when nothing is selected or the selected node's Tag is not a DataRow.
		/// </summary>
		public DataRow SelectedRow
		{
			get { return GetDataRow( this.SelectedNode ); }
		}
		public TreeNode SelectedNode
		{
			get { return treeView1.SelectedNode; }
		}

		//=================================================================
		//  CheckAll
		//=================================================================
		public override bool CheckAll()
		{
			// Returns true when an error was found, so true means the tree failed validation. An
			// empty tree gives false.
			return checkNodesRecursively();
		}

		//=================================================================
		//  DragDrop
		//=================================================================
		protected override void OnDragOver( TreeNode DropOverNode, DragEventArgs drgevent )
		{
			TreeNode dragNode = (TreeNode) drgevent.Data.GetData( typeof( TreeNode ) );
			if( dragNode != null && DropOverNode != null )
			{
				DataRow dragRow = GetDataRow( dragNode );
				DataRow dropOverRow = GetDataRow( DropOverNode );

				// A row may only be dropped on a row whose Typ is strictly lower. Equal Typ is
				// refused, so a node can't be dropped onto one of its own kind.
				if( (int) dragRow["Typ"] > (int) dropOverRow["Typ"] )
				{
					base.OnDragOver( DropOverNode, drgevent );
				}
				else
				{
					drgevent.Effect = DragDropEffects.None;
				}
			}
			else
			{
				drgevent.Effect = DragDropEffects.None;
			}
		}

		protected override bool OnDragDrop( TreeNode dropOverNode, IDataObject dropData )
		{
			TreeNode dragNode = (TreeNode) dropData.GetData( typeof( TreeNode ) );

			DataRow dropOverRow = GetDataRow( dropOverNode );
			DataRow dragRow = this.GetDataRow( dragNode );

			if( dropOverRow != null &&
				dragRow != null )
			{
				// Moving the row only rewrites its ParentID. The whole subtree follows on the next
				// Rebuild because children are found through ParentID.
				dragRow["ParentID"] = dropOverRow["ID"];

				// Das neue Element-Parent muss auf aufgeklappt gesetzt werden
				dropOverRow["Expanded"] = true;

				// Rebuild brings the tree in line with the changed table, and the dropped node
				// shows up under the expanded target.
				this.Rebuild();

				return true;
			}

			return false;
		}

		//=================================================================
		//  Events
		//=================================================================
		void treeView1_BeforeSelect( object sender, TreeViewCancelEventArgs e )
		{
			// Checks the node that is being left, not the one about to be selected. If it is
			// invalid, the message is shown and the selection stays where it is.
			TreeNode node = this.SelectedNode;
			if( checkNode( node ) )
			{
				this.ErrorMessage( string.Format( VELVORA.GEObüro.ML.ml.ml_string( 3222, "Fehler in Element '{0}'!\n" ), node.Text ) + error );
				e.Cancel = true;
			}
		}

		void treeView1_AfterSelect( object sender, TreeViewEventArgs e )
		{
			if( SelectNode != null )
			{
				SelectNode( sender, e );
			}
		}

		void treeView1_AfterExpand( object sender, TreeViewEventArgs e )
		{
			DataRow row = this.GetDataRow( e.Node );

			// Storing the expand state would turn an Unchanged row into Modified. AcceptChanges
			// puts it back, but only when it was Unchanged before, so real pending edits on a
			// Modified row are not accepted by accident.
			bool unchanged = row.RowState == DataRowState.Unchanged;
			row["Expanded"] = true;

			// Expanded soll nicht das 'Changed'-Flag setzen
			if( unchanged )
			{
				row.AcceptChanges();
			}
		}

		void treeView1_AfterCollapse( object sender, TreeViewEventArgs e )
		{
			DataRow row = this.GetDataRow( e.Node );

			bool unchanged = row.RowState == DataRowState.Unchanged;
			row["Expanded"] = false;

			// Expanded soll nicht das 'Changed'-Flag setzen
			if( unchanged )
			{
				row.AcceptChanges();
			}
		}

		//======================================================================
		//  Checks
		//======================================================================
		private bool checkNodesRecursively()
		{
			// Validation starts only at the first root node, which is the only root that BuildTree
			// creates.
			return 0 < this.treeView1.Nodes.Count && checkNodesRecursively( this.treeView1.Nodes[0] );
		}
		private bool checkNodesRecursively( TreeNode n )
		{
			// Walks the tree depth first in node order and stops at the first invalid node. Only
			// the failing node's own call shows the message, and its ancestors just pass true
			// upward.
			bool err = checkNode( n );
			if( !err )
			{
				foreach( TreeNode c in n.Nodes )
				{
					err = checkNodesRecursively( c );
					if( err )
					{
						break;
					}
				}
			}
			else
			{
				this.ErrorMessage( string.Format( VELVORA.GEObüro.ML.ml.ml_string( 3222, "Fehler in Element '{0}'!\n" ), n.Text ) + error );
			}
			return err;
		}

		/// <summary>
		/// Holds the messages for the node checked last. Each entry starts with a line break so it
		/// can be appended after the heading text.
		/// </summary>
		private string error = "";
		private void clearErrors()
		{
			this.error = "";
		}
		private void setError( string err )
		{
			this.error += "\n" + err;
		}

		/// <summary>
		/// Returns true on error. The rules are: Name must be a non-empty string, an Abschnitt
		/// needs Nummer of at least 1, and a Vorgang needs Vorgangsart and Tage of at least 0. A
		/// node with no DataRow in its Tag passes.
		/// </summary>
		private bool checkNode( TreeNode n )
		{
			this.clearErrors();
			bool err = false;
			DataRow row = this.GetDataRow( n );
			if( row != null )
			{
				if( !(row["Name"] is string) ||
					(string) row["Name"] == "" )
				{
					setError( VELVORA.GEObüro.ML.ml.ml_string( 2078, "'Name' darf nicht leer sein!" ) );
					err = true;
				}
				// Rules are checked one after another, so several messages can pile up for one
				// node, for example an empty Name together with a Nummer of 0.
				switch( (PlanungHelper.PlanungTyp) row["Typ"] )
				{
					case PlanungHelper.PlanungTyp.Abschnitt:
						if( row["Nummer"] is DBNull ||
							1 > (int) row["Nummer"] )
						{
							setError( VELVORA.GEObüro.ML.ml.ml_string( 2079, "'Nummer' muss als positive Zahl definiert sein!" ) );
							err = true;
						}
						break;

					case PlanungHelper.PlanungTyp.Vorgang:
						if( row["Vorgangsart"] is DBNull ||
							0 > (int) row["Vorgangsart"] )
						{
							setError( VELVORA.GEObüro.ML.ml.ml_string( 2080, "'Vorgangsart' muss definiert sein!" ) );
							err = true;
						}
						if( row["Tage"] is DBNull ||
							0 > (int) row["Tage"] )
						{
							setError( VELVORA.GEObüro.ML.ml.ml_string( 2123, "'Tage' muss als positive Zahl definiert sein!" ) );
							err = true;
						}
						break;
				}
			}

			if( err )
			{
				// The handler is taken off while the invalid node is selected. Otherwise
				// BeforeSelect would validate the node being left and could cancel this selection.
				this.treeView1.BeforeSelect -= new TreeViewCancelEventHandler( treeView1_BeforeSelect );
				this.treeView1.SelectedNode = n;
				this.treeView1.BeforeSelect += new TreeViewCancelEventHandler( treeView1_BeforeSelect );
			}

			return err;
		}

		//======================================================================
		//  Tree-Building
		//======================================================================
		public void Rebuild()
		{
			this.treeView1.BeginUpdate();
			// The selected row is read before the nodes are cleared, because afterwards nothing is
			// selected. The selection is then found again by ID in the new nodes.
			DataRow selectedRow = this.SelectedRow;
			this.ClearNodes();
			this.BuildTree();
			if( selectedRow != null &&
				selectedRow["ID"] is int )
			{
				TreeNode n = FindNodeByID( (int) selectedRow["ID"] );
				this.treeView1.SelectedNode = n;
			}
			this.treeView1.EndUpdate();
		}

		private void BuildTree()
		{
			// Exactly one root row is expected. With none or several rows that have ParentID 0,
			// the tree stays empty.
			DataRow[] rows = this.Table.Select( "ParentID = 0" );
			if( rows.Length == 1 )
			{
				AddNodesRecursively( rows[0], null );
			}
		}

		private DataRow GetDataRow( TreeNode n )
		{
			DataRow row = null;
			if( n != null &&
				n.Tag is DataRow )
			{
				row = (DataRow) n.Tag;
			}
			return row;
		}

		private TreeNode FindNodeByID( int ID )
		{
			return FindNodeByID( this.treeView1.Nodes[0], ID );
		}

		private TreeNode FindNodeByID( TreeNode node, int ID )
		{
			// Needs a non-empty tree and a DataRow with an int ID in every Tag, otherwise the cast
			// throws. The search goes depth first and returns the first node whose ID matches.
			TreeNode n = ((int) GetDataRow( node )["ID"] == ID) ? node : null;
			if( n == null )
			{
				foreach( TreeNode c in node.Nodes )
				{
					n = FindNodeByID( c, ID );
					if( n != null )
					{
						break;
					}
				}
			}
			return n;
		}

		private void AddNodesRecursively( DataRow r, TreeNode n )
		{
			// The cast needs Name to hold a string, so a DBNull name throws while building. Typ
			// picks the image pair, and for an Abschnitt it also sets the text.
			string name = (string) r["Name"];
			TreeNode node;
			if( n == null )
			{
				node = this.treeView1.Nodes.Add( name );
			}
			else
			{
				node = n.Nodes.Add( name );
			}
			node.Tag = r;

			PlanungHelper.PlanungTyp typ = (PlanungHelper.PlanungTyp) r["Typ"];
			switch( typ )
			{
				case PlanungHelper.PlanungTyp.Auftrag:
					node.ImageIndex = 0;
					node.SelectedImageIndex = 1;
					break;

				case PlanungHelper.PlanungTyp.Abschnitt:
					node.ImageIndex = 2;
					node.SelectedImageIndex = 3;
					// Display "Auftragsart" if available
					SetAbschnittNodeText( node );
					break;
					
				case PlanungHelper.PlanungTyp.Vorgang:
					node.ImageIndex = 4;
					node.SelectedImageIndex = 4;
					break;
			}
			node.Tag = r;

			// Subnodes recursively
			foreach( DataRow row in this.Table.Select( "ParentID = " + r["ID"], "Typ DESC,Tage" ) )
			{
				// Children come from the sort "Typ DESC,Tage", so higher Typ values come first and
				// rows with the same Typ follow in ascending Tage.
				AddNodesRecursively( row, node );
			}

			// Expand comes after the children are added, so that there is something to open. A
			// DBNull Expanded leaves the node collapsed.
			if( r["Expanded"] is bool &&
				(bool) r["Expanded"] )
			{
				node.Expand();
			}
		}

		/// <summary>
		/// Sets abschnitt text with auftragsart name if available
		/// </summary>
		private void SetAbschnittNodeText( TreeNode node )
		{
			DataRow row = (DataRow) node.Tag;
			// For example, Name "Abschnitt" with Nummer 3 gives "Abschnitt 3". The Auftragsart
			// name is added only when AuftragsartAbschnitt holds an int.
			string name = row["Name"].ToString();
			string nummer = row["Nummer"].ToString();
			string text = name + " " + nummer;
			
			// Check if AuftragsartAbschnitt is set
			if( row["AuftragsartAbschnitt"] is int )
			{
				int auftragsartId = (int) row["AuftragsartAbschnitt"];
				string auftragsartName = GetAuftragsartName( auftragsartId );
				text = name + " " + nummer + " " + auftragsartName;
			}
			
			node.Text = text;
		}

		/// <summary>
		/// Gets the name of an auftragsart by its ID
		/// </summary>
		private string GetAuftragsartName( int auftragsartId )
		{
			// Runs one database query for each Abschnitt node every time the tree is built.
			using( OleDbCommand command = GBDB.Instance.CreateCommand(
				string.Format( "select name from GBAuftragsart where ID = {0}", auftragsartId ) ) )
			{
				return (string) command.ExecuteScalar();
			}
		}

		//======================================================================
		//  Abschnitt-Nummernvergabe
		//======================================================================
		private int getNextAbschnittNummer()
		{
			// Returns the lowest Abschnitt number from 1 to 999 that no row uses. For example,
			// with 1, 2 and 4 taken it returns 3. If all of them are taken it returns -1.
			for( int i = 1; i < 1000; i++ )
			{
				if( this.Table.Select( "Typ = " + ((int) PlanungHelper.PlanungTyp.Abschnitt).ToString() + " and Nummer = " + i.ToString() ).Length == 0 )
				{
					return i;
				}
			}
			return -1;
		}
		public int checkAbschnittNummer( int Nr )
		{
			// Keeps Nr if no other Abschnitt row uses it, and the selected row itself is not
			// counted. Otherwise it falls back to the lowest free number, so with 2 taken
			// elsewhere and 1 free the result is 1. Needs a selected row.
			if( this.Table.Select( "Typ = " + ((int) PlanungHelper.PlanungTyp.Abschnitt).ToString() + " and Nummer = " + Nr.ToString() + " and ID <> " + this.SelectedRow["ID"] ).Length == 0 )
			{
				return Nr;
			}
			else
			{
				return getNextAbschnittNummer();
			}
		}

		//======================================================================
		//  Contextmenu
		//======================================================================
		protected override void ContextMenu_Popup( object sender, EventArgs e )
		{
			base.ContextMenu_Popup( sender, e );
			// reset all menuitems
			foreach( MenuItem m in menuItems )
			{
				m.Visible = false;
			}

			// All items were hidden first, so only the ones for the clicked row's Typ become
			// visible. An Auftrag gets both create items, an Abschnitt gets create Vorgang plus
			// delete, and a Vorgang gets delete only.
			if( this.currentClickedNode != null &&
				this.currentClickedNode.Tag is DataRow )
			{
				DataRow row = GetDataRow( this.currentClickedNode );
				if( row["Typ"] is int )
				{
					switch( (PlanungHelper.PlanungTyp) row["Typ"] )
					{
						case PlanungHelper.PlanungTyp.Auftrag:
							this.menuItemAbschnittNeu.Visible = true;
							this.menuItemVorgangNeu.Visible = true;
							break;

						case PlanungHelper.PlanungTyp.Abschnitt:
							this.menuItemVorgangNeu.Visible = true;
							this.menuItemTrenner.Visible = true;
							this.menuItemLöschen.Visible = true;
							break;

						case PlanungHelper.PlanungTyp.Vorgang:
							this.menuItemLöschen.Visible = true;
							break;
					}
				}
			}
		}

		private MenuItem menuItemAbschnittNeu;
		private MenuItem menuItemVorgangNeu;
		private MenuItem menuItemTrenner;
		private MenuItem menuItemLöschen;
		private MenuItem[] menuItems;

		protected override void OnContextMenuChanged( EventArgs e )
		{
			base.OnContextMenuChanged( e );

			// The items are created here and added to whatever ContextMenu is set at that time.
			// menuItems keeps them so that the popup can hide them all together.
			menuItemAbschnittNeu = CreateContextMenuItem( ml.ml_string( 2124, "Abschnitt anlegen" ), Icons16.Folder_New_blue_16x16, this.menuItemAbschnittNeu_Click );
			menuItemVorgangNeu = CreateContextMenuItem( ml.ml_string( 2077, "Vorgang anlegen" ), Icons16.Vorgang_anlegen_16x16, this.menuItemVorgangNeu_Click );
			menuItemTrenner = MenuItemFactory.CreateContextMenuItem( "-" );
			menuItemLöschen = CreateContextMenuItem( ml.ml_string( 108, "Löschen" ), Icons16.Delete_Red_16x16, this.menuItemLöschen_Click );

			menuItems = new MenuItem[] { menuItemAbschnittNeu, menuItemVorgangNeu, menuItemTrenner, menuItemLöschen };
			this.ContextMenu.MenuItems.AddRange(menuItems);
		}

		private VELVORA.Core.Forms.Components.ContextMenuItem CreateContextMenuItem( string text, System.Drawing.Bitmap image, Action<object, EventArgs> clickAction )
		{
			return new VELVORA.Core.Forms.Components.ContextMenuItem( text, image, Shortcut.None, new EventHandler( clickAction ) );
		}

		private void menuItemAbschnittNeu_Click( object Sender, EventArgs e )
		{
			// The parent is marked Expanded so that the new child is visible after Rebuild.
			DataRow parentRow = this.GetDataRow( this.currentClickedNode );
			parentRow["Expanded"] = true;
			DataRow row = this.Table.NewRow();
			row["Typ"] = (int) PlanungHelper.PlanungTyp.Abschnitt;
			row["Name"] = ml.ml_string( 1508, "Abschnitt" );
			row["Nummer"] = getNextAbschnittNummer();
			row["ParentID"] = parentRow["ID"];
			this.Table.Rows.Add( row );
			this.Rebuild();
			// The cast needs ID to hold an int once the row is added, because nothing here sets
			// ID.
			TreeNode node = this.FindNodeByID( (int) row["ID"] );
			this.treeView1.SelectedNode = node;
			if( this.NodeAdded != null )
			{
				this.NodeAdded( this, new TreeViewEventArgs( node, TreeViewAction.ByMouse ) );
			}
		}

		private void menuItemVorgangNeu_Click( object Sender, EventArgs e )
		{
			DataRow parentRow = this.GetDataRow( this.currentClickedNode );
			parentRow["Expanded"] = true;
			DataRow row = this.Table.NewRow();
			row["Typ"] = (int) PlanungHelper.PlanungTyp.Vorgang;
			// Tage starts at 0, which passes checkNode. Vorgangsart is left unset, so the new
			// Vorgang fails validation until it is filled in.
			row["Tage"] = 0;
			row["Name"] = "Vorgang";
			row["ParentID"] = parentRow["ID"];
			this.Table.Rows.Add( row );
			this.Rebuild();
			TreeNode node = this.FindNodeByID( (int) row["ID"] );
			this.treeView1.SelectedNode = node;
			if( this.NodeAdded != null )
			{
				this.NodeAdded( this, new TreeViewEventArgs( node, TreeViewAction.ByMouse ) );
			}
		}

		private void menuItemLöschen_Click( object Sender, EventArgs e )
		{
			DataRow row = this.GetDataRow( this.currentClickedNode );
			// Only this row is removed. Rows under it keep their ParentID and can no longer be
			// reached from the root, so they disappear from the tree.
			this.Table.Rows.Remove( row );
			// Clearing the selection first keeps Rebuild from reading the removed row when it
			// tries to restore the selection.
			this.treeView1.SelectedNode = null;
			this.Rebuild();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// treeView
			// 
			this.treeView1.LineColor = System.Drawing.Color.Black;
			// 
			// PlaningTree
			// 
			this.Name = "PlanungTree";
			this.ResumeLayout( false );

		}
		#endregion
	}
}
