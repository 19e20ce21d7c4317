/*
 * Shows a lookup editor's text struck through while the selected row's archiviert column is true,
 * and in regular style otherwise. The font is replaced only when the style must change, and with
 * no selected row it is left as it is.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System;
using System.Data;
using System.Drawing;

namespace VELVORA.GEObüro.Auftrag.Initializer
{
	public class StrikeOutArichiviertInitializer
	{

		public StrikeOutArichiviertInitializer(BaseEdit edit)
		{
			edit.EditValueChanged += Edit_EditValueChanged;
		}

		private void Edit_EditValueChanged(object? sender, EventArgs e)
		{
			GridLookUpEditBase glue = (GridLookUpEditBase)sender!;
			DataRowView? row = (DataRowView?)glue.GetSelectedDataRow();

			Font font = glue.Properties.Appearance.Font;

			if (row != null)
			{
				if ((bool)row["archiviert"])
				{
					if (!font.Strikeout)
					{
						glue.Properties.Appearance.Font = new Font(font, FontStyle.Strikeout);
					}
				}
				else
				{
					if (font.Strikeout)
					{
						glue.Properties.Appearance.Font = new Font(font, FontStyle.Regular);
					}
				}
			}
		}
	}
}
