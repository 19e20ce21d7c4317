/*
 * Turns a raw select into a named cockpit table source: it is trimmed, trailing semicolons are
 * cut, and a final ORDER BY is dropped before it becomes SqlSource.
 */
using System.Text.RegularExpressions;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
	public class SelectManagementDescription : TableManagementDescription
	{
		public SelectManagementDescription(string name, string select, IDataContext dataContext)
			: base(dataContext)
		{
			string selectOhneOrderBy = RemoveEndeMarkierung(select);
			string selectOhneSemikolon = RemoveOrderBy(selectOhneOrderBy);
			SqlSource = selectOhneSemikolon;
			Name = name;
		}

		private string RemoveOrderBy(string selectOhneSemikolon)
		{
			// An ORDER BY with any ')' after it, as in a subquery, is kept.
			return Regex.Replace(selectOhneSemikolon, @"\s*\bORDER\s+BY\b(?![\s\S]*\))[\s\S]*$", string.Empty, RegexOptions.IgnoreCase);
		}

		private string RemoveEndeMarkierung(string select)
		{
			return select.Trim().TrimEnd(';');
		}
	}
}
