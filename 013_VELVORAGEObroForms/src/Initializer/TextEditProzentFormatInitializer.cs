using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer
{
    public class TextEditProzentFormatInitializer
    {
        /// <summary>
        /// The delegated constructor runs first, and the Numeric mask type is then set again on the
        /// same properties.
        /// </summary>
        public TextEditProzentFormatInitializer(TextEdit textEdit) : this(textEdit.Properties)
        {
            textEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
        }

        public TextEditProzentFormatInitializer(RepositoryItemTextEdit repositoryItem, bool scaleValue = false, int? nachkommastellen = null)
        {
            //muss komplett neu von Hand erstellt werden da keine einheitliche Zahlenformatsbeschreibung zu Verfügung steht
            /*command DevExpress	p	6.0	Percentage format strings begin with a P character followed by an optional precision specifier.
             * command System	p	6.0	Percentage stringformat begins with "p" or "P" followed by an optional precision specifier.*/

            //wegen negativer Zahlen
            repositoryItem.DisplayFormat.FormatString = "{0} %";
            // scaleValue selects "p", otherwise "P". Any given precision is appended; for example,
            // 2 decimals without scaling give "P2".
            repositoryItem.Mask.EditMask = scaleValue ? "p" : "P";
            repositoryItem.Mask.EditMask += nachkommastellen?.ToString() ?? string.Empty;
            // The mask also formats the displayed value.
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            repositoryItem.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            repositoryItem.EditFormat.FormatString = "{0} %";
            repositoryItem.EditFormat.FormatType = FormatType.Numeric;

            // Created only for its effect on the item; the instance is not kept.
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }
    }
}
