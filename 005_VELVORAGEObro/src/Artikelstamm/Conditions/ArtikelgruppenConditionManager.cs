/*
 * Switches the shared article-master condition to "every article group" when AdjustCondition runs.
 */
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Artikelstamm.Conditions
{
  class ArtikelgruppenConditionManager : IConditionManager
  {
    private readonly ArtikelstammCondition condition;
    public ArtikelgruppenConditionManager(ArtikelstammCondition condition)
    {
      this.condition = condition;
    }
    public void AdjustCondition()
    {
      condition.SetAllArtikelgruppen();
    }
  }
}
