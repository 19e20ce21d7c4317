/*
 * Grid view for the Kraftfahrzeugstamm view type: the KeyFilter attributes make Autofac inject the
 * view model and grid control registered under that key, which the base class receives with a
 * fixed GUID.
 */
using System.Windows.Forms;

using Autofac.Features.AttributeFilters;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.ViewModels;
using static VELVORA.GEObüro.Contracts.ViewFunctions;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBKraftfahrzeug : DefaultGridControlView
	{
		public GBKraftfahrzeug([KeyFilter(ViewTypes.Kraftfahrzeugstamm)] GridViewModel viewModel, [KeyFilter(ViewTypes.Kraftfahrzeugstamm)] DefaultGridControl control)
			: base(viewModel, control, "5689218D-30AF-4CE2-94BA-DEC316EB6B0F")
		{
		}
	}
}
