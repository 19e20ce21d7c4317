using VELVORA.GEObüro.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBAbrechnungsart : GBObjekt
    {
        private System.ComponentModel.IContainer components;     
        /// <summary>
        /// Private constructor: instances cannot be created from outside this class.
        /// </summary>
        private GBAbrechnungsart()
        {
            InitializeComponent();
        }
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
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // GBAbrechnungsart
            // 
            this.Name = "GBAbrechnungsart";
            this.ResumeLayout(false);
        }
    }
}
