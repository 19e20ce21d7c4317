/*
 * Builds a comma-separated SELECT column list in the dictionary's enumeration order, writing
 * "expression AS key" when an expression is given and the bare key otherwise, e.g. {Id:"",
 * Name:"t.Nm"} gives "Id,t.Nm AS Name".
 */
using System;
using System.Collections.Generic;
using System.Text;
using VELVORA.Core.Collections.Generic;

namespace VELVORA.Core.Data
{
	public class ColumnSqlGenerator
	{
		public static string GetColumnSql(OrderedDictionary<string, string> columnDictionary)
		{
			StringBuilder builder = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in columnDictionary)
			{
				if (!String.IsNullOrEmpty(pair.Value))
				{
					builder.Append(pair.Value);
					builder.Append(" AS ");
				}
				builder.Append(pair.Key);
				builder.Append(",");
			}
			if (builder.Length>0)
			{
				// Drops the trailing comma; an empty dictionary yields an empty string.
				builder.Length--;
			}
			return builder.ToString();
		}

	}
	
}
