using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Groups the rows of a table into a new table, as SQL's GROUP BY does. A field list such as
	/// "Datum, Sum(Stunden) Stunden, Formel" gives one row per value of the group-by fields; a
	/// field with Sum, Count, Min, Max, First or Last is aggregated over the rows of the group, a
	/// plain field takes the value of the group's first row. Without group-by fields all rows form
	/// one group; without rows the new table stays empty.
	/// </summary>
	public class DataSetHelper
	{
		public DataTable SelectGroupByInto(string tableName, DataTable sourceTable, string fieldList, string rowFilter, string groupBy)
		{
			var fields = ParseFieldList(fieldList);
			var table = new DataTable(tableName);
			foreach (var field in fields)
			{
				var type = field.Aggregate == "count" ? typeof(int) : sourceTable.Columns[field.FieldName].DataType;
				table.Columns.Add(field.Alias, type);
			}

			var groupFields = (groupBy ?? "").Split(',').Select(f => f.Trim()).Where(f => f.Length > 0).ToArray();
			DataRow group = null;
			object[] groupKey = null;
			foreach (var row in sourceTable.Select(rowFilter ?? "", string.Join(",", groupFields)))
			{
				var key = groupFields.Select(f => row[f]).ToArray();
				bool newGroup = group == null || !key.SequenceEqual(groupKey);
				if (newGroup)
				{
					group = table.NewRow();
					table.Rows.Add(group);
					groupKey = key;
				}

				foreach (var field in fields)
				{
					Accumulate(group, field, row[field.FieldName], newGroup);
				}
			}

			table.AcceptChanges();
			return table;
		}

		private static void Accumulate(DataRow group, GroupField field, object value, bool first)
		{
			var current = group[field.Alias];
			switch (field.Aggregate)
			{
				case "sum":
					if (value != DBNull.Value)
					{
						var sum = current == DBNull.Value ? Convert.ToDecimal(value) : Convert.ToDecimal(current) + Convert.ToDecimal(value);
						group[field.Alias] = Convert.ChangeType(sum, group.Table.Columns[field.Alias].DataType);
					}
					break;
				case "count":
					group[field.Alias] = (first ? 0 : (int)current) + (value == DBNull.Value ? 0 : 1);
					break;
				case "min":
				case "max":
					if (value != DBNull.Value)
					{
						int vergleich = current == DBNull.Value ? 0 : ((IComparable)value).CompareTo(current);
						if (current == DBNull.Value || (field.Aggregate == "min" ? vergleich < 0 : vergleich > 0))
						{
							group[field.Alias] = value;
						}
					}
					break;
				case "last":
					group[field.Alias] = value;
					break;
				default:
					if (first)
					{
						group[field.Alias] = value;
					}
					break;
			}
		}

		/// <summary>
		/// "Sum(Stunden) Stunden" names the aggregate, the source field and the new column; without
		/// an alias the new column is named like the source field.
		/// </summary>
		private static List<GroupField> ParseFieldList(string fieldList)
		{
			var fields = new List<GroupField>();
			foreach (var part in (fieldList ?? "").Split(','))
			{
				var text = part.Trim();
				if (text.Length == 0)
				{
					continue;
				}

				var field = new GroupField();
				var open = text.IndexOf('(');
				var close = text.IndexOf(')');
				string rest;
				if (open > 0 && close > open)
				{
					field.Aggregate = text.Substring(0, open).Trim().ToLowerInvariant();
					field.FieldName = text.Substring(open + 1, close - open - 1).Trim();
					rest = text.Substring(close + 1).Trim();
				}
				else
				{
					var words = text.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
					field.FieldName = words[0];
					rest = words.Length > 1 ? words[1].Trim() : "";
				}

				field.Alias = rest.Length > 0 ? rest : field.FieldName;
				fields.Add(field);
			}

			return fields;
		}

		private class GroupField
		{
			public string Aggregate { get; set; } = "";
			public string FieldName { get; set; }
			public string Alias { get; set; }
		}
	}
}
