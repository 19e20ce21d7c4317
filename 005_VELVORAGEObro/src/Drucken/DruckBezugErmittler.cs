/*
 * Reads the ID selected in a form's navigator, but only when the navigator currently shows the
 * requested type and the selected value is an int; in every other case it returns null. For an
 * Auftrag the report's own ID is the fallback: with navigator type Adresse and value 42,
 * GetDrucklistenAdresseId yields 42 while GetDrucklistenAuftragId yields reportAuftragId.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Drucken
{
    public class DruckBezugErmittler
    {
        public const string AuftragTyp = "Auftrag";
        public const string AdresseTyp = "Adresse";

        public object GetDrucklistenAuftragId(FormDetail form, object reportAuftragId)
        {
            return GetSelectedIdByTyp(form, AuftragTyp) ?? reportAuftragId;
        }

        public object GetDrucklistenAdresseId(FormDetail form)
        {
            return GetSelectedIdByTyp(form, AdresseTyp);
        }

        private object GetSelectedIdByTyp(FormDetail form, string typ)
        {
            var navigatorManager = form?.NavigatorManager;
            if (navigatorManager == null)
            {
                return null;
            }

            var currentTyp = navigatorManager.GetTyp();
            if (currentTyp != typ)
            {
                return null;
            }

            var value = navigatorManager.SelectedValue;
            return value is int ? value : null;
        }
    }
}
