/*
 * Sets up a text editor for percent values with a numeric mask used for display, "{0} %" formats
 * and select-all on enter.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer
{
	public class TextEditProzentFormatInitializer
	{
		/// <summary>
		/// Chains to the repository-item constructor with scaleValue false, so the mask is "P";
		/// MaskType is then set to Numeric once more.
		/// </summary>
		public TextEditProzentFormatInitializer( TextEdit textEdit )
			: this( textEdit.Properties )
		{
			textEdit.Properties.Mask.MaskType = MaskType.Numeric;
		}

		public TextEditProzentFormatInitializer( RepositoryItemTextEdit repositoryItem, bool scaleValue = false )
		{
			repositoryItem.DisplayFormat.FormatString = "{0} %";
			// scaleValue selects lowercase "p" instead of "P" as the numeric mask.
			repositoryItem.Mask.EditMask = scaleValue ? "p" : "P";
			repositoryItem.Mask.UseMaskAsDisplayFormat = true;
			repositoryItem.Mask.MaskType = MaskType.Numeric;
			repositoryItem.EditFormat.FormatString = "{0} %";
			repositoryItem.EditFormat.FormatType = FormatType.Numeric;

			new TextEditSelectAllOnEnterInitializer( repositoryItem );
		}
	}
}
