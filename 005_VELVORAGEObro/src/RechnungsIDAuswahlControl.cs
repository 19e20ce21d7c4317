/*
 * User control with no child controls or behaviour of its own. Its settings come only from its
 * resource file, and Dispose releases the component container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro
{
    public class RechnungsIDAuswahlControl : UserControl
    {
        private IContainer components;

        public RechnungsIDAuswahlControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RechnungsIDAuswahlControl));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "RechnungsIDAuswahlControl";
            this.ResumeLayout(false);
        }
    }
}
