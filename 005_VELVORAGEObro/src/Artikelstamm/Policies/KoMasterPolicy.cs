/*
 * Unrestricted policy: every column of every row is editable, and rows can be added and deleted.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Artikelstamm.Policies {
    class KoMasterPolicy : IPolicy {
        public bool IsEditable(object value, string name, bool isNewRow) {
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
