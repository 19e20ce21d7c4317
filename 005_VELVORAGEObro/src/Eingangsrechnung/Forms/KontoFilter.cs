/*
 * Wraps another find filter for an account lookup and passes every call through to it. It adds
 * only two things: a fixed set of search columns, and a row filter on account type and blocked
 * state. BeginFiltering lets the wrapped filter run first and then sets the DataView's RowFilter,
 * so the account restriction is what stays in place.
 */
using VELVORA.Core.Forms.Editors;
using System.Data;
using WFC = VELVORA.GEObüro.Windows.Forms.GEObüroMain;
using Abw = VELVORA.Core.Forms.CoreFactory;
using DevExpress.XtraRichEdit;
using VELVORA.Core.Collections;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms;
using VELVORA.Core.Data;
using DevExpress.XtraGrid;
using System.Data.Common;
using Autofac;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Eingangsrechnung.Data;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Eingangsrechnung.Forms
{
	class KontoFilter : IFindFilter
	{
		private readonly IFindFilter filter;
		private readonly Contracts.KontoTyp kontotyp;
		private readonly bool auchGesperrte;
		private readonly bool filterKontoTypen;

		public KontoFilter(IFindFilter filter, Contracts.KontoTyp kontotyp, bool auchGesperrte, bool filterKontoTypen = true)
		{	
			this.filterKontoTypen = filterKontoTypen;
			this.auchGesperrte = auchGesperrte;
			this.kontotyp = kontotyp;
			this.filter = filter;
		}

		/// <summary>
		/// The filter text is ignored, so searches always run over Kontonummer and Kontoname.
		/// </summary>
		public string GetFindFilterColumns(string filterText)
		{
			return "Kontonummer;Kontoname";
		}

		public void BeginFiltering(object dataSource)
		{
			// This runs before RowFilter is set, so any RowFilter the wrapped filter assigns is
			// replaced. dataSource must be a DataView or the cast throws.
			filter.BeginFiltering(dataSource);

			// Filter Konten
			((DataView)dataSource).RowFilter = this.GetRowFilter();
		}

		/// <summary>
		/// With type filtering on, kontotyp cast to 3 and auchGesperrte false, this gives
		/// "[#Kontotyp] = 3 AND gesperrt = 0". With type filtering off it gives only "gesperrt =
		/// 0", or an empty string when blocked accounts are allowed.
		/// </summary>
		private string GetRowFilter()
		{
			string filter = string.Empty;

			if (filterKontoTypen)
				filter = string.Format("[#Kontotyp] = {0}", (int)kontotyp);

			if (!auchGesperrte)
			{
				filter = !string.IsNullOrEmpty(filter) ? filter + " AND " : string.Empty;
				filter += "gesperrt = 0";
			}
			return filter;
		}

		public void EndFiltering(object dataSource)
		{
			filter.EndFiltering(dataSource);
		}

		public string GetFilterInput(string inputText, object dataSource)
		{
			return filter.GetFilterInput(inputText, dataSource);
		}

		public bool CustomFilter(string inputText, object dataSource)
		{
			return filter.CustomFilter(inputText, dataSource);
		}

		public string GetInitFilterInput()
		{
			return filter.GetInitFilterInput();
		}
	}
}
