/*
 * Turns a saved MDI layout into floating windows at startup, and hands back the start list
 * untouched when the settings don't call for it. Otherwise the listed forms are reopened through
 * the main form, each with its MDI bounds remapped and fitted to the working area. The bounds of a
 * form that isn't a float-MDI form are applied to the main window on its first Shown, and the
 * method returns null.
 */
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
	class MigrationTo2025ConvertMdiToFloat
	{
		public static string[] ConvertMdiToFloat(GEObüroMain geobüroForm, object[] o, string[] openWhileStart)
		{
			if (!IsMdiViewInSettings(o))
				return openWhileStart;

			Rectangle? rectangle = null;

			Action<Form> action = (form) =>
			{
				Rectangle bounds = Rectangle.Empty;

				if (form is VELVORAForm velvoraForm)
				{
					bounds = velvoraForm.ConvertMdiBoundsToFormBounds(velvoraForm.DesktopBounds);
					velvoraForm.DesktopBounds = ScreenCalculator.CalcWorkingArea(bounds);
				}

				// The last non-float-MDI form wins; a form that isn't a VELVORAForm contributes
				// Rectangle.Empty.
				if (!geobüroForm.IsFloatMdiForm(form))
				{
					rectangle = bounds;
				}
			};
			geobüroForm.OpenFloatingForms(openWhileStart, action);
			openWhileStart = null;
			geobüroForm.EnableRegisterkarten();

			// Übertragung der unter WMD ungültigen Bounds und WindowState des MDI-Parent
			geobüroForm.Shown += formOnShown;

			return openWhileStart;

			void formOnShown(object sender, EventArgs e)
			{
				// Unsubscribes first so the bounds are applied on the first Shown only.
				geobüroForm.Shown -= formOnShown;
				if (rectangle.HasValue)
				{
					geobüroForm.WindowState = FormWindowState.Normal;
					geobüroForm.DesktopBounds = ScreenCalculator.CalcWorkingArea(rectangle.Value);
				}
			}
		}

		private static bool IsMdiViewInSettings(object[] o)
		{
			// True only when index 12 holds false; a shorter array or a non-bool skips the
			// conversion.
			if (o.Length > 12 && o[12] is bool isMdiView)
				return !isMdiView;

			return false;
		}
	}
}
