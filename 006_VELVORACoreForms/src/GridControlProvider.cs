/*
 * Wraps a GridControl as a boolean control provider whose value is always true and which is always
 * valid; assigning Value has no effect. EditChanged fires only when OnEditChanged is called, and
 * nothing in this class calls it.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace VELVORA.Core.Forms
{

    public class GridControlProvider : IControlProvider<bool>
    {
        public event EventHandler EditChanged;

        public Control Control { get; private set; }

        public bool Value { 
            get => true;
            set
            {
                // nothing to do
            }
        }

        public GridControlProvider(GridControl gridControl)
        {
            this.Control = gridControl;
        }

        public bool IsValid()
        {
            return true;
        }

        protected virtual void OnEditChanged(object sender, EventArgs e)
        {
            EventHandler handler = this.EditChanged;
            if (handler != null) handler(sender, e);
        }
    }
}
