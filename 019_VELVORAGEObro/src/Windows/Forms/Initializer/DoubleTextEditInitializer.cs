/*
 * Makes a TextEdit turn its input into a nullable double. Null or empty text gives null; any other
 * text goes through double.Parse with the current culture, which throws on non-numeric text.
 * Handled replaces the editor's own conversion.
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
            var result = e;
            result.Value = e.Value != null && !string.IsNullOrEmpty(e.Value.ToString()) ? (double?) double.Parse(e.Value.ToString()) : (double?) null;
            result.Handled = true;
        }
    }
}
