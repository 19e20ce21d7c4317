/*
 * Switches the shared article-master condition to "every billing module other than LV and
 * Standard" when AdjustCondition runs.
 */
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Artikelstamm.Conditions
{
  class RechnungsModuleConditionManager : IConditionManager
  {
    private readonly ArtikelstammCondition condition;
    public RechnungsModuleConditionManager(ArtikelstammCondition condition)
    {
      this.condition = condition;
    }
    public void AdjustCondition()
    {
      condition.SetAllRechnungsmodule();
    }
  }
}
