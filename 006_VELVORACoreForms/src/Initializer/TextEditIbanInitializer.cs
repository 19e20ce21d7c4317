/*
 * Shows the editor value split into groups of four characters separated by spaces, and removes all
 * spaces when parsing input back, so the stored value contains no spaces.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.Text;

namespace VELVORA.Core.Forms.Initializer
{
    public class TextEditIbanInitializer
    {
        public TextEditIbanInitializer(TextEdit edit) : this(edit.Properties)
        {
        }

        public TextEditIbanInitializer(RepositoryItemTextEdit edit)
        {
            edit.FormatEditValue += TextEdit_FormatEditValue;
            edit.ParseEditValue += TextEdit_ParseEditValue;
        }

        private void TextEdit_FormatEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (e.Value == null)
            {
                return;
            }
            // Existing spaces are removed first, so a value that is already grouped is not spaced
            // twice.
            e.Value = FormatIBANStr(e.Value.ToString().Replace(" ", string.Empty));
            e.Handled = true;
        }

        private String FormatIBANStr(String str)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < str.Length; i++)
            {
                sb.Append(str.Substring(i, 1));
                // "ABCDEFGHIJ" becomes "ABCD EFGH IJ".
                if ((i + 1) % 4 == 0)
                {
                    sb.Append(" ");
                }
            }

            // Trim drops the trailing space added when the length is a multiple of four.
            return sb.ToString().Trim();
        }

        private void TextEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (e.Value != null)
            {
                e.Value = e.Value.ToString().Replace(" ", string.Empty);
            }
            // Marked handled even for null, which is passed on unchanged.
            e.Handled = true;
        }
    }
}
