/*
 * Grid policy for the Ladungen grid: only the Send column is editable, and rows can be neither
 * deleted nor added.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.VorOrtTermin.Policies
{
    public class LadungenPolicy : IPolicy
    {
        public bool IsEditable(object value, string name, bool isNewRow)
        {
            return name == nameof(VELVORA.GEObüro.Contracts.Data.ILadungenItem.Send);
        }

        public bool IsDeletable(object value)
        {
            return false;
        }

        public bool AllowAdd()
        {
            return false;
        }
    }
}
