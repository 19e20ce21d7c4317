/*
 * Supplies the SELECT for the GBBuchung rows of one invoice, where #Rechnung equals Id. Only a
 * value that parses as an integer reaches the SQL text; anything else becomes NULL.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace VELVORA.GEObüro.Kontoauszüge.Data
{
    public class RechnungsBuchungenQuery : ISelectQuery, IIdSupporting
    {
        #region Public Properties

        public object Id { get; set; }
        public IEnumerable<object> Parameters => null;

        public string Select => $@"
SELECT *
FROM GBBuchung
WHERE #Rechnung = {IdLiteral}";

        public string TableSelect => null;

        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// For example, 7 gives "7", while null or "x" gives "NULL", so "#Rechnung = NULL" matches
        /// nothing.
        /// </summary>
        private string IdLiteral => long.TryParse(Convert.ToString(Id, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out var id)
            ? id.ToString(CultureInfo.InvariantCulture)
            : "NULL";

        #endregion Private Properties

        #region Public Constructors

        public RechnungsBuchungenQuery() { }

        #endregion Public Constructors
    }
}
