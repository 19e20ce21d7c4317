/*
 * Find filter for choosing a responsible employee. It admits employees outside group 1 who are not
 * archived, delegates search to a DefaultFilter, and uses its fixed condition both as initial
 * filter input and as the view's RowFilter.
 */
using System.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class VerantwortlicheMitarbeiterFilter : IFindFilter
	{
		/// <summary>
		/// The group is tested by its numeric key. Rows with a null group compare as unknown in
		/// DataView expressions and are therefore not included.
		/// </summary>
		private readonly string auswahlFilter = "[#Mitarbeitergruppe]<>1 AND [archiviert] = False";
		private readonly DefaultFilter filter;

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

		public VerantwortlicheMitarbeiterFilter()
		{
			filter = new DefaultFilter();
		}

		#region IRowFilter Members

		/// <summary>
		/// The DefaultFilter runs first. Its RowFilter, if any, is then replaced by the fixed
		/// condition.
		/// </summary>
		public void BeginFiltering(object dataSource)
		{
			filter.BeginFiltering(dataSource);
			((DataView)dataSource).RowFilter = auswahlFilter;
		}

		/// <summary>
		/// Leaves the RowFilter written by BeginFiltering on the view.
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
