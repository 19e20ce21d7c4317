/*
 * Find filter for company lists. It passes filtering and search to a DefaultFilter and gives
 * "[Aktiv]=true" as its initial filter input. Unlike the other filters here, it writes no
 * RowFilter itself when filtering begins.
 */
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class FirmaFilter : IFindFilter
	{
		private readonly DefaultFilter filter;

		#region IFilter Members

		public FirmaFilter()
		{
			filter = new DefaultFilter();
		}

		#endregion 

		#region IFindFilter Members

		public string GetFindFilterColumns(string filterText)
		{
			// Null lets the caller decide which columns to search.
			return null;
		}


		private string GetFirmaFilter()
		{
			return "[Aktiv]=true";
		}

		#endregion

		#region IRowFilter Members

		/// <summary>
		/// Only the wrapped filter is called. The active-company condition reaches the view only
		/// through GetInitFilterInput.
		/// </summary>
		public void BeginFiltering(object dataSource)
		{
			filter.BeginFiltering(dataSource);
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

		/// <summary>
		/// Returns the active-company condition as the initial input for whoever applies it.
		/// </summary>
		public string GetInitFilterInput()
		{
			return GetFirmaFilter();
		}
	}
}
