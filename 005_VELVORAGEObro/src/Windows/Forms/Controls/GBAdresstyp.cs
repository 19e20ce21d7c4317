/*
 * Grid view for address types: Autofac injects the view model and grid control registered under
 * ViewTypes.Adresstyp, passed with a fixed GUID string to the base view.
 */
using Autofac.Features.AttributeFilters;
using DevExpress.XtraGrid.Columns;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Summary description for GBAdresstyp.
	/// </summary>
	public class GBAdresstyp : DefaultGridControlView
	{
		public GBAdresstyp([KeyFilter(ViewTypes.Adresstyp)] GridViewModel viewModel, 
			[KeyFilter(ViewTypes.Adresstyp)] DefaultGridControl control)
			:base(viewModel, control, "BF89B83E-C003-4ECB-8B58-CA174B0D47BC")
		{}
	}
}
