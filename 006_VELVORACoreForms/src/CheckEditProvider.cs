using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// A check box for a dialog. When it must be checked, the dialog only accepts a checked box.
    /// </summary>
    public class CheckEditProvider : IControlProvider<bool?>
    {
        private readonly CheckEdit checkEdit = new CheckEdit();
        private readonly bool mustBeChecked;

        public CheckEditProvider(bool mustBeChecked)
        {
            this.mustBeChecked = mustBeChecked;
            // The event is raised with the provider as sender, not the CheckEdit.
            checkEdit.CheckedChanged += (sender, e) => EditChanged?.Invoke(this, EventArgs.Empty);
        }

        public string Text
        {
            get => checkEdit.Text;
            set => checkEdit.Text = value;
        }

        public bool? Value
        {
            get => checkEdit.Checked;
            set => checkEdit.Checked = value == true;
        }

        public event EventHandler EditChanged;

        public Control Control => checkEdit;

        public bool IsValid() => !mustBeChecked || checkEdit.Checked;
    }
}
