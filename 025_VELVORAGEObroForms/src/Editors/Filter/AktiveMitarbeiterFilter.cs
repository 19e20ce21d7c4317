/*
 * Restricts an employee lookup's DataView to non-archived rows and passes typed search and the end
 * of filtering to a DefaultFilter.
 */
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class AktiveMitarbeiterFilter : IFindFilter
	{
		private readonly DefaultFilter filter;
		readonly string auswahlFilter = "[archiviert] = False";

		public string GetFindFilterColumns( string filterText )
		{
			return null;
		}

		public string GetInitFilterInput()
		{
			return auswahlFilter;
		}

		public AktiveMitarbeiterFilter()
		{
			filter = new DefaultFilter();
		}

		public void BeginFiltering( object dataSource )
		{
			// The order matters: the fixed RowFilter assigned after DefaultFilter.BeginFiltering
			// is the one that stays on the view.
			filter.BeginFiltering( dataSource );
			( ( System.Data.DataView ) dataSource ).RowFilter = auswahlFilter;
		}

		public void EndFiltering( object dataSource )
		{
			filter.EndFiltering( dataSource );
		}

		public string GetFilterInput( string inputText, object dataSource )
		{
			return filter.GetFilterInput( inputText, dataSource );
		}
	}
}
