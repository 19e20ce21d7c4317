/*
 * Wraps a row that links an address to an Adressliste, exposing #Adressliste and #Adresse as int
 * properties that write back to the row and raise change notifications.
 */
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL {
    public class AdresseAdresslisteItem : DataRowItem, IAdresseAdresslisteItem {
        public int AdresslisteId {
            get => GetValue<int>("#Adressliste");
            set {
                if (AdresslisteId == value) {
                    return;
                }
                SetValue("#Adressliste", value);
                // Assigning the current value does nothing. The notification uses a literal
                // property name, so renaming the property means changing this string too.
                OnPropertyChanged("AdresslisteId");
            }
        }

        public int AdresseId {
            get => GetValue<int>("#Adresse");
            set {
                if (AdresseId == value) {
                    return;
                }
                SetValue("#Adresse", value);
                // The name is a literal string here as well and must match the property name for
                // bindings to update.
                OnPropertyChanged("AdresseId");
            }
        }
       
        public AdresseAdresslisteItem(DataRow row) : base(row) {
        }
    }
}
