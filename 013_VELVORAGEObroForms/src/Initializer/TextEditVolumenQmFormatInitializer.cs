/*
 * Sets up a text editor for cubic-metre values. It uses a numeric mask with digit grouping, two
 * decimals and the unit " m³", the mask also serves as the display format, and the whole text is
 * selected on entry.
 */
using VELVORA.Core.Forms.Initializer;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Mask;

namespace VELVORA.GEObüro.Forms.Initializer
{
    public class TextEditVolumenQmFormatInitializer
    {
        public TextEditVolumenQmFormatInitializer(TextEdit textEdit) : this(textEdit.Properties) { }

        public TextEditVolumenQmFormatInitializer(RepositoryItemTextEdit repositoryItem)
        {
            repositoryItem.DisplayFormat.FormatString = "{0} m³";
            repositoryItem.DisplayFormat.FormatType = FormatType.Custom;
            repositoryItem.EditFormat.FormatString = "{0} m³";
            repositoryItem.EditFormat.FormatType = FormatType.Custom;
            // In an en-US culture, 1234.5 shows as "1,234.50 m³"; the group and decimal separators
            // follow the current culture.
            repositoryItem.Mask.EditMask = "###,###,###,##0.00 m³";
            repositoryItem.Mask.MaskType = MaskType.Numeric;
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;

            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }
    }
}
