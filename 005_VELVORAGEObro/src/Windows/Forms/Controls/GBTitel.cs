/*
 * Grid view for titles that adds no behaviour of its own: all display and data handling comes from
 * DefaultGridControlView.
 */
using System.Windows;
using System.Windows.Forms;
using DevExpress.Export;
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Summary description for GBTitel.
	/// </summary>
	public class GBTitel : DefaultGridControlView
	{
		#region public methods

        /// <summary>
        /// Autofac's KeyFilter injects only the view model and grid control registered under
        /// ViewTypes.Titel; both go to the base constructor with a fixed identifier.
        /// </summary>
        public GBTitel([KeyFilter(ViewTypes.Titel)] GridViewModel viewModel, [KeyFilter(ViewTypes.Titel)] DefaultGridControl control)
            : base(viewModel, control,"454230E8-9939-4104-8245-FCAA4D148717")
        {
		} // GBTitel

		#endregion
	} // GBTitel
} // VELVORA.GEObüro.Windows.Forms.Controls
