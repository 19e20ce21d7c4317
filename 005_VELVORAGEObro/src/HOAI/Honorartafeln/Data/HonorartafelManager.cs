/*
 * Builds and resizes fee grids: a new grid has a unique decimal Kriterium column plus three zone
 * begin columns, and columns are added or removed only at the end.
 */
using VELVORA.GEObüro.HOAI.Enums;
using System;
using System.Data;

namespace VELVORA.GEObüro.HOAI.Honorartafeln.Data
{
	public class HonorartafelManager : IHonorartafelManager
	{
		public DataTable CreateNewHonorartafel()
		{
			DataTable table = new DataTable("Honorartafel");
			DataColumn column = table.Columns.Add("Kriterium", typeof(decimal));
			table.Columns.Add("Honorarzone 1 Beginn", typeof(decimal));
			table.Columns.Add("Honorarzone 2 Beginn", typeof(decimal));
			table.Columns.Add("Honorarzone 3 Beginn", typeof(decimal));
			column.Unique = true;
			return table;
		}
		public void AddColumnTo(DataTable honorartafel)
		{
			int index = honorartafel.Columns.Count;
			// Column 0 is Kriterium, so the current count is the next zone number: a grid with
			// four columns gets "Honorarzone 4 Beginn".
			string columnName = string.Format("Honorarzone {0} Beginn", index);
			honorartafel.Columns.Add(columnName, typeof(decimal));
		}
		public bool CanRemoveColumnFrom(DataTable honorartafel)
		{
			// Removal always keeps Kriterium and at least one begin column.
			return honorartafel.Columns.Count > 2;
		}
		internal bool CanAddColumnTo(DataTable honorartafel)
		{
			return honorartafel.Columns.Count <= Enum.GetValues(typeof(Honorarzone)).Length;
		}
		public void RemoveColumnFrom(DataTable honorartafel)
		{
			if (CanRemoveColumnFrom(honorartafel))
				honorartafel.Columns.RemoveAt(honorartafel.Columns.Count - 1);
		}
	}
}
