namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	partial class WizardStep
	{
		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.Container components = null;
	
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	
		#region Component Designer generated code

		/// <summary>Required method for Designer support - do not modify
		/// the contents of this method with the code editor.</summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardStep));
			this.panel2 = new VELVORA.Core.Forms.GBPanel();
			this.Schrittname = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.SchrittIcon = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SchrittIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panel2.Appearance.BackColor")));
			this.panel2.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("panel2.Appearance.ForeColor")));
			this.panel2.Appearance.Options.UseBackColor = true;
			this.panel2.Appearance.Options.UseForeColor = true;
			this.panel2.Controls.Add(this.Schrittname);
			this.panel2.Controls.Add(this.SchrittIcon);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// Schrittname
			// 
			this.Schrittname.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("Schrittname.Appearance.Font")));
			this.Schrittname.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("Schrittname.Appearance.ForeColor")));
			this.Schrittname.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.Schrittname.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.Schrittname, "Schrittname");
			this.Schrittname.Name = "Schrittname";
			// 
			// SchrittIcon
			// 
			resources.ApplyResources(this.SchrittIcon, "SchrittIcon");
			this.SchrittIcon.BackColor = System.Drawing.Color.Transparent;
			this.SchrittIcon.Name = "SchrittIcon";
			this.SchrittIcon.TabStop = false;
			// 
			// WizardStep
			// 
			this.Controls.Add(this.panel2);
			this.Name = "WizardStep";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SchrittIcon)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		private VELVORA.Core.Forms.GBPanel panel2;
		protected GBLabel Schrittname;
		protected System.Windows.Forms.PictureBox SchrittIcon;
	}
}
