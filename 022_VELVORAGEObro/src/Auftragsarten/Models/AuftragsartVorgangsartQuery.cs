/*
 * Selects the GBAuftragsartVorgangsart rows for one Auftragsart. The id is written straight into
 * the SQL, so Parameters is null. It is also returned as the DefaultAuftragsartId column, which
 * AuftragsartVorgangsart uses when Auswahl is cleared.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Auftragsarten.Models {
    public class AuftragsartVorgangsartQuery : ISelectQuery {
        public IEnumerable<object> Parameters => null;

        public string Select => $@"
					Select GBAuftragsartVorgangsart.#Auftragsart, GBAuftragsartVorgangsart.#Vorgangsart, {AuftragsartId} as 'DefaultAuftragsartId'
					from GBAuftragsartVorgangsart					
					where GBAuftragsartVorgangsart.#Auftragsart = {AuftragsartId}
				";

        public int AuftragsartId { get; set; }

        public string TableSelect => $@"Select * from GBAuftragsartVorgangsart";

        public AuftragsartVorgangsartQuery(int auftragsartId) {
            AuftragsartId = auftragsartId;
        }
    }
}
