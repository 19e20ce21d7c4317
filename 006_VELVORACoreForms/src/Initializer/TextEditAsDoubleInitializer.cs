/*
 * Applies the numeric setup of TextEditAsFloatInitializer with a parser that yields Double. A null
 * precision is passed through, so the float initializer's own default applies.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System;

namespace VELVORA.Core.Forms.Initializer
{
    public class TextEditAsDoubleInitializer
    {
        public TextEditAsDoubleInitializer(TextEdit edit, Int32? precision = null)
        {
            new TextEditAsFloatInitializer(edit, ParseValue, precision);
        }

        public TextEditAsDoubleInitializer(RepositoryItemTextEdit repositoryItem, Int32? precision = null)
        {
            new TextEditAsFloatInitializer(repositoryItem, ParseValue, precision);
        }

        private Object ParseValue(String text)
        {
            if (string.IsNullOrWhiteSpace((String)text))
            {
                return null;
            }
            // Parses with the current culture and throws on text that is not a number.
            return Double.Parse(text);
        }
    }
}
