/*
 * Single-entry dialog that adds one text box to the inherited Ok/Cancel buttons. It takes the
 * placement and texts of all three from resources and exposes the box through the TextBox
 * property.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms {
    public class TextBoxForm : OkCancelFormOld {

        public TextBoxForm() {
            InitializeComponent();
        }
        public TextBox TextBox {
            get { return textBoxEntry; }
        }
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextBoxForm));
            this.textBoxEntry = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // textBoxEntry
            // 
            resources.ApplyResources(this.textBoxEntry, "textBoxEntry");
            this.textBoxEntry.Name = "textBoxEntry";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.textBoxEntry);
            this.Name = "TextBoxForm";
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.textBoxEntry, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }




        protected TextBox textBoxEntry;

        private IContainer components;
    }
}
