/*
 * Applies one chosen location: AdjustCondition copies LagerortId into the shared LagerortCondition
 * and switches it to location mode. If LagerortId was never set, 0 is used.
 */
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Aktenfinder.Conditions
{
    public class LagerortConditionManager : IConditionManager
    {
        private readonly LagerortCondition condition;

        public int LagerortId
        {
            get;
            set;
        }

        public LagerortConditionManager(LagerortCondition condition)
        {
            this.condition = condition;
        }

        public void AdjustCondition()
        {
            condition.SetLagerort(LagerortId);
        }
    }
}
