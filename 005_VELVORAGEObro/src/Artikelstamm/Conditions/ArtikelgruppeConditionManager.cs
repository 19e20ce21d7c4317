/*
 * Selects one article group, identified by its Guid, on the shared article-master condition when
 * AdjustCondition runs.
 */
using VELVORA.GEObüro.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Artikelstamm.Conditions
{
  class ArtikelgruppeConditionManager : IConditionManager
  {
    private readonly ArtikelstammCondition condition;
    private readonly Guid guid;
    public ArtikelgruppeConditionManager(ArtikelstammCondition condition, Guid guid)
    {
      this.guid = guid;
      this.condition = condition;
    }
    public void AdjustCondition()
    {
      condition.SetArtikelgruppe(guid);
    }
  }
}
