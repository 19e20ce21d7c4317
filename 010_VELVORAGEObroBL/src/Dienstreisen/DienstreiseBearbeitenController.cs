/*
 * Edits one Dienstreise row through the generic ItemController base, using the given repository
 * and verifier. It answers vehicle questions (private vehicle, whether a justification is needed,
 * linked instrument) by passing a Fahrzeug id to that repository.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.Dienstreisen;
using VELVORA.GEObüro.DAL.Dienstreisen;

namespace VELVORA.GEObüro.BL.Dienstreisen {
    public class DienstreiseBearbeitenController : ItemController<DienstreiseItem, IDienstreiseItem, int> {
        private readonly DienstreiseBearbeitenRepository repository;

        /// <summary>
        /// The repository is kept in a field as well as passed to the base, because the vehicle
        /// lookups below need its concrete type. The verifier is assigned through the base
        /// property, and new rows are allowed after loading.
        /// </summary>
        public DienstreiseBearbeitenController(DienstreiseBearbeitenRepository repository, DienstreiseBearbeitenVerifier verifier) : base(repository, -1) {
            this.repository = repository;
            base.Verifier = verifier;
            base.AllowCreatingNewRowAfterLoad = true;
        }

        /// <summary>
        /// A missing vehicle id counts as not private, and the repository is not asked.
        /// </summary>
        public bool IsFahrzeugPrivat(int? fahrzeugId) {
            if (!fahrzeugId.HasValue) { 
                return false; 
            }
            return repository.IsFahrzeugPrivat(fahrzeugId.Value);
        }

        /// <summary>
        /// As above: without a vehicle id no justification is required, and there is no repository
        /// call.
        /// </summary>
        public bool IsFahrzeugBegründungNötig(int? fahrzeugId) {
            if (!fahrzeugId.HasValue) { 
                return false; 
            }
            return repository.IsFahrzeugBegründungNötig(fahrzeugId.Value);
        }

        /// <summary>
        /// Unlike the two checks above, this takes a non-null id and returns the repository's
        /// result unchanged, null included.
        /// </summary>
        public int? GetInstrumentFromFahrzeug(int fahrzeugId) {
            return repository.GetInstrumentFromFahrzeug(fahrzeugId);
        }
    }
}
