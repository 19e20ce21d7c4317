/*
 * Builds the standard WinForms error-provider icon as a bitmap once, on first access, and shares
 * that one bitmap through a static property.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace VELVORA.Core.Forms
{
	public static class ErrorIcon
	{
		public static Bitmap Image
		{
			get { return image.Value; }
		}
		private static Lazy<Bitmap> image = new Lazy<Bitmap>(() =>
		{
			using (ErrorProvider e = new ErrorProvider())
			{
				return e.Icon.ToBitmap();
			}

		});
	}
}
