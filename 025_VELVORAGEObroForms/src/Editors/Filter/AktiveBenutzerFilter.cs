/*
 * Restricts a user lookup's DataView to rows that are not locked and have an ID above 0, while
 * typed search goes to a DefaultFilter. The same condition serves as initial filter input and,
 * through IWhereProvider, as the where clause.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class AktiveBenutzerFilter : IFindFilter, IWhereProvider
	{
		private readonly DefaultFilter filter;
		readonly string auswahlFilter = "[gesperrt] = False AND ID > 0";

		public string GetFindFilterColumns( string filterText )
		{
			return null;
		}

		public string GetInitFilterInput()
		{
			return auswahlFilter;
		}

		public AktiveBenutzerFilter()
		{
			filter = new DefaultFilter();
		}

		public void BeginFiltering( object dataSource )
		{
			// DefaultFilter runs first; the RowFilter assigned afterwards replaces whatever it set
			// on the view.
			filter.BeginFiltering( dataSource );
			((System.Data.DataView) dataSource).RowFilter = GetWhere();
		}

		public void EndFiltering( object dataSource )
		{
			filter.EndFiltering( dataSource );
		}	

		public string GetFilterInput( string inputText, object dataSource )
		{
			return filter.GetFilterInput( inputText, dataSource );
		}

		public string GetWhere()
		{
			return auswahlFilter;
		}
	}
}
