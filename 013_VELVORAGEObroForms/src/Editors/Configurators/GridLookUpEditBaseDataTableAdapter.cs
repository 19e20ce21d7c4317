/*
 * Looks up the data row behind a grid lookup's integer value. It takes the item's DataTable
 * default view or DataView, makes sure the view is sorted, and searches it with DataView.FindRows,
 * which matches against the view's sort key.
 */
using System;
using System.Data;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.GEObüro.Forms.Editors.Configurators
{
	public class GridLookUpEditBaseDataTableAdapter
	{
		private DataView GetView(RepositoryItem item)
		{
			// The cast throws InvalidCastException if the item is not a grid-based lookup.
			RepositoryItemGridLookUpEditBase repositoryItemGridLookUp = ((RepositoryItemGridLookUpEditBase)item);
			DataView view = repositoryItemGridLookUp.DataSource is DataTable ?
				((DataTable)repositoryItemGridLookUp.DataSource).DefaultView :
				(DataView)repositoryItemGridLookUp.DataSource;

			// FindRows needs a sort key. When none is set, the value member becomes the sort so
			// the search runs on that column. An existing Sort is left as it is, and the search
			// then runs on its first key column.
			if (string.IsNullOrEmpty(view.Sort) && view.Table.Columns.Count>0)
			{
				view.Sort = repositoryItemGridLookUp.ValueMember;
			}

			return view;
		}

		/// <summary>
		/// Returns the first matching row, or null when the view has no rows or no columns, or when
		/// nothing matches.
		/// </summary>
		private DataRow GetRowBy(DataView view, string valueMember, object value)
		{
			if (view.Count == 0 || view.Table.Columns.Count == 0)
			{
				return null;
			}
			// The value is passed as text: 42 becomes "42", which DataView converts to the sort
			// column's type.
			var foundRows = view.FindRows(string.Format("{0}", value));
			if (foundRows.Length == 0)
			{
				return null;
			}
			return foundRows[0].Row;
		}

		/// <summary>
		/// Only boxed int values are looked up. Null, strings and other numeric types return null
		/// without touching the view.
		/// </summary>
		public DataRow GetRow(RepositoryItem item, object value)
		{
			if(value != null && value is int)
			{
				// The item must derive from RepositoryItemLookUpEditBase, because ValueMember is
				// read there. GetView then narrows it further to the grid lookup type.
				RepositoryItemLookUpEditBase lookupBase = item as RepositoryItemLookUpEditBase;
				if (lookupBase != null)
				{
					var view = GetView(item);
					return GetRowBy(view, lookupBase.ValueMember, value);
				}
			}

			return null;
		}
	}
}
