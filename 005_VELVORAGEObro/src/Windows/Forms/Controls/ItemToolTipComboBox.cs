/*
 * Adds per-item tooltips to the multi-select combo box through an ItemToolTipMessageFilter created
 * for this control outside the designer. ActiveItemToolTip reads and writes straight through to
 * that filter. It is therefore only usable while the filter exists, before the handle is destroyed
 * or the control is disposed.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {

	public class ItemToolTipComboBox : MultiSelectComboBox
	{
		private ItemToolTipMessageFilter itemToolTipMessageFilter;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ActiveItemToolTip
        {
            get
            {
                return itemToolTipMessageFilter.ActiveItemToolTip;
            }
            set
            {
                itemToolTipMessageFilter.ActiveItemToolTip = value;
            }
        }

		public ItemToolTipComboBox()
		{
            if (DesignMode)
            {
                return;
            }
            // In the designer the filter stays null.
            itemToolTipMessageFilter = new ItemToolTipMessageFilter(this);
		}

        /// <summary>
        /// The filter is released when the handle is destroyed, except while it is being recreated, and again on Dispose; the null check
        /// makes the second release do nothing.
        /// </summary>
        protected override void DestroyHandle()
        {
            if (!DesignMode && !RecreatingHandle)
            {
                ReleaseToolTip();
            }
            base.DestroyHandle();
        }

        private void ReleaseToolTip()
        {
            if (itemToolTipMessageFilter != null)
            {
                itemToolTipMessageFilter.Dispose();
                itemToolTipMessageFilter = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseToolTip();
            }
            base.Dispose(disposing);
        }
	}
}
