/*
 * Find filter for employee lists that admits only employees not archived. It delegates searching
 * to a DefaultFilter and writes its fixed condition both as initial filter input and as the view's
 * RowFilter.
 */
using System.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class AktiveMitarbeiterFilter : IFindFilter
	{
		/// <summary>
		/// Public so that other code can reuse the same condition text. Being const, it is compiled
		/// into that code.
		/// </summary>
		public const string AuswahlFilter = "[archiviert] = False";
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
			return AuswahlFilter;
		}

		#endregion

		public AktiveMitarbeiterFilter()
		{
			filter = new DefaultFilter();
		}

		#region IRowFilter Members

		/// <summary>
		/// The DefaultFilter runs first. The fixed condition then replaces any RowFilter the view
		/// had, including one set by that call.
		/// </summary>
		public void BeginFiltering(object dataSource)
		{
			filter.BeginFiltering(dataSource);
			((DataView)dataSource).RowFilter = AuswahlFilter;
		}

		/// <summary>
		/// Only the wrapped filter is called here. The RowFilter written at the start of filtering
		/// is left on the view.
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
