/*
 * Builds the select for the member rows of one address list, always adding a condition on
 * #Adressliste taken from AdresslisteId; Parameters and TableSelect return null.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Adressliste
{
    public class AdresseAdresslisteQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters
        {
            get { return null; }
        }

        public string Select
        {
            get
            {
                string select = "SELECT * FROM GBAdresseAdressliste";
                ConditionBuilder conditionBuilder = new ConditionBuilder(null);

                // AdresslisteId is formatted straight into the text; e.g. the default -1 adds the
                // condition '#Adressliste = -1'.
                conditionBuilder.AddBedingung($"#Adressliste = {AdresslisteId}");

                if (conditionBuilder.ToConditionWithAND().Length > 0)
                {
                    select += " WHERE " + conditionBuilder.ToConditionWithAND();
                }

                return select;
            }
        }

        /// <summary>
        /// Starts at -1, so a select built before any list id is set filters on -1.
        /// </summary>
        public int AdresslisteId { get; set; } = -1;

        public string TableSelect
        {
            get { return null; }
        }
    }
}
