/*
 * Base control for a wizard step, with a colored header that shows the step name. Save and Accept
 * return true unless a subclass overrides them.
 */
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public partial class WizardStep : GBControl
	{
		#pragma warning disable 1591
		public string SchrittName => this.Schrittname.Text;

		public bool SupportsAccept = true;

		public bool SupportsPrev = true;

		public bool ShowButtons = true;
		#pragma warning restore 1591

		#region Konstruktor

		/// <summary>
		/// Standardkonstruktor.
		/// </summary>
		public WizardStep()
		{
			this.InitializeComponent();
			// In the designer the header keeps its resource colors.
			if (!DesignMode)
			{
				Schrittname.BackColor = GEObüroMain.GBGreenColor;
				panel2.BackColor = Schrittname.BackColor;
			}
		}
		#endregion
		public virtual bool Save()
		{
			return true;
		}
	
		public virtual bool Accept()
		{
			return true;
		}
	}
}
