/*
 * Turns a TextEdit or repository item into a numeric editor. It sets a numeric mask with the given
 * precision, allows null input, selects all text on enter, and clears the editor on Delete or
 * Backspace. In cultures whose decimal separator is a comma, it maps the period key to that
 * separator. Typed text is parsed by the supplied delegate, or by Single.Parse if there is none.
 * On Validating, trailing decimal separators are trimmed from the mask box text. The TextEdit
 * constructor subscribes ParseEditValue and Validating on the control, while the repository
 * constructor subscribes them on the item.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class TextEditAsFloatInitializer
    {
        private const Int32 DefaultPercision = 2;
        /// <summary>
        /// Read once in InitRepositoryItem and then used by the key translation and by Validating.
        /// </summary>
        private string numberDecimalSeparator;
        private readonly Func<String, Object> parse;
        private readonly Int32 precision;

        public TextEditAsFloatInitializer(TextEdit edit, Func<String, Object> parse = null, Int32? precision = null)
        {
            this.parse = parse;
            // Precision must be set before InitRepositoryItem, because the mask is built from it.
            this.precision = GetPercision(precision);
            var repositoryItem = edit.Properties;
            InitRepositoryItem(repositoryItem);
            edit.ParseEditValue += edit_ParseEditValue;
            edit.Validating += Edit_Validating;
        }

        public TextEditAsFloatInitializer(RepositoryItemTextEdit repositoryItem, Func<String, Object> parse = null, Int32? precision = null)
        {
            this.parse = parse;
            this.precision = GetPercision(precision);
            InitRepositoryItem(repositoryItem);
            repositoryItem.ParseEditValue += edit_ParseEditValue;
            repositoryItem.Validating += Edit_Validating;
        }

        private Int32 GetPercision(Int32? precision)
        {
            return precision ?? DefaultPercision;
        }

        private void Edit_Validating(object sender, CancelEventArgs e)
        {
            var edit = (TextEdit)sender;
            if (IsEditValueTypeOfString(edit))
            {
                string text = GetInput(edit);
                if (text != null)
                {
                    // Removes every trailing separator, so in a comma culture "12," becomes "12".
                    string editValue = text.TrimEnd(numberDecimalSeparator.ToCharArray());
                    edit.EditValue = editValue;
                }
            }
            // Validation never keeps focus in the editor.
            e.Cancel = false;
        }

        private Boolean IsEditValueTypeOfString(TextEdit edit)
        {
            // Both the edit value and the mask box value must be non-empty strings; a missing mask
            // box gives false.
            return edit.EditValue is String
                && !string.IsNullOrEmpty((String)edit.EditValue)
                && edit.MaskBox?.EditValue is String
                && !string.IsNullOrEmpty(edit.MaskBox.EditValue as String);
        }

        private string GetInput(TextEdit edit)
        {
            return edit.MaskBox?.MaskBoxText;
        }

        private void InitRepositoryItem(RepositoryItemTextEdit repositoryItem)
        {
            repositoryItem.Mask.MaskType = MaskType.Numeric;
            // Precision 2 gives the mask "N2", a number with two decimal places.
            repositoryItem.Mask.EditMask = "N" + precision.ToString();
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            repositoryItem.AllowNullInput = DefaultBoolean.True;
            repositoryItem.KeyDown += edit_KeyDown_ClearField;

            numberDecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (numberDecimalSeparator == ",")
            {
                // Only comma cultures get this handler.
                repositoryItem.KeyDown += RepositoryItem_KeyDown_translate_comma_to_point;
            }
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }

        private string GetPrecisionText()
        {
            return "{" + precision.ToString() + "}";
        }

        private void RepositoryItem_KeyDown_translate_comma_to_point(object sender, KeyEventArgs e)
        {
            // Another handler has already taken the key, so it is left alone.
            if (e.Handled)
            {
                return;
            }

            // Only the main keyboard period key is matched, not the numeric keypad decimal key.
            if (e.KeyCode != Keys.OemPeriod)
            {
                return;
            }
            e.Handled = true;
            e.SuppressKeyPress = true;
            // The period keystroke is swallowed and the culture separator is sent instead, so
            // typing "3.5" enters "3,5".
            SendKeys.Send(numberDecimalSeparator);
        }

        private void edit_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            // Null and DBNull both become null, blank text becomes null, and non-string values
            // pass through unchanged; the event is marked handled in every case.
            if (e.Value == null)
            {
                e.Value = null;
            } 
            else if (e.Value is DBNull)
            {
                e.Value = null;
            } 
            else
            {
                string text = e.Value as string;
                if (text != null)
                {
                    e.Value = string.IsNullOrWhiteSpace(text) ? null : Parse(text);
                }
            }
            e.Handled = true;
        }

        private Object Parse(String text)
        {
            // With no delegate, or when the delegate returns null, the value falls back to
            // Single.Parse with the current culture.
            return parse?.Invoke(text) ?? Single.Parse(text);
        }

        private void edit_KeyDown_ClearField(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                var textEdit = sender as TextEdit;
                // Because && binds tighter than ||, this reads as (null allowed and all text
                // selected) or (text is one character), so one-character text is cleared even when
                // null input is not allowed.
                if (textEdit.Properties.AllowNullInput == DefaultBoolean.True && textEdit.SelectionLength == textEdit.Text.Length || textEdit.Text.Length == 1)
                {
                    textEdit.EditValue = DBNull.Value;
                    e.SuppressKeyPress = true;
                }
            }
        }
    }
}
