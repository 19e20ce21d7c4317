/*
 * Builds the SQL that lists the employee-group links of one order type. It returns exactly the
 * columns #Auftragsart, #Mitarbeitergruppe and DefaultAuftragsartId that
 * AuftragsartAbrechnenAlsMitarbeitergruppe reads. The filter id is repeated as
 * DefaultAuftragsartId so each row knows which type to restore when Auswahl is cleared.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Auftragsarten.Models
{
    public class AuftragsartMitarbeitergruppeQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters => null;

        public string Select => $@"
					Select GBAuftragsartMitarbeitergruppe.#Auftragsart, GBAuftragsartMitarbeitergruppe.#Mitarbeitergruppe, {AuftragsartId} as 'DefaultAuftragsartId'
					from GBAuftragsartMitarbeitergruppe					
					where GBAuftragsartMitarbeitergruppe.#Auftragsart = {AuftragsartId}
				";

        public int AuftragsartId { get; set; }

        public string TableSelect => "Select * from GBAuftragsartMitarbeitergruppe";

        public AuftragsartMitarbeitergruppeQuery(int auftragsartId)
        {
            AuftragsartId = auftragsartId;
        }
    }
}
