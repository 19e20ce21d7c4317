/*
 * Copies LagerortId into the shared LagerortCondition when AdjustCondition runs, so the id must be
 * set beforehand.
 */
using VELVORA.GEObüro.Contracts.Data;


namespace VELVORA.GEObüro.Aktenfinder.Conditions;

public class LagerortConditionManager : IConditionManager
{
    public int LagerortId { get; set; }

    private readonly LagerortCondition condition;

    public LagerortConditionManager(LagerortCondition condition)
    {
        this.condition = condition;
    }

    public void AdjustCondition()
    {
        condition.SetLagerort(LagerortId);
    }
}
