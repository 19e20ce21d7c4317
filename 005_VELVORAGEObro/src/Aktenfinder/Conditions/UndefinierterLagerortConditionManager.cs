/*
 * Switches the shared LagerortCondition to files without a storage location, and compares against
 * the latest history entry without one.
 */
using VELVORA.GEObüro.Contracts.Data;


namespace VELVORA.GEObüro.Aktenfinder.Conditions;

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
