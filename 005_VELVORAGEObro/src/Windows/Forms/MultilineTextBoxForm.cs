/*
 * Wraps one multi-line text box in an OK/Cancel dialog built on the inherited form. Callers read
 * or fill the box through the TextBox property. The constructor runs InitializeComponent, which
 * takes the layout, texts and sizes of the buttons, the box and the form from the form's resource
 * file.
 */
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Zusammenfassung für MultilineTextBoxForm.
    /// </summary>
    public class MultilineTextBoxForm : OkCancelFormOld
    {		
        /// <summary>
        /// Assigned in InitializeComponent, so it is null until the constructor has run; it is
        /// protected so derived dialogs can reach it directly.
        /// </summary>
        protected Controls.GBMultiLineTextBox gbMultiLineTextBox1;
		/// <summary>
		/// Gibt die TextBox zurück.
		/// </summary>
		public Controls.GBMultiLineTextBox TextBox { get { return gbMultiLineTextBox1; } }
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public MultilineTextBoxForm()
        {
            // Erforderlich für die Windows Form-Designerunterstützung
            InitializeComponent();
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base form disposes the controls added to its Controls collection, including the
            // text box, so only the component container is handled here.
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultilineTextBoxForm));
            this.gbMultiLineTextBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox();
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
            // gbMultiLineTextBox1
            // 
            resources.ApplyResources(this.gbMultiLineTextBox1, "gbMultiLineTextBox1");
            this.gbMultiLineTextBox1.Name = "gbMultiLineTextBox1";
            this.gbMultiLineTextBox1.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // MultilineTextBoxForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.gbMultiLineTextBox1);
            this.Name = "MultilineTextBoxForm";
            this.Controls.SetChildIndex(this.gbMultiLineTextBox1, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
