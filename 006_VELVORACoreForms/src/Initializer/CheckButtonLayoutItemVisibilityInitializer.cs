/*
 * Shows or hides a layout item whenever a CheckButton's checked state changes, and lets
 * ChangingVisible subscribers veto the change. When the item is shown, focus moves to the control
 * of its first leaf item.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System;
using System.ComponentModel;

namespace VELVORA.Core.Forms.Initializer
{
    public class CheckButtonLayoutItemVisibilityInitializer
    {
        public event CancelEventHandler ChangingVisible;

        public CheckButtonLayoutItemVisibilityInitializer(CheckButton button, BaseLayoutItem item)
        {
            button.CheckedChanged += (object sender, EventArgs e) => SetVisibility(button.Checked, item);
        }

        private LayoutControlItem GetLayoutControlItem(BaseLayoutItem item)
        {
            // A group's first child is taken at each level, so a group holding a group holding an
            // item yields that item. Any other item type, such as an empty space, gives null and
            // focus does not change.
            if (item is LayoutControlGroup c)
            {
                item = c.Items[0];
            }

            if (item is null || item is LayoutControlItem) return (LayoutControlItem)item;

            return item is LayoutControlGroup ? GetLayoutControlItem(item) : null;
        }

        private void SetVisibility(bool visible, BaseLayoutItem item)
        {
            if (OnChangingVisible(item))
            {
                item.SetVisible(visible);
                var control = GetLayoutControlItem(item);
                if (control != null && visible)
                {
                    control.Control.Focus();
                }
            }
        }

        private bool OnChangingVisible(BaseLayoutItem item)
        {
            if (ChangingVisible != null)
            {
                var ev = new CancelEventArgs();
                // The item is passed as sender; if any handler sets Cancel, both the visibility
                // change and the focus move are skipped.
                ChangingVisible(item, ev);
                return !ev.Cancel;
            }
            return true;
        }
    }

}
