/*
 * Lists billing-data entries for the order selected in a linked order box. The from subquery
 * unions the entries with offers and invoices that point at billing data, and tags each row with
 * an ART value and a sort key. skipItem hides offer and invoice rows from the items, and
 * addDisplaytableValue keeps only Ansatz rows in the display table. Requery first loads the
 * non-standard module short names for each entry, and initItem appends them to the item's name.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxRechnungsdaten : GBComboBox
	{
    public override string Typ { get => "Abrechnungsmodule"; set => base.Typ = value; }
    private GBComboBoxAuftrag auftragCombobox;
    /// <summary>
    /// The setter moves the SelectedIndexChanged handler from the old box to the new one, so a
    /// single box drives SetFilter; in design mode the reference is stored without wiring.
    /// </summary>
    public GBComboBoxAuftrag AuftragCombobox
    {
      get => auftragCombobox; set
      {
        if (!Designer.DesignMode)
        {
          if (auftragCombobox != null)
            auftragCombobox.SelectedIndexChanged -= auftragCombobox_SelectedIndexChanged;
        }
        auftragCombobox = value;
        if (!Designer.DesignMode)
        {
          if (auftragCombobox != null)
            auftragCombobox.SelectedIndexChanged += auftragCombobox_SelectedIndexChanged;
        }
      }
    }

    /// <summary>
    /// Holds ID and Kurzname pairs filled by Requery; one billing-data entry can have several rows,
    /// one per module.
    /// </summary>
    private readonly DataTable tableKostenordnungen = new DataTable();
    public GBComboBoxRechnungsdaten()
		{
			if (Designer.DesignMode) return;

      comboItemClass = typeof(RechnungsdatenComboItem);
			what = "ID, Name, _Ansatznr, #auftrag, Art, NummerID";
			// The placeholders {0}, {1} and {2} receive the ART values below. Offer rows get
			// 1000000 and invoice rows 1000001 as _Ansatznr. In those rows, ID is the billing-data
			// ID and NummerID holds the offer or invoice ID.
			from = @"
(SELECT 
ID, 
Ansatznr _Ansatznr, 
(Cast(Ansatznr as varchar) + ' ' + ISNULL(Ansatzname,'') + Char(9) + ISNULL(CONVERT( char(11),geändert_am,104),'') + Char(9)) AS Name, 
#auftrag,
{0} Art,
-1 NummerID
FROM GBRechnungsdaten

union
select #Rechnungsdaten, 1000000 , 'A' + Cast(Nummer as varchar), #auftrag, {1}, ID
from gbangebot
union
select distinct #Rechnungsdaten, 1000001, 'R' +  Cast(Nummer as varchar) , gbrechnung.#auftrag, {2}, gbrechnung.ID
from gbrechnung
inner join gbvorgang on #Vorgang = gbrechnung.#vorgang and #Vorgangsart in (2,3,4)
where #Rechnungsdaten is not null AND gbrechnung.ID NOT IN (select #RECHNUNG from GBBUCHUNG where (#Buchungsart in (-3, -1) or Buchen = 0) and #RECHNUNG is not null) 
) as rechnungsansatz";
			from = string.Format(from,
        (int)RechnungsdatenComboItem.ART.Ansatz,
        (int)RechnungsdatenComboItem.ART.Angebot, 
        (int)RechnungsdatenComboItem.ART.Rechnung);


      where = "#auftrag is null";
			// Sorting by _Ansatznr puts offer and invoice rows, keyed 1000000 and 1000001, after
			// entries numbered below those values; until an order is chosen, where admits only
			// rows without an order.
			_order = "_Ansatznr";

      // An empty context menu is assigned, so right-clicking shows no entries.
      ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
    }

    private void auftragCombobox_SelectedIndexChanged(object sender, EventArgs e)
    {
      SetFilter();
    }

    protected override bool skipItem(ComboItem nextItem, ComboItem currentItem)
    {
      // Angebot and Rechnung rows are skipped in addition to whatever the base skips, so only
      // Ansatz rows become items.
      return base.skipItem(nextItem, currentItem) || (int)(((RechnungsdatenComboItem)nextItem).Art) != (int)RechnungsdatenComboItem.ART.Ansatz;
    }

    public void SetFilter()
    {
      // Requires AuftragCombobox to be set. A non-int selection, such as no selection, falls back
      // to rows without an order.
      object auftragId = AuftragCombobox.SelectedValue;
      if (auftragId is int)
        where = "#auftrag = " + auftragId;
      else
        where = "#auftrag is null";
      Requery();
    }

    protected override string FinalizeSelect(string select)
    {
      // The outer select names a row column, so the select passed in must provide a column of that
      // name.
      return $@"
SELECT ID, Name, _Ansatznr, #auftrag, Art, NummerID, row
FROM ({select}) a";
    }

    public override void Requery()
    {
      // Read before base.Requery, whose initItem names the items from this table.
      // where is appended without a prefix, so its columns must resolve in this join; "#auftrag =
      // 5" relies on GBRechnungsdaten.#auftrag.
      string sqlKostenordnungen = $@"select GBRechnungsdaten.ID, GBRechnungsmodul.Kurzname
from GBRechnungsdaten
left outer join GBRechnungsdatenArtikelstamm on GBRechnungsdaten.ID = GBRechnungsdatenArtikelstamm.#Rechnungsdaten
left outer join GBArtikelstamm on GBRechnungsdatenArtikelstamm.#Artikelstamm = GBArtikelstamm.ID
left outer join GBRechnungsmodul on GBArtikelstamm.#Rechnungsmodul = GBRechnungsmodul.ID
where GBRechnungsmodul.Kurzname <> 'Standard' AND " + where;
      using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sqlKostenordnungen))
      {
        // Cleared before Fill, so module names from a previous order do not remain.
        tableKostenordnungen.Clear();
        adapter.Fill(tableKostenordnungen);
      }

      base.Requery();
    }

    public override void initItem(ComboItem item)
    {
      // base.initItem is not called here, and when no module names were loaded the items keep
      // their SQL names.
      if (tableKostenordnungen.Rows.Count > 0)
        SetName((RechnungsdatenComboItem)item);
    }

    protected override void addDisplaytableValue(OleDbDataReader r)
    {
      // Only rows whose Art equals the int 0, which is ART.Ansatz, reach the display table.
      if (r["Art"].Equals(0))
        base.addDisplaytableValue(r);
    }

    private void SetName(RechnungsdatenComboItem item)
    {
      // The item value is the billing-data ID, and every matching row contributes its Kurzname,
      // with duplicates removed. For example, rows (5, K1), (5, K2) and (5, K1) append "K1, K2" to
      // entry 5; the tab at the end of the SQL-built name separates the two parts.
      string Ordnungsnummer = ((int)item.Wert).ToString();
      string joinedKostenordnungGroup = string.Join(", ",
        tableKostenordnungen?.Select(string.Format("ID={0}", Ordnungsnummer))
        .Select(r => r["Kurzname"].ToString()).Distinct()
        );
      if (!string.IsNullOrEmpty(joinedKostenordnungGroup))
        item.SetName(item.Name + joinedKostenordnungGroup);
    }

    public class RechnungsdatenComboItem : ImageCombobox.ImageComboItem
    {
      public enum ART
      {
        Ansatz, Angebot, Rechnung
      }
      public ART Art { get; private set; }
      public int NummerID { get; private set; }

      /// <summary>
      /// Used when an item is built from a name and value; Art keeps its default, Ansatz (0), and
      /// NummerID stays 0.
      /// </summary>
      public RechnungsdatenComboItem(string name, object wert) : base(name, wert)
      {
      }

      public void SetName(string name)
      {
        this.name = name;
      }

      /// <summary>
      /// Art is unboxed directly to the enum, so the column must arrive as an int.
      /// </summary>
      public RechnungsdatenComboItem(OleDbDataReader dr) : base(dr)
      {
        Art = (ART)dr["Art"];
        NummerID = (int)dr["NummerID"];
      }
    }
  }
}
