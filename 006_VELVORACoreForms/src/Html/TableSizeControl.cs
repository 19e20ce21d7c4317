using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Html
{
	public class TableSizeControl : Control
	{
		#region Public Fields
		/// <summary>
		/// Each cell is BOX_SIZE plus a 4 px gap, a 20 px pitch. The 144 x 104 default size is 7 ×
		/// 20 + 4 by 5 × 20 + 4.
		/// </summary>
		private const int BOX_SIZE = 16;
		private const int BOX_PADDING = 4;

		/// <summary>
		/// Rows the control normally displays
		/// </summary>
		private const int MAX_ROWS = 5;
		/// <summary>
		/// Cols the control normally displays
		/// </summary>
		private const int MAX_COLS = 7;
		/// <summary>
		/// Empty selected index value
		/// </summary>
		private const int EMPTY_IDX = -1;
		#endregion

		#region Event declaration
		/// <summary>
		/// Fired when a size is selected.
		/// </summary>
		[DefaultValue(null), Category("Behavior")]
		public event EventHandler<EventArgs> SizeSelected;
		/// <summary>
		/// Fired when the selected size changes.
		/// </summary>
		[DefaultValue(null), Category("Property Changed")]
		public event EventHandler<EventArgs> SelectedSizeChanged;
		#endregion

		#region Public properties
		/// <summary>
		/// Gets the currently selected size.
		/// This property is automatically updated as
		/// the user moves their mouse around the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public Size SelectedSize { get; private set; }
		#endregion

		#region Private fields
		private readonly Pen boxDefault = new Pen(Color.FromArgb(100, 100, 100));
		private readonly Pen boxHighlightInner = new Pen(Color.FromArgb(255, 226, 148));
		private readonly Pen boxHighlightOuter = new Pen(Color.FromArgb(239, 72, 16));
		/// <summary>
		/// EMPTY_IDX (-1) is below every cell index, so no box is highlighted.
		/// </summary>
		private int mouseOverXIdx = EMPTY_IDX;
		private int mouseOverYIdx = EMPTY_IDX;
		#endregion
		/// <summary>
		/// Default ctor
		/// </summary>
		public TableSizeControl()
		{
			//Double buffered to avoid flicker
			this.DoubleBuffered = true;
			this.Width = 144;
			this.Height = 104;
			this.SelectedSize = Size.Empty;
			//Fix for windows 10 font scaling
			this.SetStyle(ControlStyles.ResizeRedraw, true);
		}

		#region Overrides
		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				this.boxDefault.Dispose();
				this.boxHighlightInner.Dispose();
				this.boxHighlightOuter.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Update the control
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			//See which cell in the table the mouse was over.
			var cell = QueryHit(e.Location);

			//Update the selection marker
			this.mouseOverXIdx = cell.X;
			this.mouseOverYIdx = cell.Y;

			//Fire off events
			OnSelectedSizeChanged(cell);

			//Redraw the control
			Refresh();
		}
		/// <summary>
		/// If someone clicks on the control, fire size selected events.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e) {
			base.OnMouseClick(e);
			//See which cell in the table the mouse was over.
			var cell = QueryHit(e.Location);
			//Fire selection changed event
			OnSelectedSizeChanged(cell);
			//Fire size selected events
			OnSizeSelected();
		}
		/// <summary>
		/// Notify the consumer that a size has been selected
		/// </summary>
		private void OnSizeSelected() {
			this.SizeSelected?.Invoke(this, EventArgs.Empty);
		}
		/// <summary>
		/// Notify the consumer that the selected size has changed.
		/// </summary>
		private void OnSelectedSizeChanged(Point hit) {
			this.SelectedSize = new Size(hit.X + 1, hit.Y + 1);
			this.SelectedSizeChanged?.Invoke(this, EventArgs.Empty);
		}
		/// <summary>
		/// Determine which cell was selected (if any).
		/// </summary>
		private Point QueryHit(Point mousePosition) {
			// Integer division by the 20 px pitch. For example, X = 50 gives (50 - 4) / 20 = 2,
			// the third column, which becomes width 3 in SelectedSize.
			return new Point {
				X = ((mousePosition.X - BOX_PADDING) / (BOX_SIZE + 4)),
				Y = ((mousePosition.Y - BOX_PADDING) / (BOX_SIZE + 4))
			};
		}
		/// <summary>
		/// Reset highlight on mouse leave.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			this.mouseOverXIdx = this.mouseOverYIdx = EMPTY_IDX;
			Refresh();
		}
		/// <summary>
		/// Paint tabel
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			var g = e.Graphics;
			var boxLeft = BOX_PADDING;
			var boxTop = BOX_PADDING;

			//Loop through and draw all rows
			for(int xIdx = 0; xIdx < MAX_ROWS; xIdx++) {
				//Loop through the columns
				for(int yIdx = 0; yIdx < MAX_COLS; yIdx++) {
					//Paint boxes
					if(yIdx <= this.mouseOverXIdx && xIdx <= this.mouseOverYIdx) {
						g.DrawRectangle(this.boxHighlightInner, new Rectangle(boxLeft, boxTop, BOX_SIZE, BOX_SIZE));
						g.DrawRectangle(this.boxHighlightOuter, new Rectangle(boxLeft - 1, boxTop - 1, BOX_SIZE + 2, BOX_SIZE + 2));
					}
					else
						g.DrawRectangle(this.boxDefault, new Rectangle(boxLeft, boxTop, BOX_SIZE, BOX_SIZE));
					// This step must stay equal to the pitch used in QueryHit, or hits and drawn
					// boxes drift apart.
					boxLeft += 20;
				}
				boxLeft = BOX_PADDING;
				boxTop += 20;
			}
		}
		#endregion
	}
}
