/*
 * Builds the SELECT for settings detail rows joined to their parent settings record. When the
 * given query has an Id, the result is limited to that user.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class BenutzereinstellungDetailsQuery : ISelectQuery
    {
        private readonly IIdSupporting benutzereinstellungenQuery;

        /// <summary>
        /// Parameters is null, so the user id is written into the SQL text through ToSqlId.
        /// </summary>
        public IEnumerable<object> Parameters => null;

        public string Select
        {
            get
            {
                // If Id is null, no WHERE clause is added and every detail row is returned. An Id
                // that does not parse gives "= NULL", which matches no rows under standard SQL
                // null comparison.
                string where = benutzereinstellungenQuery.Id is null ? string.Empty : $"Where b.#Benutzer = {BenutzereinstellungenQuery.ToSqlId(benutzereinstellungenQuery.Id)}";
                return $@"
SELECT d.Identifier, d.Name, d.Control, #Benutzereinstellungen
FROM [GBBenutzereinstellungenDetails] d
JOIN [GBBenutzereinstellungen] b on b.ID=d.#Benutzereinstellungen
{where}
";
            }
        }
        
        public string TableSelect => null;

        public BenutzereinstellungDetailsQuery(IIdSupporting benutzereinstellungenQuery)
        {
            this.benutzereinstellungenQuery = benutzereinstellungenQuery;
        }
    }
}
