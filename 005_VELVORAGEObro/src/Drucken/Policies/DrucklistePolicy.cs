/*
 * Grid policy for the Druckliste: only the DruckartId and Status columns are editable, whatever
 * the value or row, every row may be deleted, and adding rows is refused.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Drucken.Policies
{
    internal class DrucklistePolicy : IPolicy
    {
        public bool IsEditable(object value, string name, bool isNewRow)
        {
            return name == nameof(IDrucklisteItem.DruckartId) || name == nameof(IDrucklisteItem.Status);
        }

        public bool IsDeletable(object value)
        {
            return true;
        }

        public bool AllowAdd()
        {
            return false;
        }
    }
}
