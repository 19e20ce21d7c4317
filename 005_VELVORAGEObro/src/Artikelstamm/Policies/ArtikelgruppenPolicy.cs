/*
 * Policy for article group rows: every column except Kurzname and Abschlagskonto is editable, and
 * rows may be added and deleted.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Artikelstamm.Policies {
    class ArtikelgruppenPolicy : IPolicy {
        public bool IsEditable(object value, string name, bool isNewRow) {
            return !(name == "Kurzname" || name == "Abschlagskonto");
        }

        public bool IsDeletable(object value) {
            return true;
        }

        public bool AllowAdd() {
            return true;
        }
    }
}
