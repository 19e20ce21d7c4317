/*
 * Find filter whose row condition comes from a delegate and can be combined with a second
 * condition from an optional IWhereProvider. GetWhere builds the combined condition each time it
 * is called. BeginFiltering writes that result over the view's RowFilter after the wrapped
 * DefaultFilter has run. Search input and the initial filter input come from the DefaultFilter.
 */
using System;
using System.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors.Filter
{
	public class WhereFilter : IFindFilter, IWhereProvider
	{
		private readonly DefaultFilter filter;
		/// <summary>
		/// Evaluated on each GetWhere call, so values captured by the delegate, such as a company
		/// selection, are read at filtering time.
		/// </summary>
		private readonly Func<string> where;
		/// <summary>
		/// Optional second condition source. When null, only the delegate's condition is used.
		/// </summary>
		private readonly IWhereProvider whereFilter;

		/// <summary>
		/// Wraps a fixed condition in a delegate so both constructors share one path.
		/// </summary>
		public WhereFilter(string where) : this(() => where)
		{
		}

		public WhereFilter(Func<string> where, IWhereProvider whereFilter = null)
		{
			this.whereFilter = whereFilter;
			this.where = where;
			filter = new DefaultFilter();
		}

		#region IFindFilter Members

		public string GetFindFilterColumns(string filterText)
		{
			return null;
		}

		#endregion

		#region IRowFilter Members

		/// <summary>
		/// The combined condition replaces any existing RowFilter, including one set by the
		/// DefaultFilter call just before.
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

		public bool CustomFilter(string inputText, object dataSource)
		{
			return filter.CustomFilter(inputText, dataSource);
		}

		public string GetInitFilterInput()
		{
			return filter.GetInitFilterInput();
		}

		public string GetWhere()
		{
			// Own condition "gesperrt=0" with provider condition "[#Firma]=3" gives "(gesperrt=0)
			// AND ([#Firma]=3)". If the own condition is blank, only "[#Firma]=3" is returned. If
			// the provider gives a blank or null value, the own condition is returned unchanged.
			string myWhere = where();
			string currentWhere = whereFilter?.GetWhere();
			if (!string.IsNullOrWhiteSpace(currentWhere))
			{
				myWhere = string.IsNullOrWhiteSpace(myWhere) ? currentWhere : $"({myWhere}) AND ({currentWhere})";
			}

			return myWhere;
		}
	}
}
