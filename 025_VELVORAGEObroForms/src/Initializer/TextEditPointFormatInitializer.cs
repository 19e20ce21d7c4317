/*
 * Sets up a text editor for numeric point values with a " pt" suffix. It sets the display and edit
 * formats, a numeric mask used as display format, and select-all on enter. The TextEdit
 * constructor forwards to the RepositoryItemTextEdit constructor.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer
{
	public class TextEditPointFormatInitializer
	{
		public TextEditPointFormatInitializer( TextEdit textEdit )
			: this( textEdit.Properties )
		{
		}

		public TextEditPointFormatInitializer( RepositoryItemTextEdit repositoryItem )
		{
			repositoryItem.DisplayFormat.FormatString = "{0} pt";
			repositoryItem.DisplayFormat.FormatType = FormatType.Custom;
			repositoryItem.EditFormat.FormatString = "{0} pt";
			repositoryItem.EditFormat.FormatType = FormatType.Custom;
			// UseMaskAsDisplayFormat makes this mask, not the format strings above, decide the
			// text shown outside editing.
			repositoryItem.Mask.EditMask = "### pt";
			repositoryItem.Mask.MaskType = MaskType.Numeric;
			repositoryItem.Mask.UseMaskAsDisplayFormat = true;

			new TextEditSelectAllOnEnterInitializer( repositoryItem );
		}
	}
}
