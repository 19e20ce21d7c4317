/*
 * On AdjustCondition, switches the shared LagerortCondition so that only GBAuftrag rows whose
 * #Lagerort is null match.
 */
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Aktenfinder.Conditions
{
    public class UndefinierterLagerortConditionManager : IConditionManager
    {
        private readonly LagerortCondition condition;

        public UndefinierterLagerortConditionManager(LagerortCondition condition)
        {
            this.condition = condition;
        }

        public void AdjustCondition()
        {
            condition.SetUndefiniert();
        }
    }
}
