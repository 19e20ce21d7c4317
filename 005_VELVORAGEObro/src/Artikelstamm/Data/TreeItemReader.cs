/*
 * Builds the two-level article-master tree. Build loads billing modules and article groups and
 * splits the modules by class name into LV, other and Standard lists. It then registers one main
 * item per category, with that category's children, in the hauptpunkte map. Callers then call
 * Reset, call Next until it returns null to walk the main items, and call ChildrenFrom for each
 * item's children. BuildingTree and BuiltTree bracket each Build.
 */
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
  public class TreeItemReader
  {
    /// <summary>
    /// Maps each main item to its child items. Main items are new objects on every Build, so
    /// lookups in ChildrenFrom need the exact instances that Next returned.
    /// </summary>
    private readonly Dictionary<ITreeItem, IEnumerable<ITreeItem>> hauptpunkte = new Dictionary<ITreeItem, IEnumerable<ITreeItem>>();
    private readonly IComponentContext componentContext;
    /// <summary>
    /// This is the cursor used by Next. Build does not reset it, so Reset is needed before walking
    /// a freshly built tree.
    /// </summary>
    private int position;
    private readonly ArtikelgruppenRepository artikelgruppen;
    private readonly RechnungsmoduleRepository rechnungsmodule;
    private readonly IUserCommunicator userCommunicator;
    /// <summary>
    /// The licence state is read once in the constructor, so a licence change takes effect only in
    /// a new reader.
    /// </summary>
    private readonly bool lvLizensiert;

    public event EventHandler BuildingTree;
    public event EventHandler BuiltTree;

    public IEnumerable<ITreeItem> LvItems { get; set; }
    public IEnumerable<ITreeItem> KoItems { get; set; }
    public IEnumerable<ITreeItem> StandardItems { get; set; }
    public IEnumerable<ITreeItem> ArtikelgruppenItems { get; set; }

    public TreeItemReader(ArtikelgruppenRepository artikelgruppen,
            RechnungsmoduleRepository rechnungsmodule,
            IUserCommunicator userCommunicator,
            IComponentContext componentContext,
            ILizenzModul lv)
    {
      this.userCommunicator = userCommunicator;
      this.componentContext = componentContext;
      this.artikelgruppen = artikelgruppen;
      this.rechnungsmodule = rechnungsmodule;
      lvLizensiert = lv.IsLizensiert;
    }

    public void Build()
    {
      OnBuildingTree();
      var modulList = rechnungsmodule.GetRechnungsmodule();
      var artikelgruppenList = artikelgruppen.GetArtikelgruppen();
      // Clearing before adding keeps a repeated Build from keeping main items from the previous
      // run.
      hauptpunkte.Clear();

      // Without an LV licence, LV modules appear in no list, because CreateKoItems also filters
      // them out.
      LvItems = lvLizensiert ? CreateLeistungsverzeichnisItems(modulList) : (IEnumerable<ModulTreeItem>)new List<ModulTreeItem>();
      KoItems = CreateKoItems(modulList);
      StandardItems = CreateStandardItems(modulList);
      ArtikelgruppenItems = CreateArtikelgruppeItems(artikelgruppenList);

      // No LV main item is registered without the licence, so Next yields three main items instead
      // of four.
      if (lvLizensiert)
        AddMainLeistungsverzeichnisItem(ML.ml.ml_string(5634, "Leistungsverzeichnisse"), LvItems);

      AddMainModulItem(ML.ml.ml_string(5635, "Rechnungsmodule"), KoItems);
      AddMainStandardItem(ML.ml.ml_string(1930, "Sonstiges"), StandardItems);
      AddMainArtikelgruppenItem(ML.ml.ml_string(5636, "Artikelgruppen"), ArtikelgruppenItems);
      OnBuiltTree();
    }

    private IEnumerable<ModulTreeItem> CreateLeistungsverzeichnisItems(IEnumerable<IRechnungsmodul> rechnungsmodule)
    {
      var leistungsverzeichnisManager = componentContext.Resolve<LeistungsverzeichnisManager>();
      // The filter is a substring test on the class name. For example,
      // "VELVORA.GEObüro.Abrechnungsmodule.LV.LVAbrechnungsmodul" matches it.
      return rechnungsmodule
          .Where(lv => lv.KlassenName.Contains("LVAbrechnungsmodul"))
          .Select(lv => new LeistungsverzeichnisItem(lv, leistungsverzeichnisManager, userCommunicator))
          .ToArray();
    }

    private IEnumerable<ModulTreeItem> CreateStandardItems(IEnumerable<IRechnungsmodul> rechnungsmodule)
    {
      var abrechnungsmodulManager = componentContext.Resolve<AbrechnungsmodulManager>();
      return rechnungsmodule
          .Where(modul => modul.KlassenName.Contains("StandardAbrechnungsmodul"))
          .Select(modul => new ModulItem(modul, abrechnungsmodulManager))
          .ToArray();
    }

    private IEnumerable<ModulTreeItem> CreateKoItems(IEnumerable<IRechnungsmodul> rechnungsmodule)
    {
      var manager = componentContext.Resolve<AbrechnungsmodulManager>();
      // Modules whose class name contains neither marker land here. Each module therefore goes to
      // at most one of the three lists.
      return rechnungsmodule
          .Where(modul => !modul.KlassenName.Contains("StandardAbrechnungsmodul") && !modul.KlassenName.Contains("LVAbrechnungsmodul"))
          .Select(modul => new ModulItem(modul, manager))
          .ToArray();
    }

    private IEnumerable<ArtikelgruppeItem> CreateArtikelgruppeItems(IEnumerable<IArtikelgruppe> artikelgruppen)
    {
      return artikelgruppen
           .Select(artikelgruppe => new ArtikelgruppeItem(artikelgruppe))
           .ToArray();
    }

    /// <summary>
    /// Matches the exact runtime type, not subclasses. If nothing matches, FirstOrDefault returns
    /// the default pair, whose Key is null.
    /// </summary>
    public ITreeItem GetMainItemByType(Type t) => hauptpunkte.FirstOrDefault(o => o.Key.GetType() == t).Key;

    private void AddMainModulItem(string name, IEnumerable<ITreeItem> items)
    {
      // Inside Build the lists come from ToArray or an empty list, so this guard only matters for
      // other callers.
      if (items == null)
        return;
      AbrechnungsmodulManager manager = componentContext.Resolve<AbrechnungsmodulManager>();
      hauptpunkte.Add(new MainModulItem(name, manager), items);
    }

    private void AddMainLeistungsverzeichnisItem(string name, IEnumerable<ITreeItem> items)
    {
      if (items == null)
        return;
      var manager = componentContext.Resolve<LeistungsverzeichnisManager>();
      hauptpunkte.Add(new MainLeistungsverzeichnisItem(name, rechnungsmodule, manager), items);
    }

    private void AddMainStandardItem(string name, IEnumerable<ITreeItem> items)
    {
      if (items == null)
        return;
      hauptpunkte.Add(new MainStandardItem(name, rechnungsmodule), items);
    }

    private void AddMainArtikelgruppenItem(string name, IEnumerable<ITreeItem> items)
    {
      if (items == null)
        return;
      hauptpunkte.Add(new MainArtikelgruppenItem(name, artikelgruppen), items);
    }

    public void Reset() => position = 0;

    public ITreeItem Next()
    {
      // Past the last key, Next returns null but still advances position. Only Reset brings the
      // walk back to the start.
      ITreeItem result = (position <= hauptpunkte.Keys.Count() - 1) ? hauptpunkte.Keys.ElementAt(position) : null;
      position++;
      return result;
    }

    /// <summary>
    /// Because this is an iterator, a main item that is not in the map raises the dictionary's
    /// KeyNotFoundException on the first MoveNext, not at the call.
    /// </summary>
    public IEnumerator<ITreeItem> ChildrenFrom(ITreeItem mainItem)
    {
      foreach (var child in hauptpunkte[mainItem])
        yield return child;
    }

    protected virtual void OnBuildingTree()
    {
      EventHandler handler = BuildingTree;
      if (handler != null)
        handler(this, EventArgs.Empty);
    }

    protected virtual void OnBuiltTree()
    {
      EventHandler handler = BuiltTree;
      if (handler != null)
        handler(this, EventArgs.Empty);
    }
  }
}
