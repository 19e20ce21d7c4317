/*
 * Policy for the standard module's row: only the Ausblenden column is editable, and rows cannot be
 * added or deleted.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Artikelstamm.Policies {
    class StandardPolicy : IPolicy {
        public bool IsEditable(object value, string name, bool isNewRow) {
            return name == "Ausblenden";
        }

        public bool IsDeletable(object value) {
            return false;
        }

        public bool AllowAdd() {
            return false;
        }
    }
}
