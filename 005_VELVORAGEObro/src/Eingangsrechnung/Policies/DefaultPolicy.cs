/*
 * Allows adding and deleting every item and editing every field except Ust and Buchen. A null
 * value counts as editable, and isNewRow is not consulted.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Eingangsrechnung.Policies
{
    public class DefaultPolicy : IPolicy
    {
        public bool AllowAdd() => true;

        public bool IsDeletable(object value) => true;

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            if( value == null ) { return true; }

            var position = (Data.EingangsRechnungPosition)value;
            if( name == "Ust" || name == "Buchen" ) { return false; }
            return true;
        }
    }
}
