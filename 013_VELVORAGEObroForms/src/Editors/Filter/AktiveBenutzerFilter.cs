/*
 * Find filter for user lists that admits only rows not blocked and with an ID above zero. Search
 * behaviour comes from a wrapped DefaultFilter. The same fixed condition is returned as the
 * initial filter input, from GetWhere, and as the RowFilter written when filtering begins.
 */
using System.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class AktiveBenutzerFilter : IFindFilter, IWhereProvider
	{
		private readonly DefaultFilter filter;
		/// <summary>
		/// Rows where gesperrt is null count as not blocked. "ID &gt; 0" leaves out rows with zero
		/// or negative IDs.
		/// </summary>
		private readonly string auswahlFilter = "([gesperrt] = False OR [gesperrt] is null) AND ID > 0";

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

		public AktiveBenutzerFilter()
		{
			filter = new DefaultFilter();
		}

		#region IRowFilter Members

		/// <summary>
		/// The DefaultFilter runs first. The fixed condition is then written over any RowFilter
		/// present, so this condition is the one the view ends with.
		/// </summary>
		public void BeginFiltering(object dataSource)
		{
			filter.BeginFiltering(dataSource);
			((DataView)dataSource).RowFilter = GetWhere();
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

		/// <summary>
		/// Exposes the condition through IWhereProvider, so a WhereFilter can AND it with its own
		/// condition.
		/// </summary>
		public string GetWhere()
		{
			return auswahlFilter;
		}

		public bool CustomFilter(string inputText, object dataSource)
		{
			return filter.CustomFilter(inputText, dataSource);
		}
	}
}
