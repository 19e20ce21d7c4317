using System;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A combo box that loads its items in portions: when the list opens empty, and when the
    /// selection reaches the last loaded item.
    /// </summary>
    public class VirtualComboBox : ReadOnlyComboBox
    {
        /// <summary>
        /// Loads the next portion of items.
        /// </summary>
        protected virtual void GetNextItems()
        {
        }

        protected override void OnDropDown(EventArgs e)
        {
            if (Items.Count == 0)
            {
                GetNextItems();
            }
            base.OnDropDown(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (DroppedDown && SelectedIndex >= 0 && SelectedIndex == Items.Count - 1)
            {
                GetNextItems();
            }
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            OnCloseUp(e);
        }

        /// <summary>
        /// Called when the list has closed.
        /// </summary>
        protected virtual void OnCloseUp(EventArgs e)
        {
        }
    }
}
