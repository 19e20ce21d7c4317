/*
 * Extends the WinForms DataGrid by reaching into the base grid's non-public members through
 * reflection to expose its rendered rows, row heights, current row, commit and auto-sizing. It
 * draws either a transparent background or a stretched image, paints sort triangles over the
 * headers of the first table style, and re-applies its AllowNew and AllowDelete values to each
 * bound DataView. Tab and Shift+Tab skip cells that are read-only or whose
 * CustomDataGridColumnStyle.OnBeforeEdit returns true, and leave the grid at either end. Mouse
 * moves raise column, row and cell enter/leave events, and a left press on a header that is
 * dragged out of its column reorders the columns. Most members read TableStyles[0] and cast its
 * column styles to CustomDataGridColumnStyle.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

using NLog;

using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Components;

namespace VELVORA.Core.Forms.Controls{
	#region OrgGrid
	/// <summary>
	/// Erweiterung des DataGrid-Controls
	/// </summary>
	public class CustomDataGrid : DataGrid, ISettings{
		#region Externals

		/// <summary>
		/// Cached handle to Control's non-public PaintTransparentBackground(PaintEventArgs,
		/// Rectangle), which OnPaintBackground calls when BackgroundColor is not fully opaque.
		/// </summary>
		static private MethodInfo paintTransparentBackground = typeof (Control).GetMethod ("PaintTransparentBackground", BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] {typeof (PaintEventArgs), typeof (Rectangle)}, null);

    /// <summary>
    /// Used only by setToolTipTopMost to raise the grid's tooltip window in the z-order without
    /// moving, resizing or activating it.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
		public static extern IntPtr SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int Y, int cx, int cy, int wFlags);

		/// <summary>
		/// Standard Win32 SetWindowPos values: the topmost insert-after handle and the flags that
		/// keep position, size and activation unchanged.
		/// </summary>
		private const int HWND_TOPMOST = -1;
		private const int SWP_NOSIZE = 0x0001;
		private const int SWP_NOMOVE = 0x0002;
		private const int SWP_NOACTIVATE = 0x0010;
		#endregion

		static private Logger Logger = LogManager.GetCurrentClassLogger();

		#region Propties
		/// <summary>
		/// Hit-test result of the latest mouse move, kept by OnMouseMove; it stays null until the
		/// mouse first moves over the grid.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HitTestInfo Hti{
			get{
				return this._hti;
			}
		}
		/// <summary>
		/// Reads the base grid's private defaultTableStyle field by reflection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataGridTableStyle DefaultTableStyle{
			get{
				return typeof (DataGrid).GetField ("defaultTableStyle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (this) as DataGridTableStyle;
			}
		}
		/// <summary>
		/// The list behind CurrencyManager when it is a DataView, otherwise null, including when no
		/// manager can be found.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataView DataView{
			get{
				if (CurrencyManager != null && CurrencyManager.List is DataView)
					return CurrencyManager.List as DataView;
				else
					return null;
			}
		}
		/// <summary>
		/// legt fest ob die spaltenbreite programmatisch manipuliert werden darf
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool AllowMoveColumn{
			// MoveColumn checks this flag and returns without change when it is false, so the flag
			// governs column reordering.
			get {return allowMoveColumn;}
			set {allowMoveColumn = value;}
		}
		/// <summary>
		/// legt fest ob die Tabellenansicht am Ende neue Zeilen einfügen darf
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool AllowNew{
			// The getter prefers the flag of the bound DataView and falls back to the stored value
			// only when there is none; the setter stores the value so OnDataSourceChanged can
			// apply it to a DataView bound later.
			get{
				if (this.ListManager != null){
					DataView dv = this.ListManager.List as DataView;
					if (dv != null)
						return dv.AllowNew;
				}
				return (bool)allownew;
			}
			set{
				this.allownew = value;
				if (this.ListManager != null){
					DataView dv = this.ListManager.List as DataView;
					if (dv != null)
						dv.AllowNew = value;
				}
			}
		}
		/// <summary>
		/// legt fest ob die Tabellenansicht löschen darf
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool AllowDelete{
			// Unlike AllowNew, the getter answers true when no DataView is bound, not the stored
			// value.
			get{
				if (this.ListManager != null){
					DataView dv = this.ListManager.List as DataView;
					if (dv != null)
						return dv.AllowDelete;
				}
				return true;
			}
			set{
				this.allowdelete = value;
				if (this.ListManager != null){
					DataView dv = this.ListManager.List as DataView;
					if (dv != null)
						dv.AllowDelete = value;
				}
			}
		}
		/// <summary>
		/// gibt den CuurencyManager zurück der für DataSource aus DataMember, falls gesetzt, verwendet wird
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CurrencyManager CurrencyManager{
			// Falls back to the BindingContext of the grid's grandparent, keyed by DataSource and
			// DataMember, when ListManager is null; in that case Parent and Parent.Parent must
			// both be set.
			get{
				CurrencyManager cm = this.ListManager;
				if (cm == null && this.DataSource != null)
					cm = this.Parent.Parent.BindingContext[this.DataSource, this.DataMember] as CurrencyManager;
				return cm;
			}
		}
		/// <summary>
		/// gibt die Zeilen einer DataGrid zurück
		/// </summary>
		public object[] Rows
		{
			// Calls the base's non-public get_DataGridRows; the elements are the grid's internal
			// row objects, read by reflection in GetRowHeight, SetRowHeight and GetTableRowNumber.
			get{
				return mDataGridRows.Invoke (this, null) as object[];
			}
		}
		/// <summary>
		/// Liefert oder setzt die gerade aktive DataSource-Zeile
		/// </summary>
		[System.ComponentModel.DefaultValue(0)]
		public int CurrentRow{
			// Reads the base's non-public CurrentRow accessor; any non-int result yields -1.
			get{
				object obj = typeof (DataGrid).GetMethod ("get_CurrentRow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke (this, new object[0]);
				if (obj is int)
					return (int)obj;
        else
					return -1;
			}
			set{
				typeof (DataGrid).GetMethod ("set_CurrentRow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke (this, new object[] {value});
			}
		}
		/// <summary>
		/// Zu verwendes Hintergundbild
		/// </summary>
		[DefaultValue(null)]
		public Image BackgroundImage2{
			// Setting a new image invalidates the grid so OnPaintBackground redraws it stretched
			// over the client area.
			get{return this.mBackgrounImage;}
			set{
				this.mBackgrounImage = value;
				this.Invalidate ();
			}
		}
		/// <summary>
		/// Einstellungen der Datagrid verwalten
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object Settings{
			// Returns a Hashtable from each column's MappingName to its width in the first table
			// style, or null when there are no table styles; two columns with the same MappingName
			// make Hashtable.Add throw. The setter only stores the table in defaultColumnWidths
			// and does not resize any column, so "Settings = Settings" takes a snapshot of the
			// current widths.
			get {
				if (this.TableStyles.Count == 0)
					return null;
				Hashtable ht = new Hashtable ();
				foreach (DataGridColumnStyle dgs in this.TableStyles[0].GridColumnStyles)
					ht.Add (dgs.MappingName, dgs.Width);
				return ht;
			}
			set {
				defaultColumnWidths = value as Hashtable;
			}
		}
		#endregion

		#region Vars
		/// <summary>
		/// Last current cell that was accepted; OnCurrentCellChanged returns to it when
		/// blockCellChange is set.
		/// </summary>
		private DataGridCell lastCell = new DataGridCell (0, 0);

		/// <summary>
		/// Spalte des angeklickten Columnheaders z.Z. der Maustaste
		/// </summary>
		protected int mouseDownCol = -1;
		/// <summary>
		/// Aktuller Columnheader unter der Maus
		/// </summary>
		private int currentMouseCol = -1; 
		/// <summary>
		/// Held as an object so that null can mean "not set"; it starts as true, so every newly
		/// bound DataView gets AllowNew = true unless changed.
		/// </summary>
		private object allownew = true;
		private bool allowMoveColumn = true;

    /// <summary>
    /// True only while base.OnMouseWheel runs, so handlers reached from inside the wheel scroll can
    /// tell it apart from other scrolling.
    /// </summary>
    public bool Scrolled;
		/// <summary>
		/// Reflection handles to private DataGrid members, resolved once in the constructor and
		/// invoked on this instance.
		/// </summary>
		private MethodInfo mColAutoResize;
		private MethodInfo mRowAutoResize;
		private MethodInfo mDataGridRows;
		private MethodInfo mCommitEdit;
		private FieldInfo mEditColumn;
		private Image mBackgrounImage;
		/// <summary>
		/// Starts as null, so OnDataSourceChanged leaves a DataView's AllowDelete alone until the
		/// AllowDelete property is set.
		/// </summary>
		private object allowdelete;
		/// <summary>
		/// Cursor shown while a column header is dragged, loaded from an embedded resource in the
		/// constructor.
		/// </summary>
		private Cursor _dragcursor;
		protected DataGrid.HitTestInfo _hti;
		/// <summary>
		/// Hit test of the last left press, taken from _hti; set in OnMouseDown, cleared on every
		/// press and release, and read by OnMouseLeaveColumn to begin a column drag.
		/// </summary>
		protected DataGrid.HitTestInfo _htiMouseDown;
		/// <summary>
		/// Set by SetRowHeight and consumed by the next OnPaint, which then re-runs layout and
		/// repaints once.
		/// </summary>
		private bool setRowHeight;
		/// <summary>
		/// Breite der Spalten, welche bei Neuaufbau eines Tablestyles wiederhergestellt wird.
		/// </summary>
		internal Hashtable defaultColumnWidths;
		/// <summary>
		/// One-shot flag: the next CurrentCellChanged clears it and moves the current cell back to
		/// lastCell.
		/// </summary>
		private bool blockCellChange;
		#endregion

		/// <summary>
		/// Outside design mode, sets up the borderless transparent look, then caches the reflection
		/// handles and loads the drag cursor that the rest of the class uses.
		/// </summary>
		public CustomDataGrid ()
		{
			if (!DesignMode){
				this.BorderStyle = BorderStyle.None;
				this.SetStyle (ControlStyles.SupportsTransparentBackColor, true);
				this.BackgroundColor = Color.Transparent;
				this.CaptionVisible = false;
				this.ParentRowsVisible = false;
				this.SelectionBackColor = SystemColors.Highlight;
				this.SelectionForeColor = SystemColors.HighlightText;
			}

			this.mColAutoResize = typeof (DataGrid).GetMethod ("ColAutoResize", BindingFlags.Instance | BindingFlags.NonPublic);
			this.mRowAutoResize = typeof (DataGrid).GetMethod ("RowAutoResize", BindingFlags.Instance | BindingFlags.NonPublic);
			this.mDataGridRows = typeof (DataGrid).GetMethod ("get_DataGridRows", BindingFlags.Instance | BindingFlags.NonPublic);
			this.mCommitEdit = typeof (DataGrid).GetMethod ("CommitEdit", BindingFlags.Instance | BindingFlags.NonPublic);	
			this.mEditColumn = typeof (DataGrid).GetField ("editColumn", BindingFlags.Instance | BindingFlags.NonPublic);
			this._dragcursor = new Cursor (Assembly.GetAssembly (typeof (CustomDataGrid)).GetManifestResourceStream ("VELVORA.Core.Forms.DRAGMOVE.CUR"));
		}

		/// <summary>
		/// When blocked, assigning lastCell raises this handler again, now with the flag cleared,
		/// so that nested call only records lastCell again and nothing loops.
		/// </summary>
		protected override void OnCurrentCellChanged(EventArgs e) {
			base.OnCurrentCellChanged(e);
			if (this.blockCellChange){
				this.CurrentCell = this.lastCell;
				blockCellChange = false;
			}
			else this.lastCell = this.CurrentCell;
		}

		/// <summary>
		/// Stored flags are re-applied to every new DataView; a null flag leaves the DataView's own
		/// value in place.
		/// </summary>
		protected override void OnDataSourceChanged(EventArgs e){
			base.OnDataSourceChanged (e);
			if (this.ListManager != null){
				DataView dv = this.ListManager.List as DataView;
				if (dv != null){
					if (this.allownew != null)
						dv.AllowNew = (bool)this.allownew;
					if (this.allowdelete != null)
						dv.AllowDelete = (bool)this.allowdelete;
				}
			}
		}

		/// <summary>
		/// Refresh after the base scroll repaints the whole grid, so overlays such as the sort
		/// markers are drawn again at the new position.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e){
			this.Scrolled = true;
			base.OnMouseWheel (e);
			this.Scrolled = false;
			this.Refresh ();
		}
 
		/// <summary>
		/// Raises VertScrollBar.Maximum by one per paint while it is below the rendered row count,
		/// and sets the page size to the visible row count before the base paints.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e){
			try{
				if (this.VertScrollBar.Maximum < this.Rows.Length)
					this.VertScrollBar.Maximum ++;
				this.VertScrollBar.LargeChange = this.VisibleRowCount;

				base.OnPaint (e);
				// The flag is cleared before PerformLayout and Invalidate, so the repaint that
				// follows does not start another layout pass.
				if (this.setRowHeight){
					this.setRowHeight = false;
					this.PerformLayout ();
					this.Invalidate ();
				}
				// Markers are drawn after the base so they lie on top of the header text. Any
				// exception in this method is caught and dropped, so a failed paint leaves the
				// grid as far as it was drawn.
				this.paintSortMarkers (e.Graphics);
				
			}catch{}
		}

		/// <summary>
		/// Draws only when the bound list is a DataView that supports sorting and a table style
		/// exists; the foreach casts every column style to CustomDataGridColumnStyle.
		/// </summary>
		private void paintSortMarkers (Graphics g){
			if (this.ListManager != null){
				IBindingList jobList = this.ListManager.List as IBindingList;
				DataView dv = this.ListManager.List as DataView;
                if (dv != null && jobList != null && jobList.SupportsSorting && this.TableStyles.Count > 0){
					DataGridTableStyle dgs = this.TableStyles[0];
					// x adds up column widths so each triangle sits 10 px left of its column's
					// right edge, at a fixed y of 9. With RowHeaderWidth 20 and widths 100 and 80,
					// the markers are centred at x 110 and 190.
					int x = dgs.RowHeaderWidth-10;
					int y = 9;
					foreach (CustomDataGridColumnStyle ds in this.TableStyles[0].GridColumnStyles){
						x += ds.Width;
						int sortDirection = 0;
						// A column counts as sorted when it is the list's SortProperty, or when
						// the DataView's Sort text contains its MappingName, or contains the
						// helper column "_$SORT" whose Caption equals the MappingName. In the text
						// case any "ASC" in Sort means ascending.
						if (ds.PropertyDescriptor != null && ds.PropertyDescriptor.Equals (jobList.SortProperty))
							sortDirection = (jobList.SortDirection == ListSortDirection.Ascending) ? 1 : -1;
						else if (dv.Sort.Contains (ds.MappingName) || (dv.Sort.Contains ("_$SORT") && dv.Table.Columns["_$SORT"].Caption==ds.MappingName))
							sortDirection = (dv.Sort.Contains ("ASC")) ? 1 : -1;
						if (sortDirection != 0){
							Point[] ap = new Point[3];
							// grad 4 gives points (x+4,13), (x,5), (x-4,13), a triangle pointing
							// up; grad -3 gives (x-3,6), (x,12), (x+3,6), pointing down.
							int grad = (sortDirection > 0) ? 4 : -3;		
							ap[0] = new Point(x + grad, y + grad);
							ap[1] = new Point(x,        y - grad);
							ap[2] = new Point(x - grad, y + grad);
							Brush b = new SolidBrush (dgs.HeaderForeColor);
							g.FillPolygon(b, ap);
							b.Dispose ();
						}
					}
				}
			}
		}

		/// <summary>
		/// The base background painting is never called: without an image, only a color with alpha
		/// below 255 causes anything to be painted here.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e){
			if (this.mBackgrounImage == null){
				if (this.BackgroundColor.A != 255)
					paintTransparentBackground.Invoke (this, new object[] {e, this.ClientRectangle});
			}
			else
				e.Graphics.DrawImage (this.mBackgrounImage, this.ClientRectangle);
		}

		protected override void OnValidating(CancelEventArgs e){
			// When bit 0x8000 of the base's private gridState is set, the base's private EndEdit
			// runs before validation continues.
			int gridState = ((BitVector32)typeof (DataGrid).GetField("gridState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (this)).Data;
			if ((gridState & 0x8000) != 0)
				typeof (DataGrid).GetMethod ("EndEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke (this, null);
			base.OnValidating (e);
			// For forms that are not MDI children, the tooltip window is raised to topmost after
			// validation.
			if (this.FindForm () != null && this.FindForm().MdiParent == null)
				setToolTipTopMost ();
		}

		/// <summary>
		/// Handler for every column's WidthChanged; it refreshes the width snapshot in
		/// defaultColumnWidths.
		/// </summary>
		private void style_WidthChanged(object sender, EventArgs e){
			this.Settings = this.Settings;
		}

		/// <summary>
		/// Both overloads hook WidthChanged on each column the base creates on its own, so those
		/// columns also update the width snapshot.
		/// </summary>
		protected override DataGridColumnStyle CreateGridColumn(PropertyDescriptor prop) {
			DataGridColumnStyle dgs = base.CreateGridColumn(prop);
			this.InitDataGridColumnStyle (dgs);
			return dgs;
		}

		protected override DataGridColumnStyle CreateGridColumn(PropertyDescriptor prop, bool isDefault) {
			DataGridColumnStyle dgs = base.CreateGridColumn(prop, isDefault);
			this.InitDataGridColumnStyle (dgs);
			return dgs;
		}

		/// <summary>
		/// The parent's non-public ProcessKeyPreview, found by reflection, gets the message first,
		/// and a true result consumes the message.
		/// </summary>
		protected override bool ProcessKeyPreview(ref Message m){
			LogWriter.Trace (Logger, this, m.ToString (), null, "ProcessKeyPreview", new object[] {});
			bool special = this.Parent != null && (bool)this.Parent.GetType().GetMethod("ProcessKeyPreview", BindingFlags.NonPublic | BindingFlags.Instance).Invoke (this.Parent, new object[] {m});
			if (special)
				return true;
			// A Tab key-up (WM_KEYUP, VK_TAB) is consumed here. For key-downs, End, Home and the
			// arrow keys (codes 35 to 40), Shift+Space and Enter return false without reaching the
			// base preview.
			if (m.Msg == 0x101 && m.WParam == (IntPtr)9)
				return true;
			else if (m.Msg == 0x100){
				int c = (int)m.WParam;
				if (c >= 35 && c <= 40)
					return false;
				if (c == 32 && ModifierKeys == Keys.Shift)
					return false;
				if (c == 13)
					return false;
			}
			return base.ProcessKeyPreview (ref m);
		}

		/// <summary>
		/// Focused is read before base.OnEnter. When the grid gains focus other than by a click on
		/// a cell, the current cell moves to the first column that is not read-only and is not
		/// blocked by OnBeforeEdit. If the current row index is -1 or past the end of the list,
		/// OnBeforeEdit is not asked and only ReadOnly counts. Example: column 0 read-only, column
		/// 1 blocked, column 2 free, so the cell moves to column 2 of the current row.
		/// </summary>
		protected override void OnEnter(EventArgs e){
			bool focused = this.Focused;
			base.OnEnter (e);
			
			if (this.TableStyles.Count > 0){
				if (this.Hti == null || this.Hti.Type != HitTestType.Cell){
					if (!focused){
						for (int i = 0; i < this.TableStyles[0].GridColumnStyles.Count; i ++){
							int rNr = this.GetTableRowNumber (this.CurrentCell.RowNumber);
							bool? avl = null;
							if (rNr != -1 && rNr < this.ListManager.List.Count)
								avl = ((CustomDataGridColumnStyle)this.TableStyles[0].GridColumnStyles[i]).OnBeforeEdit (this.ListManager.List[rNr]);
							if (!this.TableStyles[0].GridColumnStyles[i].ReadOnly){
								if (avl == null || !(bool)avl){
									if (i == this.CurrentCell.ColumnNumber)
										break;
									this.CurrentCell = new DataGridCell (this.CurrentCell.RowNumber,  i);
									return;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Setzt den Cursor auf die erzte bearbeitbare Zelle in der ausgewählten Zeile
		/// </summary>
		public void FocusFirstWritableColumn (){
			// Walks the columns of the current row and stops at the first one that is neither
			// read-only nor blocked by OnBeforeEdit, making it the current cell. The
			// blockCellChange value from before the walk is written back afterwards, undoing any
			// clearing done by OnCurrentCellChanged during the move.
			DataGridTableStyle ts = this.TableStyles[0];
			int rr = this.CurrentCell.RowNumber;
			int rNr = this.GetTableRowNumber (rr);
			if (rNr > -1){
				bool igst = this.blockCellChange;
				bool br = true;
				for (int i = 0; i < ts.GridColumnStyles.Count && br; i ++){
					CustomDataGridColumnStyle cds = (CustomDataGridColumnStyle)ts.GridColumnStyles[i];
					br = cds.ReadOnly || cds.OnBeforeEdit (this.ListManager.List[rNr]);
					if (!br)
						this.CurrentCell = new DataGridCell (rr, i);
				}
				this.blockCellChange = igst;
			}
		}

		public void EndCurrentEdit (bool abort){
			// Ends the edit on the current column's style in the row given by CurrentRow; abort
			// true discards the edit.
			CustomDataGridColumnStyle col = (CustomDataGridColumnStyle)(this.TableStyles[0].GridColumnStyles[this.CurrentCell.ColumnNumber]);
			this.EndEdit (col, this.CurrentRow, abort);
		}
		
		/// <summary>
		/// Only Tab and Shift+Tab are handled here, and only when a table style exists and the list
		/// has rows; every other key goes to the base.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData){
			bool igst = this.blockCellChange;
			if ((keyData != Keys.Tab && keyData != (Keys.Shift | Keys.Tab)) || 
					this.TableStyles.Count == 0 ||	this.CurrencyManager == null ||	this.CurrencyManager.List.Count == 0)
				return base.ProcessDialogKey(keyData);
			DataGridTableStyle tb = this.TableStyles[0];
			bool forward = (keyData & Keys.Shift) == 0;
			int nextCol = this.CurrentCell.ColumnNumber;
			int nextRow = this.CurrentCell.RowNumber;
			int curCol = nextCol;
			bool b;
			// Moves one cell at a time, wrapping to the next or previous row and setting
			// CurrentCell at each step. It stops at a cell that is not read-only and not blocked
			// by OnBeforeEdit, or when the column index returns to the starting one. Example with
			// 3 columns from (0,2) going forward: (1,0), and if that column is read-only, then
			// (1,1).
			do{
				if (forward){
					if (++nextCol >= tb.GridColumnStyles.Count){
						nextCol = 0;
						// Past the last row, focus leaves the grid when AllowNew is false, when
						// the current item is not a DataRowView, or when it is a detached row and
						// gridState bit 0x00100000 is set. Otherwise the grid tries to enter the
						// append row, and returns early if the move did not take effect.
						if (++nextRow >= this.ListManager.Count){
							DataRowView bl = this.ListManager.Current as DataRowView;
							bool add = false;
							if (bl != null && bl.Row.RowState == DataRowState.Detached)
								add = (((BitVector32)typeof (DataGrid).GetField ("gridState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (this)).Data & 0x00100000) != 0;
							
							if ((!this.AllowNew || bl == null) | add){
								this.SelectNextControl (this.Parent, true);
								return true;
							}
							else{
								try{
									this.CurrentCell = new DataGridCell (nextRow, nextCol);
								}
								catch (Exception ex){
									LogWriter.Debug (Logger, this, "CustomDataGrid->ProcessDialogKey: Neue Zeile konnte nicht eingefügt werden", ex, "ProcessDialogKey");
								}
								if (this.CurrentCell.RowNumber != nextRow)
									return true;

								base.ProcessDialogKey (keyData);
								this.Update ();
							}
						}
					}
				}
				else{ // rückwärts
					if (--nextCol < 0){
						nextCol = tb.GridColumnStyles.Count - 1;
						// Going back past the first row moves focus to the previous control in tab
						// order.
						if (--nextRow < 0){
							this.SelectNextControl (this.Parent, false);
							return true;
						}
					}
				}
				this.CurrentCell = new DataGridCell (nextRow, nextCol);

				CustomDataGridColumnStyle ts = (CustomDataGridColumnStyle)tb.GridColumnStyles[nextCol];
				b = ts.ReadOnly;
				if (!b){
					int nr = this.GetTableRowNumber (nextRow);
					if (nr < this.ListManager.List.Count)
						b |= ts.OnBeforeEdit (this.ListManager.List[nr]);
				}
			}
			while (b && nextCol != curCol);
			// Restores the blockCellChange value from before the key, undoing any clearing caused
			// by the CurrentCell changes above.
			this.blockCellChange = igst;
			return true;
		}
		
		/// <summary>
		/// Drops the width snapshot held in defaultColumnWidths.
		/// </summary>
		public void ClearDefaultColumnWidth(){
			this.defaultColumnWidths = null;
		}

		/// <summary>
		/// Entfernt die Spalte mit dem Schlüssel name aus dem TableStyle[0].GridColumnStyles
		/// </summary>
		/// <param name="name"></param>
		public void RemoveColumnStyle (string name){
			// Removes only the first column whose MappingName matches exactly; if none matches,
			// nothing changes.
			DataGridColumnStyle col = null;
			foreach (DataGridColumnStyle g in this.TableStyles[0].GridColumnStyles)
				if (g.MappingName.Equals (name)){
					col = g;
					break;
				}
			if (col != null)
				this.TableStyles[0].GridColumnStyles.Remove (col);
		}

		public void GoToLastCell(){
			LogWriter.Trace (Logger, this, String.Format ("Gehe zur letzten Zelle zurück! {0}", this.lastCell), null, "GoToLastCell", new object[] {});
			this.CurrentCell = this.lastCell;
		}

		/// <summary>
		/// Arms the one-shot block, so the next current-cell change returns to lastCell.
		/// </summary>
		public void BlockCellChange(){
			LogWriter.Trace (Logger, this, String.Format ("Gehe zur letzten Zelle zurück! {0}", this.lastCell), null, "BlockCellChange", new object[] {});
			this.blockCellChange = true;
		}
        
		/// <summary>
		/// Calls the private RowAutoResize with indexes 0, 1, 2, … until a call throws; that
		/// exception is what ends the loop, so the row count is never checked first.
		/// AutoSizeColumns works the same way for columns.
		/// </summary>
		public void AutoSizeRows(){
			if (DataSource == null)
				return;
			int i = 0;
			while(true){
				try{
					mRowAutoResize.Invoke (this, new object[] {i});
					i++;
				}
				catch{break;}
			}
		}

		/// <summary>
		/// Reads the public Height accessor of the internal row object by reflection; the row is an
		/// index into Rows.
		/// </summary>
		public int GetRowHeight(int row)
		{
			object r = this.Rows[row];
			return (int)r.GetType().GetMethod("get_Height", BindingFlags.Instance | BindingFlags.Public).Invoke(r, null);
		}

		public void SetRowHeight(int row, int height)
		{
			object r = this.Rows[row];
			r.GetType().GetMethod("set_Height", BindingFlags.Instance | BindingFlags.Public).Invoke(r, new object[] {height});
			// Marks the next OnPaint to re-run layout so that the new height takes effect.
			this.setRowHeight = true;
		}

		/// <summary>
		/// Gibt die zugeödnete Datenzeile für di gerenderte Zeile row
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public int GetTableRowNumber (int row){
			// Maps a rendered row to its list row number. An index past the last rendered row is
			// clamped (row 9 with 5 rows reads row 4); a negative index or no rows gives -1.
			if (row > -1){
				object[] r = this.Rows;
				if (r.Length > 0){
					if (r.Length <= row)
						row = r.Length - 1;
					return (int)r[row].GetType().GetMethod("get_RowNumber", BindingFlags.Instance | BindingFlags.Public).Invoke(r[row], null);

				}
			}
			return -1;
		}

		/// <summary>
		/// Gibt die Änderungen an den die DataGrid.DataSource-Datenquelle weiter.
		/// </summary>
		public bool CommitEdit(){
			if (this.ListManager != null && this.ListManager.Count > 0){
				DataRowView dv = this.ListManager.Current as DataRowView;
				// A current row that is still detached is cancelled before the commit when
				// gridState bit 0x00100000 is set. The result is the base's private CommitEdit
				// return value.
				if (dv != null && dv.Row.RowState == DataRowState.Detached){
					if ((((BitVector32)typeof (DataGrid).GetField ("gridState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (this)).Data & 0x00100000) != 0)
						dv.CancelEdit ();
				}
			}
			return (bool)this.mCommitEdit.Invoke (this, null);
		}
		
		/// <summary>
		/// Aktuelle Zeile neu zeichnen
		/// </summary>
		public void InvalidateRow(){
			this.InvalidateRow (this.CurrentCell.RowNumber);
		}

		/// <summary>
		/// Invokes the base's non-public InvalidateRow for the given rendered row.
		/// </summary>
		public void InvalidateRow(int row){
			typeof (DataGrid).GetMethod ("InvalidateRow", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (this, new object[] {row});
		}

		public void InitDataGridColumnStyle (DataGridColumnStyle style){
			// Each call adds one more subscription, so hooking the same style twice runs the
			// handler twice.
			if (style != null)
				style.WidthChanged += new EventHandler (this.style_WidthChanged);
		}
		/// <summary>
		/// Automatische Spaltengröße für alle Spalten berechnen
		/// </summary>
		public void AutoSizeColumns(){
			if (DataSource == null)
				return;
			int i = 0;
			while(true){
				try{
					mColAutoResize.Invoke (this, new object[] {i});
					i++;
				}
				catch{break;}
			}
		}
		
		/// <summary>
		/// Gets the tooltip window from the private ToolTipProvider and its tipWindow field, then
		/// makes that window topmost.
		/// </summary>
		private void setToolTipTopMost(){
			object wnd = typeof (DataGrid).GetProperty("ToolTipProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (this, null);
			if (wnd != null)
				SetWindowPos ((((wnd.GetType().GetField("tipWindow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (wnd))) as NativeWindow).Handle, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE);
		}

		/// <summary>
		/// Walks the form's tab order from ctrl, wrapping once through null back to the first (or
		/// last) control, and focuses the first control that can be selected and is a tab stop. If
		/// it reaches null a second time, nothing gets focus.
		/// </summary>
		private void SelectNextControl (Control ctrl, bool forward){
			Control form = this.FindForm ();
			bool wrapped = false;
			while (true){
				if (ctrl == null && !wrapped)
					wrapped = true;
				ctrl = form.GetNextControl (ctrl, forward);
				if (!wrapped && ctrl == null)
					continue;
				if (ctrl == null || (ctrl.CanSelect && ctrl.TabStop))
					break;
			}
			if (ctrl != null)
				ctrl.Focus ();
		}

		#region Overlay
		/// <summary>
		/// Send odder ClientClick of Column
		/// </summary>
		public event MouseEventHandler ColumnHeaderClick;
		public event GridMouseEventHandler MouseEnterColumn;
		public event GridMouseEventHandler MouseEnterRow;
		public event GridMouseEventHandler MouseEnterCell;
		public event GridMouseEventHandler MouseLeaveColumn;
		public event GridMouseEventHandler MouseLeaveRow;
		public event GridMouseEventHandler MouseLeaveCell;

		/// <summary>
		/// Carries the hit test of the column, row or cell being entered or left; it does not
		/// derive from EventArgs.
		/// </summary>
		public class GridMouseEventArgs {
			public HitTestInfo hti;
		}
		public delegate void GridMouseEventHandler (CustomDataGrid sender, GridMouseEventArgs e);
		
		/// <summary>
		/// The first move only seeds _hti. After that, leave events carry the old hit test and
		/// enter events the new one, always in the order column, row, cell, before _hti is
		/// replaced.
		/// </summary>
		protected override void OnMouseMove (MouseEventArgs args){
			bool drag = false;
			HitTestInfo newHti = this.HitTest (args.X, args.Y);
			if (this._hti == null)
				this._hti = newHti;
			else if (args.Button == MouseButtons.Left && this._hti.Row == newHti.Row && newHti.Row >= 0)
				drag = true;
			GridMouseEventArgs gma = new GridMouseEventArgs ();
			gma.hti = this._hti;
			if (newHti.Column != this._hti.Column)
				this.OnMouseLeaveColumn (gma);
			if (newHti.Row != this._hti.Row)
				this.OnMouseLeaveRow (gma);
			if (newHti.Row != this._hti.Row || newHti.Column != this._hti.Column)
				this.OnMouseLeaveCell (gma);

			gma.hti = newHti;
			if (newHti.Column != this._hti.Column)
				this.OnMouseEnterColumn (gma);
			if (newHti.Row != this._hti.Row)
				this.OnMouseEnterRow (gma);
			if (newHti.Row != this._hti.Row || newHti.Column != this._hti.Column)
				this.OnMouseEnterCell (gma);

			this._hti = newHti;

			if (this.mouseDownCol >= 0)
				return;

			if (!drag)
				base.OnMouseMove (args);
		}

		/// <summary>
		/// During a column drag, the previous marker line is erased, and a new one is drawn at any
		/// real column other than the dragged one.
		/// </summary>
		protected void OnMouseEnterColumn (GridMouseEventArgs e){
			if (this.mouseDownCol >= 0){
				this.EraseLine ();
				int newCol = e.hti.Column;
				if (newCol >= 0 && newCol != this.mouseDownCol)
					this.DrawLine (newCol);
			}
			else if (this.MouseEnterColumn != null)
				this.MouseEnterColumn (this, e);
		}

		protected void OnMouseEnterRow (GridMouseEventArgs e){
			if (this.mouseDownCol >= 0)
				return;
			if (this.MouseEnterRow != null)
				this.MouseEnterRow (this, e);
		}

		protected void OnMouseEnterCell (GridMouseEventArgs e){
			if (this.mouseDownCol >= 0)
				return;
			if (this.MouseEnterCell != null)
				this.MouseEnterCell (this, e);
		}

		protected void OnMouseLeaveColumn (GridMouseEventArgs e){
			if (this.mouseDownCol >= 0)
				return;

			// Leaving a column after a left press on a header starts the drag: mouseDownCol takes
			// the pressed column and the drag cursor is shown. The leave event is not raised then.
			if (this._htiMouseDown != null && this._htiMouseDown.Type == HitTestType.ColumnHeader){
				this.mouseDownCol = this._htiMouseDown.Column;
				Cursor.Current = this._dragcursor;
			}
			else if (this.MouseLeaveColumn != null)
				this.MouseLeaveColumn (this, e);
		}

		protected void OnMouseLeaveRow (GridMouseEventArgs e){
			if (this.mouseDownCol >= 0)
				return;
			if (this.MouseLeaveRow != null)
				this.MouseLeaveRow (this, e);
		}

		protected void OnMouseLeaveCell (GridMouseEventArgs e){
			if (this.mouseDownCol >= 0)
				return;
			if (this.MouseLeaveCell != null)
				this.MouseLeaveCell (this, e);
		}

		protected override void OnMouseUp (MouseEventArgs e){
			this._htiMouseDown = null;
			// Drop: the dragged column moves to the column under the mouse; a column of -1 there
			// makes MoveColumn ignore it.
			if (this.mouseDownCol >= 0 && e.Button == MouseButtons.Left){
				EraseLine ();
				LogWriter.Trace (Logger, this, String.Format ("Dropped {0}", this.currentMouseCol), null, "OnMouseUp", new object[] {});
				MoveColumn (this.mouseDownCol, this._hti.Column);
				this.mouseDownCol = -1;
				return;
			}
			base.OnMouseUp (e);
		}

		protected override void OnMouseDown (MouseEventArgs e){
			this._htiMouseDown = null;
			if (e.Button == MouseButtons.Right){
				// Relies on _hti having been set by a mouse move before the press.
				if (this._hti.Type == HitTestType.ColumnHeader)
					if (this.ColumnHeaderClick != null)
						this.ColumnHeaderClick (this.TableStyles[0].GridColumnStyles[this._hti.Column], e);
			}
			else if (e.Button == MouseButtons.Left)
				this._htiMouseDown = this._hti;

			base.OnMouseDown (e);
		}
		/// <summary>
		/// Löscht Schiebelinie im Datagrid
		/// </summary>
		private void EraseLine (){
			// A full Refresh repaints over the marker line.
			this.Refresh ();
		}

		/// <summary>
		/// Zeichnet Schiebelinie im Datagrid
		/// </summary>
		/// <param name="col"></param>
		private void DrawLine (int col){
			// Draws straight onto the window, outside OnPaint, so the next repaint removes it. The
			// line sits on the target column's left edge when moving left and its right edge when
			// moving right, and its x comes from row 0's cell bounds, so at least one row must be
			// visible.
			if (this.VisibleRowCount > 0){
				using (Graphics g = Graphics.FromHwnd (this.Handle)){
					using (Pen p = new Pen (Color.Red, 2)){
						Rectangle r = this.GetCellBounds (0, col);
						int x = (col < this.mouseDownCol) ? r.Left : r.Right;
						g.DrawLine (p, x, 0, x, this.Height);
					}
				}
			}
		}

		/// <summary>
		/// Verschiebt Column fromCol um toCol Spalten nach hinten
		/// </summary>
		/// <param name="fromCol"></param>
		/// <param name="toCol"></param>
		public void MoveColumn (int fromCol, int toCol){
			// Width snapshot first, then the first table style's columns are cleared and added
			// back in the new order, so the moved column ends at index toCol. Example A B C D:
			// from 1 to 3 gives A C D B; from 3 to 1 gives A D B C.
			if (toCol < 0 || fromCol == toCol || !this.AllowMoveColumn)
				return;
			if (this.TableStyles.Count > 0){
				this.Settings = this.Settings;
				ArrayList newAry = new ArrayList (this.TableStyles[0].GridColumnStyles);
				DataGridTableStyle ts = this.TableStyles[0];
				ts.GridColumnStyles.Clear ();

				for (int i = 0; i < newAry.Count; i ++){
					if (i != fromCol && fromCol < toCol)
						ts.GridColumnStyles.Add (newAry[i] as DataGridColumnStyle);
					if (i == toCol)
						ts.GridColumnStyles.Add (newAry[fromCol] as DataGridColumnStyle);
					if (i != fromCol && fromCol > toCol)
						ts.GridColumnStyles.Add (newAry[i] as DataGridColumnStyle);
				}
			}

		}
		#endregion

	}
	#endregion
}
