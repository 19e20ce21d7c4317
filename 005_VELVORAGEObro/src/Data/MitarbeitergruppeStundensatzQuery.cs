/*
 * Builds the select for hourly rates per employee group. Stored rows are flagged with _Exist 1.
 * Each group without a stored row also gets a placeholder with zero rates and _Exist 0, so every
 * group appears once.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
    public class MitarbeitergruppeStundensatzQuery : ISelectQuery
    {
        #region Properties

        public int? Id
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// No parameters are supplied; Id is written into the SQL text itself.
        /// </summary>
        public IEnumerable<object> Parameters => null;

        #endregion

        #region Properties

        /// <summary>
        /// Example with Id 7: groups lacking a row for rate 7 get a zero row with #Stundensatz 7.
        /// Without Id, placeholders get NULL and appear only for groups with no rate in any set.
        /// </summary>
        public string Select => $@"
SELECT #Mitarbeitergruppe, #Stundensatz, StundensatzInnen, StundensatzAussen, CAST(1 AS BIT) _Exist
FROM GBMitarbeitergruppeStundensatz
{(Id.HasValue ? string.Format("WHERE #Stundensatz = {0}", Id) : string.Empty)}

UNION ALL

SELECT GBMitarbeitergruppe.ID, {(Id.HasValue ? Id.ToString() : "NULL")}, CAST(0 AS MONEY), CAST(0 AS MONEY), CAST(0 AS BIT)
FROM GBMitarbeitergruppe
LEFT OUTER JOIN GBMitarbeitergruppeStundensatz
	ON GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe = GBMitarbeitergruppe.ID
	{(Id.HasValue ? string.Format("AND GBMitarbeitergruppeStundensatz.#Stundensatz = {0}", Id) : string.Empty)}
WHERE GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe IS NULL
";
        public string TableSelect => $@"
SELECT *
FROM GBMitarbeitergruppeStundensatz
";
        #endregion
    }
}
