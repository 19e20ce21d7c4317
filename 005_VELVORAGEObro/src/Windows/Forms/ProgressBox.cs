/*
 * A fixed dialog without a control box that shows one progress bar. The bar starts at zero and
 * advances one step per PerformStep call, up to the maximum given to the constructor. Layout and
 * texts come from the form's resource file.
 */
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Zusammenfassung für ProgressBox.
    /// </summary>
    public class ProgressBox : XtraForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar1;

        /// <summary>
        /// Example: with progressMaximum 4, four PerformStep calls fill the bar, and ProgressBar
        /// keeps the value at the maximum on further calls.
        /// </summary>
        public ProgressBox(int progressMaximum)
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            progressBar1.Minimum = 0;
            progressBar1.Maximum = progressMaximum;
            progressBar1.Step = 1;
        }

        public void PerformStep()
        {
            // Only moves the bar; showing and closing the dialog are left to the caller.
            progressBar1.PerformStep();
        }

        #region Vom Windows Form-Designer generierter Code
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
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressBox));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // ProgressBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ProgressBox";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
