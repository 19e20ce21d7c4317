/*
 * Draws a combo box column whose cells show the matching item's image at the left edge. The cell's
 * text appears only when ShowText is on. Paint looks the cell value up in the ComboBoxImage editor
 * and draws that item's image after the base painting.
 */
using VELVORA.Core.Forms.Controls;
using System.Drawing ;
using System.Windows.Forms ;
using VELVORA.GEObüro.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
	public class GBDataGridImageColumnStyle : GBDataGridComboBoxColumn
	{
		public GBDataGridImageColumnStyle (ComboBoxImage c) 
			: base (c) 
		{
			// Shifts the base column's content 17 pixels right, leaving room for the image Paint
			// draws at bounds.Left.
			this.xMarginLeft = 17;
           
		}

		protected override object getZellInhalt(CurrencyManager source, int rowNum) 	
		{	

			ComboBoxImage ci = base .edit as ComboBoxImage ;
		
			object o = base.getZellInhalt (source, rowNum);

			if (ci.ShowText == false )
			{
				o = null;
			}
			return o;
		}


		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			
			ComboBoxImage edit = base.edit as ComboBoxImage;


			base.Paint (g, bounds,source,rowNum, backBrush, foreBrush, alignToRight );

			if (edit != null) 
			{
				//Bild des Combos an der bezogenen Position zur Zelle anzeigen.
				object o = GetBaseColumnValueAtRow (source, rowNum);

				ComboBoxImage.ComboBoxImageItem citem = edit.GetItem (o) as ComboBoxImage.ComboBoxImageItem;


				if (citem != null) 
				{
					Image img = citem.Img ;
				
					if (img != null)
					{
						g.DrawImage (img, bounds.Left , bounds.Top + this.yMargin );
					}
				}


			}



		}
	}


}
