/*
 * Shows a set of address rows as an always-expanded tree in which the user checks rows and picks
 * one as the selected row, and offers a checked drop-down of address types. SetAdressIDs queries
 * the requested rows, then keeps querying missing parent IDs until every loaded row's parent is
 * present; it links children to parents and adds parentless rows as roots, marking rows fetched
 * only as parents read-only. The tree's check and selection handlers share lastSelectedItem so
 * that icon 0 marks the selected row and icon 1 marks other checked rows. The combo box keeps
 * checkedAdressTypenList in step with its list box through its ItemCheck handler. Its Value and
 * Text properties convert that list to and from space-separated IDs or short names, including
 * types hidden from the list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using System.Data.OleDb;

using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class AdressenTreeListView : VELVORA.Core.Forms.TreeListView
	{
		private System.Windows.Forms.ColumnHeader columnHeaderHauptAdresse;
		private System.Windows.Forms.ColumnHeader columnHeaderPerson;
		private System.Windows.Forms.ColumnHeader columnHeaderPartner;
		private System.Windows.Forms.ColumnHeader columnHeaderFirma;
		private System.Windows.Forms.ColumnHeader columnHeaderAbteilung;
		private System.Windows.Forms.ColumnHeader columnHeaderStrasse;
		private System.Windows.Forms.ColumnHeader columnHeaderPLZ;
		private System.Windows.Forms.ColumnHeader columnHeaderOrt;
		private System.Windows.Forms.ColumnHeader columnÜbereinstimmungen;
		
		private System.Drawing.Bitmap selectionBitmap;
		
		/// <summary>
		/// The row that last received icon 0 as the selected row. It is reset on every reload and
		/// read when the selection changes or the user double-clicks.
		/// </summary>
		private AdressTreeListViewItem lastSelectedItem;

		public AdressenTreeListView()
		{
			base.MultiSelect = false;
			
			base.ExpandMethod = TreeListViewExpandMethod.ButtonClicked;
			base.CheckBoxes = CheckBoxesTypes.Manual;
			base.LabelEdit = false;
			base.HideSelection = false;
			
			// Double buffering reduces flicker, because icons and column widths are changed often
			// while the user selects rows.
			this.SetStyle( ControlStyles.DoubleBuffer, true );

			this.columnHeaderHauptAdresse = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderPerson = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderPartner = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFirma = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderAbteilung = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderStrasse = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderPLZ = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderOrt = new System.Windows.Forms.ColumnHeader();
			this.columnÜbereinstimmungen = new System.Windows.Forms.ColumnHeader();
			
			base.Columns.Add( columnHeaderHauptAdresse );
			base.Columns.Add( columnHeaderPerson );
			base.Columns.Add( columnHeaderPartner );
			base.Columns.Add( columnHeaderFirma );
			base.Columns.Add( columnHeaderAbteilung );
			base.Columns.Add( columnHeaderStrasse );
			base.Columns.Add( columnHeaderPLZ );
			base.Columns.Add( columnHeaderOrt );
			base.Columns.Add( columnÜbereinstimmungen );
			
			columnHeaderHauptAdresse.Text = ml.ml_string(2149,"verschmelzen");
			columnHeaderPerson.Text = ml.ml_string(536,"Person");
			columnHeaderPartner.Text = ml.ml_string(1963,"Partner");
			columnHeaderFirma.Text = ml.ml_string(1151,"Firma");
			columnHeaderAbteilung.Text = ml.ml_string(900,"Abteilung");
			columnHeaderStrasse.Text = ml.ml_string(496,"Straße");
			columnHeaderPLZ.Text = ml.ml_string(495,"PLZ");
			columnHeaderOrt.Text = ml.ml_string(494,"Ort");
			columnÜbereinstimmungen.Text = ml.ml_string(502,"Übereinstimmungen");

			// In WinForms a width of -2 sizes a column to fit its header text.
			columnHeaderHauptAdresse.Width = -2;
			columnHeaderPerson.Width = -2;
			columnHeaderPartner.Width = -2;
			columnHeaderFirma.Width = -2;
			columnHeaderAbteilung.Width = -2;
			columnHeaderStrasse.Width = -2;
			columnHeaderPLZ.Width = -2;
			columnHeaderOrt.Width = -2;
			columnÜbereinstimmungen.Width = -2;

			selectionBitmap = new Bitmap( Assembly.GetAssembly(typeof(AdressenTreeListView) ).GetManifestResourceStream("VELVORA.GEObüro.check.bmp"));
			
			base.SmallImageList = new ImageList();
			// AddStrip cuts the bitmap into square images, giving the icon indices that the
			// selection code uses.
			base.SmallImageList.Images.AddStrip( selectionBitmap );
			// Pixels in the magenta colour (255,0,255) are drawn transparent in the icons.
			base.SmallImageList.TransparentColor = System.Drawing.Color.FromArgb(255,0,255);
		}		
		
			
		/// <summary>
		/// Rebuilds the whole tree from scratch. übereinstimmungsHash is keyed by the row's ID
		/// value and supplies the text of the last column, or "" when there is no entry. Call
		/// BeginUpdate and EndUpdate as a pair so the control repaints only once.
		/// </summary>
		public void SetAdressIDs( int[] adressIds, Hashtable übereinstimmungsHash )
		{
            this.BeginUpdate();
            
            // The old selected row is about to be cleared from the list, so its reference must not
            // survive into the selection handler.
            lastSelectedItem = null;
            
			// Maps each row ID to its item, so an ID returned by more than one query is added only
			// once, and so a parent can be found for linking.
			Hashtable alreadyLoadedAdressList = new Hashtable(); // loaded rows
			ArrayList fetchAdressList = new ArrayList();

			fetchAdressList.AddRange(adressIds);
			
			// Rows from the first query, which are the requested IDs, stay editable. After the
			// first pass this is set to true, so parents loaded only to complete the tree cannot
			// be checked or selected.
			bool readOnly = false;
			
			base.Items.Clear();
			
			AdressDataManager dm = new AdressDataManager();
			
			// Each pass loads the queued IDs and queues any parent IDs not yet loaded. For
			// example, a request for 5, whose parent is 2, loads 5, then loads 2 as read-only. Row
			// 2 has parent -1, so the loop stops.
			while ( fetchAdressList.Count > 0 )
			{
				string SQLAdressQuery = string.Format( "SELECT ID,#Adresse#übergeordnet, " + dm.Person + " as Person, "+ dm.Person2 + " as Partner, " + dm.FirmaOhneLF + " as Firma, Abteilung, " + dm.Strasse + " Strasse,plz,ort,archiviert FROM gbadresse WHERE ID IN({0})", getIDs( (int[])fetchAdressList.ToArray(typeof(int)) ) );

				// The queue is cleared before reading, so the loop only refills it with parent IDs
				// found in this pass.
				fetchAdressList.Clear();

				using ( OleDbDataReader rdr = GBDB.Instance.CreateCommand(SQLAdressQuery).ExecuteReader() )
				{
					while ( rdr.Read() ) 
					{
						string übereinstimmungDerVon = null;
						if ( übereinstimmungsHash!=null )
							übereinstimmungDerVon = übereinstimmungsHash[ rdr["ID"] ] as string;
						if ( übereinstimmungDerVon==null )
							übereinstimmungDerVon = "";
						
						AdressTreeListViewItem newItem = new AdressTreeListViewItem(
							(int)rdr["ID"], 
							rdr["#Adresse#übergeordnet"] is System.DBNull ? -1 : (int)rdr["#Adresse#übergeordnet"],
							new string[] {
								rdr["Person"] as string,
								rdr["Partner"] as string,
								rdr["Firma"] as string,
								rdr["Abteilung"] as string,
								rdr["strasse"] as string,
								rdr["plz"] as string,
								rdr["Ort"] as string, 
								übereinstimmungDerVon}, readOnly, true.Equals(rdr["archiviert"])
							);
							
						// Duplicate rows are dropped here. The item built just above is then
						// discarded.
						if ( alreadyLoadedAdressList.Contains( rdr["ID"] ) == false )
						{
							alreadyLoadedAdressList.Add( rdr["ID"], newItem );
							
							// This attaches the new row to a parent that has already been loaded.
							// Otherwise the parent ID is queued for the next pass, and -1 is used
							// for a row with no parent.
							if ( alreadyLoadedAdressList.Contains( newItem.ÜbergeordneteID ) )
							{
								((AdressTreeListViewItem)alreadyLoadedAdressList[newItem.ÜbergeordneteID]).Items.Add( newItem );
							}
							else 
							{
								if ( newItem.ÜbergeordneteID != -1 )
									fetchAdressList.Add( newItem.ÜbergeordneteID );
							}

							// Children loaded in an earlier pass are attached here once their
							// parent arrives. In the 5→2 example, row 5 is attached under 2 at
							// this point.
							foreach (AdressTreeListViewItem kindknotenlistenitem in alreadyLoadedAdressList.Values) 
							{
								if ( kindknotenlistenitem.ÜbergeordneteID == newItem.ID ) 
								{
									newItem.Items.Add(kindknotenlistenitem);
								}
							}							
						}
					}
				}
				
				readOnly = true;
			}	
			
			// Only rows with no parent become roots. Every other row is already nested under its
			// parent's Items.
			foreach (AdressTreeListViewItem adressRowListViewItem in alreadyLoadedAdressList.Values) 
			{
				if ( adressRowListViewItem.ÜbergeordneteID == -1 )
					base.Items.Add(adressRowListViewItem);
			}

            ExpandAll();

            // In WinForms, -1 fits a column to its longest content, while -2 fits it to the
            // header.
            columnHeaderHauptAdresse.Width = -2;
			columnHeaderPerson.Width = -1;
			columnHeaderPartner.Width = -1;
			columnHeaderFirma.Width = -1;
			columnHeaderAbteilung.Width = -1;
			columnHeaderStrasse.Width = -1;
			columnHeaderPLZ.Width = -1;
			columnHeaderOrt.Width = -1;
			columnÜbereinstimmungen.Width = -2;
			
            this.EndUpdate();
		}

		/// <summary>
		/// Cancelling every collapse keeps the tree fully expanded, so no checked or selected row
		/// can be hidden.
		/// </summary>
		protected override void OnBeforeCollapse(TreeListViewCancelEventArgs e)
		{
			base.OnBeforeCollapse (e);
			e.Cancel = true;
		}
		
		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			// Zugriff auf Eintrag
			if (ice.Index > -1 )
			{
				AdressTreeListViewItem item = GetTreeListViewItemFromIndex(ice.Index) as AdressTreeListViewItem;
				if ( item != null && item.TreeListView != null )
				{
					// Read-only rows are forced back to unchecked, whatever the user clicked.
					if ( item.ReadOnly )
						ice.NewValue = CheckState.Unchecked;
					else 
					{
						if ( ice.NewValue == CheckState.Checked )
						{
							// The first checked row becomes the selected row, and
							// OnSelectedIndexChanged then gives it icon 0. Later checks only get
							// icon 1.
							if ( SelectedItems.Count == 0 )
								item.Selected = true;
							else item.ImageIndex = 1;
						
							// The first column holds the icon, so its width is re-fitted after an
							// icon change.
							columnHeaderHauptAdresse.Width = -2;
						}
						else
						{
							// Unchecking the selected row also deselects it, so the selection
							// handler's reset runs for it.
							if ( item.Selected )
								item.Selected = false;
							
							item.ImageIndex = -1;
						}
						
						item.Redraw();
					}
				}
			}
			
			base.OnItemCheck (ice);
		}
		
		/// <summary>
		/// Gives the previously selected row its plain look back: icon 1 if it is still checked, or
		/// no icon (-1) if it is not.
		/// </summary>
		private void lastItemDarstellungZurückSetzen()
		{
			if ( lastSelectedItem != null )
			{
				if ( lastSelectedItem.Checked )
				{
					lastSelectedItem.ImageIndex = 1;
					columnHeaderHauptAdresse.Width = -2;
				}
				else 
				{
					lastSelectedItem.ImageIndex = -1;
					columnHeaderHauptAdresse.Width = -2;
				}
			}
		}

		/// <summary>
		/// The previous row is reset before the new one is marked. Without this, two rows could
		/// show icon 0.
		/// </summary>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged (e);
			
			lastItemDarstellungZurückSetzen();
			
			if ( SelectedItems.Count > 0 )
			{
				AdressTreeListViewItem current = SelectedItems[0] as AdressTreeListViewItem;			
				// A read-only row is deselected at once and the previous row is reselected, so a
				// read-only row never keeps the selection.
				if ( current.ReadOnly && current.Selected )
				{
					// ReadOnly-Zeilen können NIE markiert werden
					current.Selected = false;
					
					if ( lastSelectedItem != null )
						lastSelectedItem.Selected = true;
				}
				else
				{
					AdressTreeListViewItem newAdressTreeViewListItem = SelectedItems[0] as AdressTreeListViewItem;
		
					// The icon work is skipped when the same row, already checked, is reported
					// again. Setting Checked here goes through OnItemCheck as well.
					if ( newAdressTreeViewListItem != lastSelectedItem || !newAdressTreeViewListItem.Checked )
					{
						this.BeginUpdate();
						
						if (!newAdressTreeViewListItem.Checked)
							newAdressTreeViewListItem.Checked = true;

						newAdressTreeViewListItem.ImageIndex = 0;
						columnHeaderHauptAdresse.Width = -2;
						
						this.EndUpdate();
						// This is recorded only after EndUpdate, so the reset on the next
						// selection change targets this row.
						this.lastSelectedItem = newAdressTreeViewListItem;
					}
				}
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			// Opens the "Adresse" form for the last selected row's ID. Nothing opens until a row
			// has been selected.
			if ( lastSelectedItem != null)
				GEObüroMain.gbform.ShowMdiForm("Adresse", lastSelectedItem.ID );
			
			base.OnDoubleClick (e);
		}
		
		/// <summary>
		/// Joins IDs into the list for an SQL IN clause. For example, {3,7,12} gives "3,7,12,", and
		/// trimming one character leaves "3,7,12". An empty array gives "".
		/// </summary>
		private string getIDs( int[] ids )
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			if ( ids.Length > 0 )
			{
				foreach( int id in ids )
				{
					sb.Append( id );
					sb.Append( "," );
				}
				
				sb.Length--;
			}
			
			return sb.ToString();
		}
	}
	
	/// <summary>
	/// A tree row that keeps its own ID, its parent ID (-1 for none) and whether it may be checked.
	/// </summary>
	public class AdressTreeListViewItem : TreeListViewItem
	{
		public readonly int ID;
		public readonly int ÜbergeordneteID;
        public readonly bool ReadOnly;
				
		public AdressTreeListViewItem( int id, int übergeordneteID, string[] spaltenWerte, bool readOnly, bool archiviert )
		{
			ID = id;
			ÜbergeordneteID = übergeordneteID;
            ReadOnly = readOnly;
            
            
            // Read-only rows are drawn grey and italic.
            if (readOnly)
            {
                BackColor = Color.LightGray;
                Font = new Font(Font, FontStyle.Italic);
            }
            
            // One subitem is added per column value after the item's own text. Archived rows use
            // violet (child) or blue (root). Other rows use red (child) or black (root), where a
            // child is any row with a parent ID above 0.
            foreach( string wert in spaltenWerte )
			{
                ListViewItem.ListViewSubItem subItem = SubItems.Add( wert );
                if (archiviert)
                {
                    subItem.ForeColor = (ÜbergeordneteID > 0) ? Color.Violet : Color.Blue;
                }
                else
                {
                    
                    subItem.ForeColor = (ÜbergeordneteID > 0) ? Color.Red : Color.Black;
                }
                
			}
		}
		
		/// <summary>
		/// Copies the row's background and font onto every subitem, so the read-only look reaches
		/// all columns.
		/// </summary>
		public void SyncRowDrawing()
		{
			foreach( ListViewItem.ListViewSubItem subItems in SubItems )
			{
				subItems.BackColor = base.BackColor;
				subItems.Font = Font;
			}
		}
	}

	public class AdressTypenCheckComboBox : VELVORA.Core.Forms.Controls.CheckedComboBox
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// When true, address types flagged Gemarkung are moved out of the list box into
		/// hiddenAdressTypenList. Setting it to false puts them back at the end of the list.
		/// </summary>
		private bool ohneGemarkungsAdresstypen;
		public bool OhneGemarkungsAdresstypen
		{
			get { return ohneGemarkungsAdresstypen; }
			
			set 
			{
				if ( ohneGemarkungsAdresstypen!=value )
				{
					ohneGemarkungsAdresstypen = value;

					if ( ohneGemarkungsAdresstypen == true )
					{
						// Items are collected first and removed in a second loop, because
						// listBox.Items cannot change while it is being enumerated.
						foreach ( AdressTypItem item in this.listBox.Items )
						{
							if (item.Gemarkung) hiddenAdressTypenList.Add( item );
						}
						
						foreach ( AdressTypItem item in hiddenAdressTypenList )
						{
							listBox.Items.Remove( item );
						}
					}
					else
					{
						foreach ( AdressTypItem item in hiddenAdressTypenList )
						{
							listBox.Items.Add(item);
						}
						
						hiddenAdressTypenList.Clear();
					}
				}
			}
		}
		
		private ArrayList hiddenAdressTypenList = new ArrayList();
		/// <summary>
		/// Holds the checked types in the order they were checked. Value, buildText and GetText all
		/// read this list, and listBox_ItemCheck keeps it current.
		/// </summary>
		private ArrayList checkedAdressTypenList = new ArrayList();

		private class AdressTypItem
		{
			public readonly int ID;
			public readonly string KurzName;
			public readonly string Name;
			public readonly bool Gemarkung;
			
			public AdressTypItem(int id, string kurzName, string name, bool gemarkung)
			{
				ID = id;
				KurzName = kurzName;
				Name = name;
				Gemarkung = gemarkung;
			}
			
			public override string ToString()
			{
				// This is the list box's display text: the short name, a tab, then the full name.
				return KurzName + "\t" + Name;
			}
		}
		
		public AdressTypenCheckComboBox() : base()
		{
			InitializeComponent();

			listBox.Sorted = false;
		
			if (!GEObüroMain.DesignTime)
			{
				using ( OleDbDataReader rdr = GBDB.Instance.CreateCommand("select ID,Kurzname,Name,Sortierung from GBAdresstyp where gesperrt=0 order by Sortierung,id").ExecuteReader() )
				{
					while ( rdr.Read() ) 
					{
						// A negative Sortierung value marks a type as Gemarkung.
						AdressTypItem newItem = new AdressTypItem ((int)rdr["ID"], (string)rdr["Kurzname"], (string)rdr["Name"], (int)rdr["Sortierung"]<0);
						listBox.Items.Add( newItem );
					}
				}
			}

			// The backing field starts false, so this assignment does run and hides the Gemarkung
			// types before the drop-down height is computed.
			OhneGemarkungsAdresstypen = true;
			
			// The height is one row per item plus one spare row, capped at 250. For example, 9
			// items of height 13 give 130.
			base.DropDownHeigth = System.Math.Min((listBox.Items.Count + 1) * listBox.ItemHeight, 250);
			base.ReadOnly = false;
			
			listBox.CheckOnClick = true;
			listBox.ItemCheck += new ItemCheckEventHandler (this.listBox_ItemCheck);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// The text is assigned only when it differs, which avoids setting the edit box's Text when
		/// nothing has changed.
		/// </summary>
		protected override void rebuildTextBox()
		{
			string text = buildText();
			
			if ( m_editbox.Text != text )
				m_editbox.Text = text; 
		}
		
		/// <summary>
		/// Joins the short names of the checked types with single spaces, in check order. The last
		/// separator is removed.
		/// </summary>
		private string buildText()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			foreach (AdressTypItem item in checkedAdressTypenList) 
			{
				sb.Append( item.KurzName );
				sb.Append( " " );
			}
			
			if ( sb.Length>0 ) sb.Length--;
			
			return sb.ToString();
		}
		
		public override string Value
		{
			get
			{
				// holt alle gecheckten Einträge und setzt die ID der Einträge 
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				
				foreach (AdressTypItem item in checkedAdressTypenList) 
				{
					sb.Append( item.ID );
					sb.Append( " " );
				}
				
				if ( sb.Length>0 ) sb.Length--;
				
				return sb.ToString();
			}
			
			set
			{
				// The list is rebuilt from the new value. SetItemChecked raises ItemCheck, which
				// adds or removes entries, so rows that are already checked are added directly
				// instead.
				checkedAdressTypenList.Clear();				
				
				//setzt die gecheckten Einträge (ID) der Einträge 
				ArrayList ids = new ArrayList();
				
				if (value.Length > 0)
				{
					// Split() with no arguments breaks on whitespace, so "4 9" yields IDs 4 and 9.
					string[] idStrings = value.Split();
					
					foreach (string idString in idStrings) ids.Add( int.Parse( idString ) );
				}
				   
				for ( int i=0; i< listBox.Items.Count; i++ )
				{
					AdressTypItem item = listBox.Items[i] as AdressTypItem;
					
					if ( ids.Contains( item.ID ) )
					{
						if (listBox.CheckedIndices.Contains( i ) ) 
						{
							checkedAdressTypenList.Add( item );
						}
						else
							listBox.SetItemChecked( i, true );
					}
					else
					{
						if (listBox.CheckedIndices.Contains( i ) ) 
							listBox.SetItemChecked( i, false );
						else checkedAdressTypenList.Remove( item );
					}
				}
				
				// Hidden types have no list-box row, so they are added straight to the checked
				// list when their ID is requested.
				for ( int i=0; i< hiddenAdressTypenList.Count; i++ )
				{
					AdressTypItem item = hiddenAdressTypenList[i] as AdressTypItem;
					
					if ( ids.Contains( item.ID ) )
					{
						checkedAdressTypenList.Add( item );
					}
				}
				
				base.Value = value;
			}
		}
		
		/// <summary>
		/// Tells whether an ID belongs to a type that is currently hidden from the list box.
		/// </summary>
		public bool IsHiddenAdressTyp(int id)
		{
			foreach ( object o in hiddenAdressTypenList )
			{
				if ( ((AdressTypItem)o).ID == id ) return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Turns a whitespace-separated ID string into the matching short names, separated by
		/// spaces. Empty tokens from repeated spaces are skipped. Visible types come first in list
		/// order, then hidden types.
		/// </summary>
		public string GetText( string idString )
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			ArrayList ids = new ArrayList();
			
			if (idString.Length > 0)
			{
				string[] idStrings = idString.Split();
				
				foreach (string maskenIDString in idStrings)
				{
					if ( maskenIDString.Length > 0 )
						ids.Add( int.Parse( maskenIDString ) );
				}
			}
			
			// This is never changed, so short names with spaces are always used.
			bool addKurznameInsteadOfName = true;
			
			foreach ( AdressTypItem item in listBox.Items )
			{
				if ( ids.Contains(item.ID) )
				{
					sb.Append( addKurznameInsteadOfName ? item.KurzName : item.Name );
					sb.Append( addKurznameInsteadOfName ? " " : "\n" );
				}
			}
			
			foreach ( AdressTypItem item in hiddenAdressTypenList )
			{
				if ( ids.Contains(item.ID) )
				{
					sb.Append( addKurznameInsteadOfName ? item.KurzName : item.Name );
					sb.Append( addKurznameInsteadOfName ? " " : "\n" );
				}
			}
			
			if ( sb.Length > 0) sb.Length--;
			
			return sb.ToString();
		}

		public override string Text
		{
			get 
			{
				// Assigning the edit box text through the setter re-applies whatever the user
				// typed to the checkboxes before the text is rebuilt from the checked types.
				this.Text = m_editbox.Text;
				return buildText();
			}
			
			set 
			{
				checkedAdressTypenList.Clear();				
				
				ArrayList texts = new ArrayList();
				
				if (value.Length > 0)
				{
					// Short names are matched case-insensitively. For example, "ab cd" becomes
					// "AB" and "CD" and checks the types whose KurzName upper-cases to those.
					string[] strings = value.Split(' ');
					
					foreach (string s in strings) texts.Add( s.Trim().ToUpper() );
				}
				   
				for ( int i=0; i< listBox.Items.Count; i++ )
				{
					AdressTypItem item = listBox.Items[i] as AdressTypItem;
					
					if ( texts.Contains( item.KurzName.ToUpper() ) )
					{
						if (listBox.CheckedIndices.Contains( i ) ) 
						{
							checkedAdressTypenList.Add( item );
						}
						else
							listBox.SetItemChecked( i, true );
					}
					else
					{
						if (listBox.CheckedIndices.Contains( i ) ) 
							listBox.SetItemChecked( i, false );
						else checkedAdressTypenList.Remove( item );
					}
				}
				
				for ( int i=0; i< hiddenAdressTypenList.Count; i++ )
				{
					AdressTypItem item = hiddenAdressTypenList[i] as AdressTypItem;
					
					if ( texts.Contains( item.KurzName.ToUpper() ) )
					{
						checkedAdressTypenList.Add( item );
					}
				}
				
				base.Text = value;
			}
		}
		
		/// <summary>
		/// Runs before the checkbox changes, so e.NewValue tells whether to add the item to
		/// checkedAdressTypenList or remove it.
		/// </summary>
		private void listBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (e.NewValue == CheckState.Unchecked)
				checkedAdressTypenList.Remove ( listBox.Items[e.Index] );
			else
				checkedAdressTypenList.Add( listBox.Items[e.Index] );
		}
	}
}
