/*
 * Provides the project grid view, which adds no behaviour of its own and hands a keyed view model,
 * grid control and fixed identifier string to its base class.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;
using VELVORA.Core.BL;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ViewModels;
using Autofac.Features.AttributeFilters;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBProjekt : DefaultGridControlView
	{
		/// <summary>
		/// Autofac's KeyFilter resolves both arguments from registrations keyed with
		/// ViewTypes.Projekt, so resolution fails unless both are registered under that key.
		/// </summary>
		public GBProjekt([KeyFilter(ViewTypes.Projekt)]GridViewModel viewModel, [KeyFilter(ViewTypes.Projekt)]DefaultGridControl control) : base(viewModel, control, "C8599D42-017F-457E-B227-FD477C2BD28E")
		{
		}
	}
}
