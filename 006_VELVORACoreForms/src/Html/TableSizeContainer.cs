/*
 * Places the table-size grid under a caption label and keeps the caption in step with the pointer.
 * While the pointer moves it shows the hovered size, and once the pointer leaves it shows a fixed
 * prompt.
 */
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using MultiLang;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Html
{
	public partial class TableSizeContainer : UserControl
	{
		public TableSizeContainer()
		{
			InitializeComponent();
		}

		private void tableSizeControl_SelectedSizeChanged(object sender, EventArgs e)
		{
			{
				// Width is the column count and Height the row count, so hovering the third column
				// of the second row reads 3 x 2.
				labelCaption.Text = string.Format
				(
				 ml.ml_string(54, "{0} x {1} Tabelle"),
				 tableSizeControl.SelectedSize.Width,
				 tableSizeControl.SelectedSize.Height
				);
			}
		}

		private void tableSizeControl_MouseLeave(object sender, EventArgs e) {
			labelCaption.Text = ml.ml_string(18, "Tabelle hinzufügen");
		}
	}
}
