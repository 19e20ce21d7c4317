/*
 * Grid column that edits text in a multi-line text box and sizes each row to its wrapped text, up
 * to 200 pixels.
 */
using VELVORA.Core.Forms.Components;
using System;
using System.Drawing ;
using System.Windows.Forms ;
using VELVORA.GEObüro.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
	/// <summary>
	/// Summary description for GBDataGridMultiLineTextBoxColumn.
	/// </summary>
	public class GBDataGridMultiLineTextBoxColumn : CustomDataGridColumnStyle
	{
		
		private const int MaxHeight = 200;

		public GBDataGridMultiLineTextBoxColumn()
			: this (new GEObüro.Windows.Forms.Controls.GBMultiLineTextBox ())
		{
			
		}

		public GBDataGridMultiLineTextBoxColumn (GEObüro.Windows.Forms.Controls.GBMultiLineTextBox textBox)
			:base (textBox)
		{
			this.Width = MaxHeight;
		}



		/// <summary>
		/// Removes NoWrap from the flags so the text is measured wrapped at the column width, which
		/// the constructor sets to 200.
		/// </summary>
		protected override int GetTextHeight(Graphics g, string text, Rectangle rect, StringFormat format)
		{
			
			//  Kleiner Hack ;-(
			format.FormatFlags = (StringFormatFlags)(format.FormatFlags - StringFormatFlags.NoWrap);
		
			// A trailing newline alone adds no measured line, so the appended space makes that
			// empty last line count.
			if (text.EndsWith (Environment.NewLine)) 
			{
				//  Kleiner Hack ;-(
				text = text + " " ;
			}

			SizeF sf = g.MeasureString (text, DataGridTableStyle.DataGrid.Font, this.Width,  format);
			
			int n = (int) sf.Height;

			// Adds yMargin above and below, so a 2-pixel margin and 45 measured pixels give 49.
			return Math.Min(200, 2 * yMargin + n);
		}
	}
}
