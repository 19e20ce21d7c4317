using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class ProgressBarControl : GBControl
    {
        protected System.Windows.Forms.ProgressBar progressBar;
        private IContainer components = null;

        /// <summary>
        /// Exposes the inner bar so callers set Minimum, Maximum and Value directly; this control
        /// adds no range handling of its own.
        /// </summary>
        public System.Windows.Forms.ProgressBar ProgressBar
		{
			get {return progressBar;}
		}

		public ProgressBarControl()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned in this class, so it stays null and only base disposal
			// runs; the check keeps Dispose from failing on that.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressBarControl));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // ProgressBarControl
            // 
            this.Controls.Add(this.progressBar);
            this.Name = "ProgressBarControl";
            this.ResumeLayout(false);

		}
		#endregion

	}
}
