/*
 * Selects the GBAuftragsartTätigkeitsart rows for one Auftragsart. The id is written straight into
 * the SQL, so Parameters is null. It is also returned as the DefaultAuftragsartId column, which
 * AuftragsartTätigkeitsart uses when Auswahl is cleared.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Auftragsarten.Models {
    public class AuftragsartTätigkeitsartenQuery : ISelectQuery {
        public IEnumerable<object> Parameters => null;

		public string Select => $@"
					Select GBAuftragsartTätigkeitsart.#Auftragsart, GBAuftragsartTätigkeitsart.#Tätigkeitsart, {AuftragsartId} as 'DefaultAuftragsartId'
					from GBAuftragsartTätigkeitsart					
					where GBAuftragsartTätigkeitsart.#Auftragsart = {AuftragsartId}
				";

		public int AuftragsartId { get; set; }

        public string TableSelect => $@"Select * from GBAuftragsartTätigkeitsart";

        public AuftragsartTätigkeitsartenQuery(int auftragsartId) {
            AuftragsartId = auftragsartId;
        }
    }
}
