using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// A combo box for a dialog whose value is the chosen or typed text; an empty text is not
    /// accepted.
    /// </summary>
    public class ComboboxEditProvider : IControlProvider<string>
    {
        private readonly ComboBoxEdit editor;

        public ComboboxEditProvider(ComboBoxEdit editor)
        {
            this.editor = editor;
            // The event is raised with the provider as sender, not the ComboBoxEdit.
            editor.TextChanged += (sender, e) => EditChanged?.Invoke(this, EventArgs.Empty);
        }

        public string Value
        {
            get => editor.Text;
            set => editor.Text = value;
        }

        public event EventHandler EditChanged;

        public Control Control => editor;

        public bool IsValid() => !string.IsNullOrEmpty(Value);
    }
}
