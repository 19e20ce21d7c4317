/*
 * Decides editability for the main Grenztermine grid. Datum, AuftragId, Ort and Öbvi are editable
 * by default. BearbeiterId, VorgangsartId and Ladungen follow their own rules. Deleting follows
 * the Grenztermine delete right, and adding follows the save right.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using System.Linq;

namespace VELVORA.GEObüro.VorOrtTermin.Policies
{
    public class GrenzterminePolicy : IPolicy
    {
        public GrenzterminePolicy(GrenztermineViewModel grenztermineViewModel,[KeyFilter(Zugriffsrechte.Grenztermine)]IGBZugriffsrecht grenztermineRechte) {
            this.grenztermineViewModel = grenztermineViewModel;
            this.grenztermineRechte = grenztermineRechte;
        }

        private readonly IGBZugriffsrecht grenztermineRechte;
        private readonly GrenztermineViewModel grenztermineViewModel;
        private string[] editierbareSpaltenNamen = { "Datum","AuftragId","Ort","Öbvi" };

        public bool IsEditable(object value,string name,bool isNewRow) {
            bool result = editierbareSpaltenNamen.Contains(name);
            IGrenztermineItem item = value as IGrenztermineItem;
            switch(name) {
                case "BearbeiterId":
                    // For an existing row with a value, BearbeiterId is editable only if its Datum
                    // is after today: tomorrow yes, today no. New rows are always editable. An
                    // existing row with a null value is not.
                    result = value != null && !isNewRow ? item.Datum > System.DateTime.Today : isNewRow;
                    break;
                case "VorgangsartId":
                    // VorgangsartId is not in the default list, so it is editable only on new
                    // rows.
                    result = isNewRow ? true : result;
                    break;
                case "Ladungen":
                    // Editable exactly when OpenLadungenCommand can run for this item. The item is
                    // null when the value is not an IGrenztermineItem.
                    result = grenztermineViewModel.OpenLadungenCommand.CanExecute(item);
                    break;
            }
            return result;
        }

        public bool IsDeletable(object value) {
            return grenztermineRechte.Löschen.Erlaubt;
        }

        public bool AllowAdd() {
            return grenztermineRechte.Speichern.Erlaubt;
        }
    }
}
