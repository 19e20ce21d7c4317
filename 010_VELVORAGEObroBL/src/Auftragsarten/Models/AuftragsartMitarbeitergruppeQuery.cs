/*
 * Selects the employee-group links of one order type and adds that type's id as a constant
 * DefaultAuftragsartId column on every row.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Auftragsarten.Models
{
    public class AuftragsartMitarbeitergruppeQuery : ISelectQuery, DAL.Auftragsart.IAuftragsartSelectQuery 
    {
        /// <summary>
        /// Until the id is set, -1 is written into both the filter and the constant column.
        /// </summary>
        public int AuftragsartId { get; set; } = -1;

        public IEnumerable<object> Parameters => null;

        public string Select => $@"
					Select GBAuftragsartMitarbeitergruppe.#Auftragsart, GBAuftragsartMitarbeitergruppe.#Mitarbeitergruppe, {AuftragsartId} as 'DefaultAuftragsartId'
					from GBAuftragsartMitarbeitergruppe					
					where GBAuftragsartMitarbeitergruppe.#Auftragsart = {AuftragsartId}
				";

        public string TableSelect => "Select * from GBAuftragsartMitarbeitergruppe";
    }
}
