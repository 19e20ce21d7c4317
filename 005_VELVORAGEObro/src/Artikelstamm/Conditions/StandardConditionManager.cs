/*
 * Switches the shared article-master condition to the Standard billing module when AdjustCondition
 * runs.
 */
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Artikelstamm.Conditions
{
  class StandardConditionManager : IConditionManager
  {
    private readonly ArtikelstammCondition condition;
    public StandardConditionManager(ArtikelstammCondition condition)
    {
      this.condition = condition;
    }
    public void AdjustCondition()
    {
      condition.SetStandardModul();
    }
  }
}
