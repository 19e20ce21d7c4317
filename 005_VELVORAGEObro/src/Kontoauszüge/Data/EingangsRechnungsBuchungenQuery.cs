/*
 * Builds the SELECT for GBBuchung rows whose #Eingangsrechnung equals Id. The Id is written into
 * the SQL text only after it parses as an integer, and otherwise the query compares with NULL; no
 * parameters or TableSelect are supplied.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace VELVORA.GEObüro.Kontoauszüge.Data
{
    public class EingangsRechnungsBuchungenQuery : ISelectQuery, IIdSupporting
    {
        #region Public Properties

        public object Id { get; set; }
        public IEnumerable<object> Parameters => null;

        public string Select => $@"
SELECT *
FROM GBBuchung
WHERE #Eingangsrechnung={IdLiteral}";

        public string TableSelect => null;

        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// An Id of 42 or " 42" becomes "42". Null, "" or "abc" become "NULL", and because a
        /// comparison with NULL is never true in SQL, the query then returns no rows.
        /// </summary>
        private string IdLiteral => long.TryParse(Convert.ToString(Id, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out var id)
            ? id.ToString(CultureInfo.InvariantCulture)
            : "NULL";

        #endregion Private Properties

        #region Public Constructors

        public EingangsRechnungsBuchungenQuery() { }

        #endregion Public Constructors
    }
}
