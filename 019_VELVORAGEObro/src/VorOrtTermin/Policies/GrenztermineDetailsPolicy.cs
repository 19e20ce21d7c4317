/*
 * Permission policy for Grenztermine detail rows. Only the Frist, Ende and Bemerkung columns are
 * editable, for any row, new or not. Deleting follows the Grenztermine delete right, and adding
 * rows is never allowed.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using System.Linq;

namespace VELVORA.GEObüro.VorOrtTermin.Policies
{
    public class GrenztermineDetailsPolicy : IPolicy
    {
        public GrenztermineDetailsPolicy([KeyFilter(Zugriffsrechte.Grenztermine)]IGBZugriffsrecht vorlagenRechte) {
            this.vorlagenRechte = vorlagenRechte;
        }

        private readonly IGBZugriffsrecht vorlagenRechte;
        private string[] editierbareSpaltenNamen = { "Frist","Ende","Bemerkung" };

        public bool IsEditable(object value,string name,bool isNewRow) {
            // Contains on a string array is an ordinal, case-sensitive match, so a column named
            // "frist" would not be editable.
            bool result = editierbareSpaltenNamen.Contains(name);
            return result;
        }

        public bool IsDeletable(object value) {
            return vorlagenRechte.Löschen.Erlaubt;
        }

        public bool AllowAdd() {
            return false;
        }
    }
}
