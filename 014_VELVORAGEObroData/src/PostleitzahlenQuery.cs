/*
 * Builds a lookup on GBPlzDaten from up to three optional criteria (place, postcode and street),
 * joined with OR.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
    public class PostleitzahlenQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters => CreateParameterList();

        /// <summary>
        /// Values are added in the same order, and under the same non-empty test, as the conditions
        /// below, so each '?' gets its value by position. For example, Ort 'Berlin', an empty Plz
        /// and Straße 'Hauptstraße' give two conditions and the parameters 'Berlin' and
        /// 'Hauptstraße'.
        /// </summary>
        private IEnumerable<object> CreateParameterList()
        {
            var list = new List<object>();

            AddParamIfExists(this.Ort, list);
            AddParamIfExists(this.Plz, list);
            AddParamIfExists(this.Straße, list);

            return list;
        }

        private void AddParamIfExists(string value, List<object> list)
        {
            if (!string.IsNullOrEmpty(value))
            {
                list.Add(value);
            }
        }

        public string Select => CreateSelectStatement();

        private string CreateSelectStatement()
        {
            var bedingung = CreateWhereCondition();

            return $"select * from GBPlzDaten where {bedingung}";
        }

        private string CreateWhereCondition()
        {
            var bedbuilder = new ConditionBuilder();

            AddBedingungIfValueExists(this.Ort, "[ORT_NAME] = ?", bedbuilder);
            AddBedingungIfValueExists(this.Plz, "[POSTLEITZAHL] = ?", bedbuilder);
            AddBedingungIfValueExists(this.Straße, "[STRASSE_NAME] = ?", bedbuilder);

            // A row matching any one of the given criteria is returned, not only rows matching all
            // of them.
            return bedbuilder.ToConditionWithOR();
        }

        private void AddBedingungIfValueExists(string value, string bedingung, ConditionBuilder conditionBuilder)
        {
            if (!string.IsNullOrEmpty(value))
            {
                conditionBuilder.AddBedingung(bedingung);
            }
        }

        /// <summary>
        /// Reads the whole table, ignoring the criteria.
        /// </summary>
        public string TableSelect => $"select * from GBPlzDaten";

        public string Ort { get; set; }
        public string Plz { get; set; }
        public string Straße { get; set; }
    }
}
