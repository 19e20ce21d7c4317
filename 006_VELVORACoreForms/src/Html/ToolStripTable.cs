/*
 * Hosts the table-size picker in a drop-down menu. On opening it tints the picker to the
 * renderer's drop-down background, and once open it gives the picker focus. A click on the grid
 * closes the drop-down and then raises SizeSelected to the owner. The drop-down also closes when
 * the grid loses focus, unless its container took focus.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Html
{
	internal class ToolStripTable : ToolStripDropDown
	{
		#region Events
		public event EventHandler<EventArgs> SizeSelected;
		#endregion
		#region Private fields
		private TableSizeContainer control = new TableSizeContainer();
		#endregion
		#region ctors
		public ToolStripTable()
		{
			this.Items.Add(new ToolStripControlHost(this.control));
			control.tableSizeControl.SizeSelected += control_SizeSelected;
			control.tableSizeControl.LostFocus += tableSizeControl_LostFocus;
		}
		#endregion

		#region Private methods
		private void tableSizeControl_LostFocus(object sender, EventArgs e) {
			if(!control.Focused) {
				Close();
			}
		}

		private void control_SizeSelected(object sender, EventArgs e) {
			// Closing first means the drop-down is already gone when handlers react; they can read
			// the chosen size from Selector.SelectedSize.
			this.Close();
			this.SizeSelected?.Invoke(this, EventArgs.Empty);
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// The size selector
		/// </summary>
		public TableSizeControl Selector {
			get {
				return this.control.tableSizeControl;
			}
		}
		#endregion
		#region Overrides
		protected override void OnOpening(CancelEventArgs e)
		{
			base.OnOpening(e);

			ToolStripProfessionalRenderer tsr = this.Renderer as ToolStripProfessionalRenderer;
			if(tsr != null)
				this.control.BackColor = tsr.ColorTable.ToolStripDropDownBackground;
		}

		protected override void OnOpened(EventArgs e)
		{
			base.OnOpened(e);
			this.control.Focus();
		}
		#endregion
	}
}
