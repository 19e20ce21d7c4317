/*
 * Policy that forbids adding and deleting rows and allows editing only the column named
 * "Anzeigen", for any row, new or existing.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.DAL.Auftragsart
{
    class AuftragsartZusätzlicheAuftragsdatenPolicy : IPolicy
    {
        public bool AllowAdd()
        {
            return false;
        }

        public bool IsDeletable(object value)
        {
            return false;
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            return name == "Anzeigen";
        }
    }
}
