/*
 * Allows editing only the column named exactly "Send" (case-sensitive) in the Ladungen grid. Rows
 * can never be deleted or added.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.VorOrtTermin.Policies
{
    public class LadungenPolicy : IPolicy
    {
        public bool IsEditable(object value, string name, bool isNewRow) {
            return name=="Send";
        }

        public bool IsDeletable(object value) {
            return false;
        }

        public bool AllowAdd() {
            return false;
        }
    }
}
