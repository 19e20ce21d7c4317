/*
 * Find filter for employees whose group short name starts with "Ö". When a company with a positive
 * ID is selected, it is also limited to that company. The condition is rebuilt on each read of
 * AuswahlFilter, so it follows the current selection, and it serves as both initial filter input
 * and the view's RowFilter.
 */
using System.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class ÖbviMitarbeiterFilter : IFindFilter
	{
		private readonly DefaultFilter filter;
		private readonly IFirmaSelection firmaSelection;

		/// <summary>
		/// Rebuilt on every read, so BeginFiltering and GetInitFilterInput each see the company
		/// selected at that moment.
		/// </summary>
		public string AuswahlFilter 
		{
			get
			{
				// In a DataView expression, 'Ö%' matches any short name beginning with Ö.
				string rowFilter = "[_Mitarbeitergruppen_kurzname] like 'Ö%'";
				var firmaId = firmaSelection.FirmaId;
				// A null ID makes the lifted comparison false, as do zero and negative IDs. In
				// those cases the group condition stays without a company limit.
				if (firmaId > 0)
				{
					// Company 2 gives "[_Mitarbeitergruppen_kurzname] like 'Ö%' AND [#Firma] = 2".
					rowFilter += string.Format(" AND [#Firma] = {0}", firmaId);
				}
				return rowFilter;
			}
		}

		public ÖbviMitarbeiterFilter(IFirmaSelection firmaSelection)
		{
			this.firmaSelection = firmaSelection;
			filter = new DefaultFilter();
		}

		#region IFindFilter Members

		public string GetFindFilterColumns(string filterText)
		{
			return null;
		}

		#endregion

		#region IFilter Members

		public string GetInitFilterInput()
		{
			return AuswahlFilter;
		}

		#endregion

		#region IRowFilter Members

		/// <summary>
		/// The DefaultFilter runs first. The freshly built condition then overwrites whatever
		/// RowFilter the view had.
		/// </summary>
		public void BeginFiltering(object dataSource)
		{
			filter.BeginFiltering(dataSource);
			((DataView)dataSource).RowFilter = AuswahlFilter;
		}

		public void EndFiltering(object dataSource)
		{
			filter.EndFiltering(dataSource);
		}

		public string GetFilterInput(string inputText, object dataSource)
		{
			return filter.GetFilterInput(inputText, dataSource);
		}

		#endregion

		public bool CustomFilter(string inputText, object dataSource)
		{
			return filter.CustomFilter(inputText, dataSource);
		}
	}
}
