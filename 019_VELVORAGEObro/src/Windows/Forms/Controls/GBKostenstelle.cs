/*
 * Grid view for the Kostenstelltafel view type. The KeyFilter attributes make Autofac inject the
 * view model and grid control registered under that key, and DefaultGridControlView receives both
 * together with a fixed GUID string; the class adds no behaviour of its own.
 */
using System.Windows.Forms;
using Autofac.Features.AttributeFilters;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.ViewModels;
using static VELVORA.GEObüro.Contracts.ViewFunctions;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
	public class GBKostenstelle : DefaultGridControlView {

		#region ctor / finalize
		public GBKostenstelle([KeyFilter(ViewTypes.Kostenstelltafel)] GridViewModel viewModel, [KeyFilter(ViewTypes.Kostenstelltafel)] DefaultGridControl control)
			: base(viewModel, control, "F2F67F64-649A-4676-9B3C-2F390F17CF5C") {
		}
		#endregion
	}
}
