/*
 * Policy for module rows other than the standard module: every column except Kurzname and Name is
 * editable, and no rows can be added or deleted.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Artikelstamm.Policies {
    class KoPolicy : IPolicy {
        public bool IsEditable(object value, string name, bool isNewRow) {
            return (name != "Kurzname" && name != "Name");
        }

        public bool IsDeletable(object value) {
            return false;
        }

        public bool AllowAdd() {
            return false;
        }
    }
}
