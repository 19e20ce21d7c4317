/*
 * Decides from a settings array whether former MDI view windows must be reopened as floating
 * forms. If so, it opens them through the main form and converts each VELVORAForm's MDI bounds
 * into desktop bounds fitted to the working area.
 */
using VELVORA.GEObüro.Windows.Forms;

using System;
using System.Drawing;
using System.Windows.Forms;

using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Migration auf Version 2025.8.0.0 vom 18.6.2025 neue Float Forms anstelle der MDIViews in den Dash-Based-Forms
	/// </summary>
	internal class MigrationTo2025ConvertMdiToFloat
	{
		public static string[] ConvertMdiToFloat(GEObüroMain geobüroForm,
			object[] o, string[] openWhileStart)
		{
			// After opening, the list is consumed and null is returned; otherwise the caller gets
			// its array back unchanged.
			if (IsMdiViewInSettings(o)) {
				Action<Form> convertForm = new Action<Form>(form => {
					var bounds = Rectangle.Empty;
					if (form is VELVORAForm velvoraForm) {
						bounds = velvoraForm.ConvertMdiBoundsToFormBounds(
							velvoraForm.DesktopBounds, GEObüroMain.gbform);
						velvoraForm.DesktopBounds = ScreenCalculator.CalcWorkingArea(bounds);
					}
				});

				geobüroForm.OpenFloatingForms(openWhileStart, convertForm);
				openWhileStart = null;
			}

			return openWhileStart;
		}

		private static bool IsMdiViewInSettings(object[] o)
		{
			// Conversion happens only when element 12 exists and is false; a short array or a
			// non-bool element means no conversion.
			if (o.Length > 12 && o[12] is bool mdiViewBool)
				return !mdiViewBool;
			return false;
		}
	}
}
