/*
 * A grid view for parcel information. Autofac supplies its grid control through the Flurstücksinfo
 * key filter. The constructor gives the base class a fixed ID and applies the given policy to the
 * grid's automatic columns.
 */
using System.Windows.Forms;
using Autofac.Features.AttributeFilters;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBFlurstücksinfo : DefaultGridControlView
    {
        public GBFlurstücksinfo(GridViewModel viewModel, [KeyFilter(ViewTypes.Flurstücksinfo)] DefaultGridControl control, IPolicy policy)
            : base(viewModel, control, "A3F7C9D2-1B4E-4F8A-9C3D-7E2A6B1F9D4C")
        {
            control.AutoGridColumnInitializer.AutoGridColumnManager.SetPolicy(control.GridView, policy);

            // Attaches row deletion by key to this grid and view.
            new Core.Forms.Initializer.GridControlDeleteRowsByKeyInitializer(control.GridControl, control.GridView, null);
        }
    }
}
