/*
 * Policy for the articles of LV modules: every column except RechnungsmodulId is editable, and
 * articles may be added and deleted.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Artikelstamm.Policies {
    class LvArtikelPolicy : IPolicy {
        public bool IsEditable(object value, string name, bool isNewRow) {
            if (name == "RechnungsmodulId") return false;
            return true;
        }

        public bool IsDeletable(object value) {
            return true;
        }

        public bool AllowAdd() {
            return true;
        }
    }
}
