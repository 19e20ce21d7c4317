/*
 * Lists activity types of type Tätigkeitsart. SetWhere builds where from up to three conditions
 * joined by AND: team-only, excluding types forbidden for a given order's order type, and
 * unprotected unless the user holds that right. Changing either filter property rebuilds where and
 * requeries. The static helpers read forbidden activity-type IDs from GBAuftragsartTätigkeitsart.
 */
using VELVORA.Core.Data;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxTätigkeitsart : GBComboBoxUniversal
	{
		protected bool truppFilterAktiv = false;
    private int? auftragsIdFilter;

    [DefaultValue(false)]
		public bool TruppFilterAktiv
		{
			get => truppFilterAktiv;
			set
			{
				// The field is set before the design-mode check, so values set in the designer are
				// kept.
				truppFilterAktiv = value;
				if (Designer.DesignMode) return;      
        SetWhere();
        Requery();
			}
		}

    public int? AuftragsIdFilter
    {
      get => auftragsIdFilter;
      set
      {
        auftragsIdFilter = value;
        if (Designer.DesignMode) return;
        SetWhere();
        Requery();
      }
    }


		public GBComboBoxTätigkeitsart() : base("Tätigkeitsart")
		{
			if (Designer.DesignMode) return;
      SetWhere();
    }

    /// <summary>
    /// Virtual so subclasses can change the conditions; it is called from the constructor and from
    /// both property setters.
    /// </summary>
    protected virtual void SetWhere()
    {
      ConditionBuilder conditions = new ConditionBuilder();

      if (TruppFilterAktiv) conditions.AddBedingung("Trupp=1");
      if (AuftragsIdFilter.HasValue)
      {
        // Queries the database each time where is built; an empty result adds no condition, which
        // avoids an empty IN list.
        int[] forbbidenTaetigkeitsartenForAuftrag = GetForbiddenTätigkeitsartenForAuftrag(AuftragsIdFilter.Value);
        if (forbbidenTaetigkeitsartenForAuftrag.Length > 0) conditions.AddBedingung("ID not in (" + string.Join(",", forbbidenTaetigkeitsartenForAuftrag) + ")");
      }

			if (!GEObüroMain.meineRechte.Geschützte_Tätigkeiten) 
				conditions.AddBedingung("geschützt=0");

			where = conditions.ToConditionWithAND();
    }

    /// <summary>
    /// Forbidden types come from the order's Auftragsart. For example, an order of type 3 yields
    /// every #Tätigkeitsart linked to type 3, and an unknown order ID yields an empty array.
    /// </summary>
    public static int[] GetForbiddenTätigkeitsartenForAuftrag(int auftragsId)
    {
      return GetTätigkeitsart(string.Format(
      @"
select #Tätigkeitsart
from GBAuftrag
inner join GBAuftragsartTätigkeitsart on GBAuftragsartTätigkeitsart.#Auftragsart = GBAuftrag.#Auftragsart
where GBAuftrag.ID= {0}", auftragsId));
    }

    public static int[] GetForbiddenTätigkeitsartenFor(int auftragsartId)
    {
      return GetTätigkeitsart(string.Format(
      @"
select #Tätigkeitsart
from GBAuftragsartTätigkeitsart 
where GBAuftragsartTätigkeitsart.#Auftragsart= {0}", auftragsartId));
    }

    private static int[] GetTätigkeitsart(string sql)
    {
      DataTable tabelle = new DataTable();
      using (OleDbDataAdapter adapter = DataBase.CreateDataAdapter(sql))
      {
        adapter.Fill(tabelle);
      }

      return tabelle.Select().Select(o => (int)o["#Tätigkeitsart"]).ToArray();
    }

  }
}
