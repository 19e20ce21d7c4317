/*
 * Lists the article entries attached to the billing-data entry selected in a linked
 * GBComboBoxRechnungsdaten. The constructor wraps the inherited article query as subquery a, joins
 * it to GBRechnungsdatenartikelstamm so an entry's own name overrides the article name, and starts
 * with a where that matches ID -1. Each selection change calls SetFilter, which rebuilds where
 * from the selection, RechnungsmodulID, GuidFilter and AusserParagraph, then requeries.
 */
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxRechnungsdatenArtikelstamm : ArtikelCombobox
	{
    private GBComboBoxRechnungsdaten comboBoxRechnungsdaten;

    [DefaultValue(null)]
    public string GuidFilter { get; set; }
    [DefaultValue(null)]
    public string AusserParagraph { get; set; }
    public GBComboBoxRechnungsdaten ComboBoxRechnungsdaten
    {
      get => comboBoxRechnungsdaten; set
      {
        // In design mode the assignment is ignored, so the property stays null there.
        if (Designer.DesignMode) return;
        if (comboBoxRechnungsdaten != null)
          comboBoxRechnungsdaten.SelectedIndexChanged -= auftragCombobox_SelectedIndexChanged;
        comboBoxRechnungsdaten = value;
        if (comboBoxRechnungsdaten != null)
          comboBoxRechnungsdaten.SelectedIndexChanged += auftragCombobox_SelectedIndexChanged;
      }
    }

    public GBComboBoxRechnungsdatenArtikelstamm()
    {
      if (Designer.DesignMode) return;
      comboItemClass = typeof(RechnungsdatenArtikelstammComboItem);
      // Exposes the article ID as #Artikelstamm and renames its Name to Name1, so the outer select
      // can join on that ID and build its own Name; both replacements depend on the exact text of
      // the inherited from.
      from = from.Replace(" GBArtikelstamm.ID", " GBArtikelstamm.ID #Artikelstamm").Replace("as Name", "as Name1");
      from = $@"
(SELECT GBRechnungsdatenartikelstamm.ID
, ISNULL(GBRechnungsdatenartikelstamm.Name, a.Name1) Name
,#Rechnungsdaten, Einzelpreis
,a.* 
FROM GBRechnungsdatenartikelstamm 
INNER JOIN {from} ON a.#Artikelstamm=GBRechnungsdatenartikelstamm.#Artikelstamm) b";
      where = "ID= -1"; //von Haus aus keine Einträge
    }
    private void auftragCombobox_SelectedIndexChanged(object sender, EventArgs e)
    {
      SetFilter();
    }

    public void SetFilter()
    {
      if (Designer.DesignMode) return;

      // ComboBoxRechnungsdaten must be assigned before this runs.
      object rechnungsdatenId = ComboBoxRechnungsdaten.SelectedValue;
      if (rechnungsdatenId is int)
        where = "#Rechnungsdaten = " + rechnungsdatenId + " AND #Rechnungsmodul=" + RechnungsmodulID;
      else
        where = "ID=-1";

      if (GuidFilter != null)
      {
        // A comma-separated GuidFilter goes into the IN list as given, so its values must already
        // be quoted; a single value is quoted here, with inner quotes doubled.
        if (GuidFilter.Contains(","))
          where += $@" AND Guid in ({GuidFilter})";
        else
          where += $@" AND Guid='{GuidFilter.Replace("'", "''")}'";
      }

      // Each comma-separated prefix adds a not like clause. For example, "1,5" excludes paragraphs
      // starting with 1 or 5, which also excludes 10.
      if (AusserParagraph != null)
        foreach (string para in AusserParagraph.Split(new char[] { ',' }))
          where += $@" AND Paragraph not like '{para.Replace("'", "''")}%'";
      Requery();
    }
    public class RechnungsdatenArtikelstammComboItem : ArtikelstammComboItem
    {
      public readonly decimal Einzelpreis;

      public RechnungsdatenArtikelstammComboItem(OleDbDataReader dr) : base(dr)
      {
        // The direct cast needs a non-null decimal Einzelpreis.
        Einzelpreis = (decimal)dr["Einzelpreis"];
      }
    }
	}
}
