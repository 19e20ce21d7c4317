namespace VELVORA.GEObüro.Forms
{
    using System.Windows.Forms;

    public class RtfConverter
    {
        /// <summary>
        /// Konvertiert den übergebenen Text in das Rtf-Format.
        /// </summary>
        /// <param name="text">Text, der konvertiert werden soll.</param>
        /// <returns>Liefert den Text im Rtf-Format.</returns>
        public string ConvertToRtfFrom(string text)
        {
            // A temporary control does the conversion and is disposed after each call.
            using (var richTextBox = new RichTextBox())
            {
                richTextBox.AppendText(text);
                return richTextBox.Rtf;
            }
        }

        /// <summary>
        /// Konvertiert den in Rtf-Format übergebenen Text in einen Standard-Text.
        /// </summary>
        /// <param name="rtf">Text im Rtf-Format.</param>
        /// <returns>Liefert den Text im Standard-Format.</returns>
        public string ConvertToTextFrom(string rtf)
        {
            using (var richTextBox = new RichTextBox())
            {
                // Setting invalid RTF throws ArgumentException. Only the plain text is returned;
                // all formatting is lost.
                richTextBox.Rtf = rtf;
                return richTextBox.Text;
            }
        }
    }
}
