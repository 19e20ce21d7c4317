/*
 * Builds an OR-combined lookup on GBPlzDaten from whichever of Ort, Plz and Straße are non-empty.
 * Select and Parameters are rebuilt on every read. Both walk the three properties in the same
 * order, so each positional '?' lines up with its value.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
	public class PostleitzahlenQuery : ISelectQuery
	{
		public IEnumerable<object> Parameters => CreateParameterList();

		IEnumerable<object> CreateParameterList()
		{
			var list = new List<object>();

			// Parameter order must match the condition order in CreateWhereCondition, or values
			// bind to the wrong columns.
			AddParamIfExists(Ort, list);
			AddParamIfExists(Plz, list);
			AddParamIfExists(Straße, list);

			return list;
		}

		void AddParamIfExists(string value, List<object> list)
		{
			if (!string.IsNullOrEmpty(value))
			{
				list.Add(value);
			}
		}

		public string Select => CreateSelectStatement();

		string CreateSelectStatement()
		{
			var whereCondition = CreateWhereCondition();

			return $"select * from GBPlzDaten where {whereCondition}";
		}

		string CreateWhereCondition()
		{
			var conditionBuilder = new ConditionBuilder();

			// For example, Ort "Bonn" and Plz "53111" with an empty Straße give two conditions and
			// the parameters ["Bonn", "53111"].
			AddBedingungIfValueExists(Ort, "[ORT_NAME] = ?", conditionBuilder);
			AddBedingungIfValueExists(Plz, "[POSTLEITZAHL] = ?", conditionBuilder);
			AddBedingungIfValueExists(Straße, "[STRASSE_NAME] = ?", conditionBuilder);

			return conditionBuilder.ToConditionWithOR();
		}

		void AddBedingungIfValueExists(string value, string bedingung, ConditionBuilder conditionBuilder)
		{
			if (!string.IsNullOrEmpty(value))
			{
				conditionBuilder.AddBedingung(bedingung);
			}
		}

		/// <summary>
		/// TableSelect ignores the properties and selects every row.
		/// </summary>
		public string TableSelect => "select * from GBPlzDaten";

		public string Ort { get; set; }
		public string Plz { get; set; }
		public string Straße { get; set; }
	}
}
