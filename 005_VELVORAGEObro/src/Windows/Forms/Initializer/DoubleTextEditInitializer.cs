/*
 * Makes a TextEdit store a nullable double: null or empty text becomes null, other text goes
 * through double.Parse in the current culture, and Handled keeps the editor from converting the
 * value again.
 */
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
	internal class DoubleTextEditInitializer
	{
		public DoubleTextEditInitializer(TextEdit textEdit)
		{
			textEdit.ParseEditValue += TextEdit_ParseEditValue;
		}

		private void TextEdit_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
		{
			e.Value = e.Value != null && !string.IsNullOrEmpty(e.Value.ToString())
				? double.Parse(e.Value.ToString())
				: (double?)null;
			e.Handled = true;
		}
	}
}
