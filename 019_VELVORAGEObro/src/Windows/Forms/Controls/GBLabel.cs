/*
 * Label built on DevExpress LabelControl with a WinForms-style TextAlign property that stores the
 * value and converts it into horizontal and vertical appearance alignments. Outside the designer
 * it is transparent, vertically centred and auto-sized.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
	/// <summary>
	/// Beschreibung für GBLabel.
	/// </summary>
	public class GBLabel : LabelControl {
		[DefaultValue(ContentAlignment.MiddleLeft)]
		public ContentAlignment TextAlign {
			set {
				textAlign = value;
				Appearance.TextOptions.HAlignment = AlignmentConverter.GetHAlignment(value);
				Appearance.TextOptions.VAlignment = AlignmentConverter.GetVAlignment(value);
			}
			// The stored value is returned, so alignment changed directly on Appearance is not
			// reflected here.
			get { return textAlign; }
		}

		private ContentAlignment textAlign = ContentAlignment.MiddleLeft;

		public GBLabel() {
			Height=20;
			if(System.Windows.Forms.Designer.DesignMode) return;
			BackColor = Color.Transparent;
			Appearance.TextOptions.VAlignment = VertAlignment.Center;
			AutoSize = true;
		}

		public GBLabel(string text, int x, int y)
			: this() {
			Text = text;
			Location = new Point(x, y);
		}
	}
}
