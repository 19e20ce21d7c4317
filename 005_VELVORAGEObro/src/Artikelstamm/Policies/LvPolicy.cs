/*
 * Policy for Leistungsverzeichnis rows: every column except Name and Abschlagskonto is editable,
 * and rows may be added and deleted.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Artikelstamm.Policies {
    class LvPolicy : IPolicy {
        public bool IsEditable(object value, string name, bool isNewRow) {
            return !(name == "Name" || name == "Abschlagskonto");
        }

        public bool IsDeletable(object value) {
            return true;
        }

        public bool AllowAdd() {
            return true;
        }
    }
}
