using System.Globalization;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Text editor for numbers such as coordinates: it can take a point or a comma as the decimal
    /// separator and writes the separator of the current culture.
    /// </summary>
    public class CustomTextEditControl : TextEdit
    {
        /// <summary>
        /// When set, a typed point or comma becomes the decimal separator of the current culture.
        /// </summary>
        public bool DezimaltrennzeichenKorrigieren { get; set; }

        private static string Dezimaltrennzeichen => CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (DezimaltrennzeichenKorrigieren && (e.KeyChar == '.' || e.KeyChar == ',') && Dezimaltrennzeichen.Length == 1)
            {
                e.KeyChar = Dezimaltrennzeichen[0];
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// A coordinate in the clipboard written with a decimal point (as GIS programs copy it) is
        /// put back with a comma, so that pasting it gives the number.
        /// </summary>
        public void ReplacePunktInClipboardKoordinateByKomma()
        {
            if (!Clipboard.ContainsText())
            {
                return;
            }

            var text = Clipboard.GetText().Trim();

            if (text.Contains(".") && !text.Contains(",") && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
            {
                Clipboard.SetText(text.Replace(".", ","));
            }
        }
    }
}
