/*
 * Builds the SELECT text for the GBKostatWeb table, adding optional filters on the billing-record
 * id and on rows not yet sent. It takes no parameters, so the values go straight into the SQL
 * text.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.KoStat
{
    public class KostatQuery : ISelectQuery, IIdSupporting
    {
        public string Select
        {
            get
            {
                var select = TableSelect;
                string idWhere = null;
                // Id starts at 0, not null, so a new query filters on #Rechnungsdaten=0 until Id
                // is set to null.
                if (Id != null)
                {
                    idWhere = string.Format("#Rechnungsdaten={0}", Id);
                }
                string onlySending = null;
                if(OnlyForSending)
                {
                    onlySending = "WebId IS NULL";
                }

                // Empty filters are dropped before joining; for example, Id 5 with OnlyForSending
                // gives "SELECT * FROM GBKostatWeb WHERE #Rechnungsdaten=5 AND WebId IS NULL".
                var whereAddition = new string[] { idWhere, onlySending }.Where(w => !string.IsNullOrEmpty(w)); 
                string where = string.Join(" AND ", whereAddition);
                if (!string.IsNullOrEmpty(where))
                {
                    select += " WHERE " + where;
                }
                return select;
            }
        }

        public string TableSelect
        {
            get { return "SELECT * FROM GBKostatWeb"; }
        }

        public bool OnlyForSending { get; set; }

        public IEnumerable<object> Parameters { get { return null; } }

        public object Id { get; set; } = 0;
    }
}
