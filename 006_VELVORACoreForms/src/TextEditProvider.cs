/*
 * Wraps a DevExpress TextEdit as a string control provider. Value reads and writes the editor
 * text, and every text change is raised again as EditChanged with the provider as sender. IsValid
 * rejects empty text unless the empty check was turned off.
 */
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms {
    public class TextEditProvider : IControlProvider<string> {

        /// <summary>
        /// The parameterless form creates its own editor, with the empty check turned on.
        /// </summary>
        public TextEditProvider(bool password = false) : this(new TextEdit(), true, password) { }

        public TextEditProvider(TextEdit textEdit, bool activeEmptyValidation = true, bool password = false) {
            this.activeEmptyValidation = activeEmptyValidation;
            this.textEdit = textEdit;
            this.textEdit.TextChanged += (object sender, EventArgs e) => OnEditChanged(this, EventArgs.Empty);

            if (password) {
                this.textEdit.Properties.PasswordChar = '*';
            }
        }

        public string Value {
            get { return textEdit.Text; }
            set { textEdit.Text = value; }
        }

        public event EventHandler EditChanged;
        public Control Control => textEdit;
        public bool IsValid() {
            // With the check off, any text passes; otherwise null or empty text fails.
            return !activeEmptyValidation || !string.IsNullOrEmpty(Value);
        }
        protected virtual void OnEditChanged(object sender, EventArgs e) {
            EditChanged?.Invoke(sender, e);
        }


        private readonly bool activeEmptyValidation;
        private readonly TextEdit textEdit;
    }
}
