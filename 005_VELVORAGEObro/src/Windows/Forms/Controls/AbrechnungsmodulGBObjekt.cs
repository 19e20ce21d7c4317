/*
 * Checks the billing modules once, the first time its FormDetail host changes visibility. It shows
 * an error message if no modules were found in the assemblies or the last update failed.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.ML;
using System;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	using VELVORA.GEObüro.Windows.Forms;
	using System.Windows.Forms;

	public class AbrechnungsmodulGBObjekt : GBObjekt
	{
		protected AbrechnungsmodulGBObjekt()
		{
		}
		public override void InitializeForFirstUsage()
		{
			base.InitializeForFirstUsage();

			if (!this.DesignMode)
			{
				FormDetail form = (FormDetail)FindForm();
				if (form != null)
					form.VisibleChanged += form_VisibleChanged;
			}
		}

		void form_VisibleChanged(object sender, EventArgs e)
		{
			// No check is made while the form is being disposed.
			if (((FormDetail)sender).Disposing)
				return;
			FormDetail form = (FormDetail)this.FindForm();
			if (form == null)
				return;
			// The handler is removed before the check, so the check and any message run at most
			// once.
			form.VisibleChanged -= form_VisibleChanged;
			if (Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies() == null || Abrechnungsmodul.ErrorDuringUpdate)
				ErrorMessage(GEObüro.ML.ml.ml_string(1912, "Es ist ein Fehler beim Zugriff auf die Abrechnungsmodule aufgetreten."));
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "AbrechnungsmodulGBObjekt";
			this.ResumeLayout(false);
		}
	}
}
