/*
 * Switches the shared article-master condition to "every service catalogue" (LV modules) when
 * AdjustCondition runs.
 */
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Artikelstamm.Conditions
{
  class LvConditionManager : IConditionManager
  {
    private readonly ArtikelstammCondition condition;
    public LvConditionManager(ArtikelstammCondition condition)
    {
      this.condition = condition;
    }
    public void AdjustCondition()
    {
      condition.SetAllLeistungsverzeichnisse();
    }
  }
}
