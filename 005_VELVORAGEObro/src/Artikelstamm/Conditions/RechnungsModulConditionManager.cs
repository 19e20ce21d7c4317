/*
 * Switches the shared article-master condition to one billing module, copying its id, name and
 * class name when AdjustCondition runs.
 */
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Artikelstamm.Conditions
{
  class RechnungsModulConditionManager : IConditionManager
  {
    private readonly ArtikelstammCondition condition;
    private readonly IRechnungsmodul modul;

    public RechnungsModulConditionManager(ArtikelstammCondition condition, IRechnungsmodul modul)
    {
      this.condition = condition;
      this.modul = modul;
    }
    public void AdjustCondition()
    {
      condition.SetRechnungsmodul(modul.Id, modul.Name, modul.KlassenName);
    }
  }
}
