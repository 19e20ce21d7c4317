/*
 * Multiline text dialog built on MultilineTextBoxForm. It only reapplies localized resources to
 * the inherited box and buttons, and sets AcceptsReturn so Enter adds a new line instead of
 * confirming the form.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public class BemerkungsForm : MultilineTextBoxForm
    {
        private Container components = null;

        public BemerkungsForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(BemerkungsForm));
            base.SuspendLayout();
            this.gbMultiLineTextBox1.AcceptsReturn = true;
            resources.ApplyResources(this.gbMultiLineTextBox1, "gbMultiLineTextBox1");
            resources.ApplyResources(this.buttonOk, "buttonOk");
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            resources.ApplyResources(this, "$this");
            base.Name = "BemerkungsForm";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
