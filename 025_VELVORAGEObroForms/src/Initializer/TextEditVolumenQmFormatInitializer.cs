/*
 * Sets up a text editor for volumes in m³. It uses a numeric mask with thousands grouping, two
 * decimals and the m³ suffix as display format, and adds select-all on enter.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer
{
	public class TextEditVolumenQmFormatInitializer
	{
		public TextEditVolumenQmFormatInitializer( TextEdit textEdit )
			: this( textEdit.Properties )
		{
		}

		public TextEditVolumenQmFormatInitializer( RepositoryItemTextEdit repositoryItem )
		{
			repositoryItem.DisplayFormat.FormatString = "{0} m³";
			repositoryItem.DisplayFormat.FormatType = FormatType.Custom;
			repositoryItem.EditFormat.FormatString = "{0} m³";
			repositoryItem.EditFormat.FormatType = FormatType.Custom;
			// Allows up to twelve integer digits in groups of three and always shows two decimals;
			// for example, 1234.5 appears as 1,234.50 m³ in a culture with those separators.
			repositoryItem.Mask.EditMask = "###,###,###,##0.00 m³";
			repositoryItem.Mask.MaskType = MaskType.Numeric;
			repositoryItem.Mask.UseMaskAsDisplayFormat = true;

			new TextEditSelectAllOnEnterInitializer( repositoryItem );
		}
	}
}
