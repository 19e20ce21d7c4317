/*
 * Grid policy for the Grenztermine detail rows. Only the Frist, Ende and Bemerkung columns are
 * editable, deletion follows the Löschen right of the Vorlagen access rights, and adding is never
 * allowed.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using System.Linq;

namespace VELVORA.GEObüro.VorOrtTermin.Policies
{
    public class GrenztermineDetailsPolicy : IPolicy
    {
        private readonly IGBZugriffsrecht vorlagenRechte;
        private string[] editierbareSpaltenNamen = ["Frist", "Ende", "Bemerkung"];

        public GrenztermineDetailsPolicy([KeyFilter(Zugriffsrechte.Vorlagen)] IGBZugriffsrecht vorlagenRechte)
        { //Vorlagenrechte weil Ladung eine Vorlage ist
            this.vorlagenRechte = vorlagenRechte;
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            // The name match is exact and case-sensitive, and value and isNewRow play no part.
            return editierbareSpaltenNamen.Contains(name);
        }

        public bool IsDeletable(object value)
        {
            return vorlagenRechte.Löschen.Erlaubt;
        }

        public bool AllowAdd()
        {
            return false;
        }
    }
}
