/*
 * Allows every action on Nebenkosten rows: adding, deleting and editing return true for any row,
 * column or new-row state.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.BL.Nebenkosten
{
    public class NebenkostenEingebenPolicy : IPolicy
    {
        public bool AllowAdd()
        {
            return true;
        }

        public bool IsDeletable(object value)
        {
            return true;
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            return true;
        }
    }
}
