/*
 * Applies the numeric setup of TextEditAsFloatInitializer to a TextEdit or its repository item,
 * with a parser that yields Decimal and a default of two decimal places. The created initializer
 * is not stored; the editor's event subscriptions keep it alive.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System;

namespace VELVORA.Core.Forms.Initializer
{
    public class TextEditAsDecimalInitializer
    {
        private const Int32 DefaultPercision = 2;

        public TextEditAsDecimalInitializer(TextEdit edit, Int32? precision = null)
        {
            new TextEditAsFloatInitializer(edit, ParseValue, GetPercision(precision));
        }

        public TextEditAsDecimalInitializer(RepositoryItemTextEdit repositoryItem, Int32? precision = null)
        {
            new TextEditAsFloatInitializer(repositoryItem, ParseValue, GetPercision(precision));
        }

        private Int32 GetPercision(Int32? precision)
        {
            return precision ?? DefaultPercision;
        }

        private Object ParseValue(String text)
        {
            if (string.IsNullOrWhiteSpace((String)text))
            {
                return null;
            }
            // Parses with the current culture and throws on text that is not a number.
            return Decimal.Parse(text);
        }
    }
}
