/*
 * Lists billing modules from GBRechnungsmodul and narrows them with filter strings produced by an
 * AbrechnungsmodulFilter. The constructor sets up the query, loads the database modules into
 * dbModule and applies the active-module filter. AktiverFilter and the public SetKO methods all
 * end in SetFilter, which assigns Filter while keeping the current selection. CurrAbrechnungsmodul
 * maps the selected ID back to a module object, and initItem gives items an image looked up by
 * class name in modulHash.
 */
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using System.Collections;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxAbrechnungsmodul : GBComboBox
	{
    public enum FilterTyp { Keiner, Ohne_Standard, Ohne_KO }
    private AbrechnungsmodulFilter abrechnungdModulFilter;
    private IAbrechnungsmodul[] dbModule;

    public override string Typ
    {
      get => "Rechnungsmodul";
      set => base.Typ = value;
    }

    /// <summary>
    /// Keyed by the _Klassenname read into each AbrechnungsmodulItem; initItem sets an image index
    /// only for names present as keys.
    /// </summary>
    protected Hashtable modulHash = new Hashtable();

    private FilterTyp aktiverFilter = FilterTyp.Keiner;
    [DefaultValue(FilterTyp.Keiner)]
    public FilterTyp AktiverFilter
    {
      get => aktiverFilter;
      set
      {
        // Assigning the current value again returns here, so no filter is reapplied.
        if (aktiverFilter == value) return;
        aktiverFilter = value;
        // In design mode the value is stored but no query filter is applied.
        if (Designer.DesignMode) return;
        switch (aktiverFilter)
        {
          case FilterTyp.Keiner:
            SetFilterAktiveModule();
            break;
          case FilterTyp.Ohne_Standard:
            SetKOFilterOhneStandard();
            break;
          case FilterTyp.Ohne_KO:
            SetKOFilter(-1);
            break;
          default:
            break;
        }
      }
    }

    [DefaultValue(false)]
    public bool AnzeigeFilterAktiv { get; set; }
    /// <summary>
    /// Returns null when the selected value is not an int or no loaded module has that ID; dbModule
    /// is searched in order.
    /// </summary>
    public IAbrechnungsmodul CurrAbrechnungsmodul
    {
      get
      {
        IAbrechnungsmodul modul = null;
        object val = SelectedValue;
        if (val is int)
          foreach (IAbrechnungsmodul dbModul in dbModule)
            if (dbModul.ID == (int)val)
            {
              modul = dbModul;
              break;
            }

        return modul;
      }
    }

    public GBComboBoxAbrechnungsmodul() : base()
		{
			// At design time the constructor returns before changing the base query setup.
			if (GEObüroMain.DesignTime) return;

      what += ", _Klassenname";
      from = $"GBRechnungsmodul";
      // Without the BSLV licence, modules whose class name ends in LVAbrechnungsmodul are hidden,
      // except the one named PAUSCHAL.
      if (!Designer.DesignMode && !GEObüroMain.LizenzManager.Module.BSLV)
      {
        where = "(ID IN (SELECT ID from GBRechnungsmodul WHERE NAME like 'PAUSCHAL') OR _Klassenname not like '%LVAbrechnungsmodul')";
      }
      comboItemClass = typeof(AbrechnungsmodulItem);
      sqlActive = true;
      HideContextMenuCopy = true;
			HideContextMenuPaste = true;
			// With the short-name setting, Name becomes Kurzname, a tab, a space and Name; what is
			// rebuilt in full here, which discards the earlier appended _Klassenname, so that
			// column is listed again.
			if (GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBRechnungsmodul"))
      {
				displayName = "Kurzname+Char(9)+' '+Name";
				what = "ID," + displayName + " as Name,_Klassenname";
				_order = "Kurzname";
      }

      abrechnungdModulFilter = new AbrechnungsmodulFilter();
      // Loaded once per control instance; CurrAbrechnungsmodul searches this array.
      dbModule = Abrechnungsmodul.CreateDBAbrechnungsmodule();
      SetFilterAktiveModule();
    }

    public void SetKOFilterOhneStandard()
    {
      SetFilter(abrechnungdModulFilter.FilterAktiveModuleOhneStandard);
    }

    /// <summary>
    /// ausnahmeKOID lets one extra module through beside the ohne-KO filter; for example, 7 gives
    /// "ID =7 OR " followed by that filter.
    /// </summary>
    public void SetKOFilter(int ausnahmeKOID)
    {
      SetFilter($"ID ={ausnahmeKOID} OR {abrechnungdModulFilter.FilterAktiveModuleOhneKO}");
    }

    public void SetFilterAktiveModule()
    {
      SetFilter(abrechnungdModulFilter.FilterAktiveModule);
    }

    /// <summary>
    /// The selected value is read before Filter changes and assigned back afterwards, so the
    /// selection is restored after the list is refiltered; with AnzeigeFilterAktiv, the display
    /// filter from the settings is appended directly to the text.
    /// </summary>
    private void SetFilter(string filter)
    {
      object val = SelectedValue;
      if (AnzeigeFilterAktiv)
        filter += abrechnungdModulFilter.GetFilter(GEObüroMain.GBEinstellungen.ModulFilterAnzeige);
      Filter = filter;
      SelectedValue = val;
    }

    /// <summary>
    /// Runs the base setup first; only AbrechnungsmodulItem entries whose class name is in
    /// modulHash get an image index.
    /// </summary>
    public override void initItem(ComboItem item)
    {
      base.initItem(item);
      AbrechnungsmodulItem er = item as AbrechnungsmodulItem;
      if (er != null && modulHash.ContainsKey(er.KlassenName))
        er.ImageIndex = (int)modulHash[er.KlassenName];
    }

    public class AbrechnungsmodulItem : ImageCombobox.ImageComboItem
    {
      public readonly string KlassenName;
      public AbrechnungsmodulItem(OleDbDataReader dr) : base(dr)
      {
        // The as cast yields null when the class name is DBNull.
        KlassenName = dr["_Klassenname"] as string;
      }
    }
	}
}
