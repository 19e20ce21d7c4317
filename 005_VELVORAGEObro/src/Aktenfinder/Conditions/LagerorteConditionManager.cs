/*
 * Switches the shared LagerortCondition to all storage locations, dropping both the location
 * filter and the history location check.
 */
using VELVORA.GEObüro.Contracts.Data;


namespace VELVORA.GEObüro.Aktenfinder.Conditions;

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
