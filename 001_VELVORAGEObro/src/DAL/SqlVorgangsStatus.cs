using VELVORA.GEObüro.Contracts;
using System;
using System.Collections.Generic;
using System.Text;

namespace VELVORA.GEObüro.DAL
{
	/// <summary>
	/// This class contains sql-code for determining VorgangsStatus wihtin queries.
	/// Therefore it must be developed carefully and tested regularly, 
	/// because there is no debugger available when call is made from Sql-Server.
	/// </summary>
	public class SqlVorgangsStatus
	{
		/// <param name="tablename">the name of the base table to get VorgangsStatus from</param>
		/// <param name="asText">true = with column values as text, false = with column values as integer enum values</param>
		public static string GetColumnQuery(string tablename, bool asText)
		{
			// The CASE branches pick entries by index 0 to 4 in the order wartet, geschlossen,
			// überschritten, einfach, geplant. VorgangsStatus sorted by value must match that
			// order and have at least five members.
			string[] vorgangsStatus;
			if (asText)
			{
				vorgangsStatus = Enum.GetNames(typeof(VorgangsStatus));
				for (int i = 0; i < vorgangsStatus.Length; i++)
					vorgangsStatus[i] = "'" + vorgangsStatus[i] + "'";
			}
			else
			{
				// The int[] cast requires VorgangsStatus to have int as its underlying type.
				var valuesArray = (int[])Enum.GetValues(typeof(VorgangsStatus));
				List<string> values = new List<string>();
				foreach (var item in valuesArray)
					values.Add(item.ToString());
				vorgangsStatus = values.ToArray();
			}

			StringBuilder sb = new StringBuilder();
			sb.Append(" [#VorgangsStatus] = case ");
			sb.Append("when " + GetConditionFor(tablename, VorgangsStatus.wartet) + " then " + vorgangsStatus[0] + " ");
			sb.Append("when " + GetConditionFor(tablename, VorgangsStatus.geschlossen) + " then " + vorgangsStatus[1] + " ");
			sb.Append("when " + GetConditionFor(tablename, VorgangsStatus.überschritten) + " then " + vorgangsStatus[2] + " ");
			sb.Append("when " + GetConditionFor(tablename, VorgangsStatus.einfach) + " then " + vorgangsStatus[3] + " ");
			// CASE takes the first matching branch. Rows matching none, for example with both
			// datum and geplant null, get null.
			sb.Append("when " + GetConditionFor(tablename, VorgangsStatus.geplant) + " then " + vorgangsStatus[4] + " else null end ");

			return sb.ToString();
		}

		public static string GetConditionFor(string tablename, VorgangsStatus stat)
		{
			string condition = "";
			switch (stat)
			{
				case VorgangsStatus.wartet:
					// Today is taken in Central European time. datediff(day) counts date
					// boundaries, so a frist of today gives 0 and stays Offen, while a frist of
					// yesterday gives -1 and is Überfällig.
					condition = "datediff(day, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'), " + tablename + ".frist) > -1 and " + tablename + ".ende is null and " + tablename + ".datum is not null";
					break;
				case VorgangsStatus.geschlossen:
					condition = tablename + ".ende is not null and " + tablename + ".datum is not null";
					break;
				case VorgangsStatus.überschritten:
					condition = "datediff(day, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'), " + tablename + ".frist) <= -1 and " + tablename + ".frist is not null and " + tablename + ".ende is null and " + tablename + ".datum is not null";
					break;
				case VorgangsStatus.einfach:
					// With frist null, datediff is null and the Offen test fails, so such rows
					// land here.
					condition = tablename + ".frist is null and " + tablename + ".ende is null and " + tablename + ".datum is not null";
					break;
				case VorgangsStatus.geplant:
					condition = tablename + ".geplant is not null and " + tablename + ".datum is null";
					break;
				default:
					break;
			}

			return "(" + condition + ")";
		}
	}
}
