/*
 * Find filter for cost-centre lists that admits only cost centres not blocked. It delegates search
 * to a DefaultFilter and both returns and writes the fixed condition.
 */
using System.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class KostenstelleFilter : IFindFilter
	{
		private readonly DefaultFilter filter;
		/// <summary>
		/// Unlike the user filter, this condition does not treat a null gesperrt as unblocked. Rows
		/// with null are left out.
		/// </summary>
		private readonly string auswahlFilter = "[gesperrt] = False";

		#region IFindFilter Members

		public string GetFindFilterColumns(string filterText)
		{
			// Null lets the caller decide which columns to search.
			return null;
		}

		#endregion

		#region IFilter Members

		public string GetInitFilterInput()
		{
			return auswahlFilter;
		}

		#endregion

		public KostenstelleFilter()
		{
			filter = new DefaultFilter();
		}

		#region IRowFilter Members

		/// <summary>
		/// The DefaultFilter runs first. The fixed condition then overwrites the view's RowFilter,
		/// so nothing set before survives.
		/// </summary>
		public void BeginFiltering(object dataSource)
		{
			filter.BeginFiltering(dataSource);
			((DataView)dataSource).RowFilter = auswahlFilter;
		}

		/// <summary>
		/// Leaves the RowFilter written by BeginFiltering in place.
		/// </summary>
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
