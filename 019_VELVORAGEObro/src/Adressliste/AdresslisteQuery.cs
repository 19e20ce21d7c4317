/*
 * Builds the select for address-list records, adding an ID condition only when Id is set; with Id
 * null it selects the whole GBAdressliste table.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Adressliste
{
    public class AdresslisteQuery : ISelectQuery, IIdSupporting
    {
        public IEnumerable<object> Parameters
        {
            get { return null; }
        }

        public string Select
        {
            get
            {
                string select = "SELECT * FROM GBAdressliste";
                ConditionBuilder conditionBuilder = new ConditionBuilder(null);

                if (Id != null)
                {
                    // Id is formatted straight into the text; e.g. Id 7 adds the condition 'ID =
                    // 7'.
                    conditionBuilder.AddBedingung($"ID = {Id}");
                }

                if (conditionBuilder.ToConditionWithAND().Length > 0)
                {
                    select += " WHERE " + conditionBuilder.ToConditionWithAND();
                }

                return select;
            }
        }

        public string TableSelect
        {
            get { return null; }
        }

        public object Id { get; set; } = null;
    }
}
