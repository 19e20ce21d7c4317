/*
 * On AdjustCondition, switches the shared LagerortCondition to its mode with no location test; any
 * id stored by an earlier SetLagerort no longer affects the text.
 */
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Aktenfinder.Conditions
{
    public class LagerorteConditionManager : IConditionManager
    {
        private readonly LagerortCondition condition;

        public LagerorteConditionManager(LagerortCondition condition)
        {
            this.condition = condition;
        }

        public void AdjustCondition()
        {
            condition.SetAll();
        }
    }
}
