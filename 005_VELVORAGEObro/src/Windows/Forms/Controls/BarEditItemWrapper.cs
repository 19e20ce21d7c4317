/*
 * Wraps a BarEditItem with the global parameters and the main form's bar item extender. The
 * extender is passed as null when the main form does not exist yet.
 */
using DevExpress.XtraBars;
using VELVORA.GEObüro.Forms.Components;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Contracts;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class BarEditItemWrapper : BarItemWrapper
	{
		public BarEditItem BarEditItem { get { return (BarEditItem)BarItem; } }

		public BarEditItemWrapper(BarEditItem barEditItem, int groupIndex ) :
			base(barEditItem, GBForm.GEObüroParameter, GEObüroMain.gbform?.barItemExtender, groupIndex)
		{
		}
	}
}
