using System.ComponentModel;
using System.Windows.Forms;

using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Summary description for VorlageSchriftverkehrsControl.
	/// </summary>
	public class VorlageSchriftverkehrsControl : SchriftverkehrsControl
	{
		public GBButton ButtonVorlage;
		private System.ComponentModel.Container components;

		public VorlageSchriftverkehrsControl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			// Designer mode has no application context, so the access-right lookup below is
			// skipped and the button keeps its designer visibility.
			if (Designer.DesignMode) return;

			// The button is visible only when the "Vorlagen" access right allows opening; other
			// users never see it.
			ButtonVorlage.Visible = GEObüroMain.getZugriffsRecht("Vorlagen", true).Aufrufen.Erlaubt;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(VorlageSchriftverkehrsControl));
			this.ButtonVorlage = new GBButton();
			this.SuspendLayout();
			// 
			// ButtonVorlage
			// 
			resources.ApplyResources(this.ButtonVorlage, "ButtonVorlage");
			this.ButtonVorlage.Name = "ButtonVorlage";
			this.Controls.Add(this.ButtonVorlage);
			// 
			// VorlageSchriftverkehrsControl
			// 
			this.Name = "VorlageSchriftverkehrsControl";
			this.Controls.SetChildIndex(this.ButtonClose, 0);
			this.Controls.SetChildIndex(this.ButtonAnsicht, 0);
			this.Controls.SetChildIndex(this.ButtonPrint, 0);
			this.Controls.SetChildIndex(this.ButtonVorlage, 0);
			this.ResumeLayout(false);
		}
		#endregion

		protected void openVorlage(string vorlagenDatei)
		{
			// Null or empty paths are ignored, so no process is started for an unset template.
			if (null != vorlagenDatei && vorlagenDatei.Length > 0)
			{
				// Starts the file through the shell, so it opens in whatever program is associated
				// with its type.
				System.Diagnostics.Process.Start(vorlagenDatei);
			}
		}
	}
}
