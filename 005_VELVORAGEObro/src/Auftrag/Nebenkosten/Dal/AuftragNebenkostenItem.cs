/*
 * Typed wrapper around one row of the cost table. Properties map to columns; setters skip
 * unchanged values, write through SetValue and raise property-changed. Changing the billed flag
 * also clears the invoice data item link. Rechnungsdaten and Artikelstamm have no setters; they
 * are filled from the table that AuftragNebenkostenQuery left-joins.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Auftrag.Nebenkosten.Contracts;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Auftrag.Nebenkosten.Dal
{
  public class AuftragNebenkostenItem : DataRowItem, IAuftragNebenkostenItem
  {
    public int Id => GetValue<int>("ID");
    public DateTime Datum
    {
      get => GetValue<DateTime>("Datum");
      set
      {
        // DateTime.Equals compares ticks only, so a value that differs only in Kind is not
        // written.
        if (DateTime.Equals(Datum, value)) return;
        SetValue("Datum", value);
        OnPropertyChanged(nameof(Datum));
      }
    }
    public bool Abgerechnet
    {
      get => GetValue<bool>("abgerechnet");
      set
      {
        if (Abgerechnet == value) return;
        SetValue("abgerechnet", value);
        // The link is cleared before Abgerechnet is notified, so listeners on Abgerechnet already
        // see the cleared RechnungsdatenArtikelstamm.
        OnAbgerechnetChanged();
        OnPropertyChanged(nameof(Abgerechnet));
      }
    }
    [Column("#Nebenkostenart")]
    public int Nebenkostenart
    {
      get => GetValue<int>("#Nebenkostenart");
      set
      {
        if (Nebenkostenart == value) return;
        SetValue("#Nebenkostenart", value);
        OnPropertyChanged(nameof(Nebenkostenart));
      }
    }
    [Column("#Abrechnungsart")]
    public int Abrechnungsart
    {
      get => GetValue<int>("#Abrechnungsart");
      set
      {
        if (Abrechnungsart == value) return;

        SetValue("#Abrechnungsart", value);

        OnPropertyChanged(nameof(Abrechnungsart));
      }
    }
    [Column("#Auftrag")]
    public int Auftrag
    {
      get => GetValue<int>("#Auftrag");
      set
      {
        if (Auftrag == value) return;

        SetValue("#Auftrag", value);

        OnPropertyChanged(nameof(Auftrag));
      }
    }
    public float? Anzahl
    {
      get => GetValue<float?>("Anzahl");
      set
      {
        // Nullable.Equals treats two nulls as equal and null against a value as different.
        if (Nullable.Equals(Anzahl, value)) return;
        SetValue("Anzahl", value);
        OnPropertyChanged(nameof(Anzahl));
      }
    }
    public decimal Betrag
    {
      get => GetValue<decimal>("Betrag");
      set
      {
        // Decimal equality ignores scale, so replacing 1.0 with 1.00 does not write.
        if (decimal.Equals(Betrag, value)) return;
        SetValue("Betrag", value);
        OnPropertyChanged(nameof(Betrag));
      }
    }
    public string? Text
    {
      get => GetValue<string>("Text");
      set
      {
        if (string.Equals(Text, value, StringComparison.Ordinal)) return;
        SetValue("Text", value);
        OnPropertyChanged(nameof(Text));
      }
    }
    [Column("#Vorgang")]
    public int? Vorgang
    {
      get => GetValue<int?>("#Vorgang");
      set
      {
        if (Vorgang == value) return;
        SetValue("#Vorgang", value);
        OnPropertyChanged(nameof(Vorgang));
      }
    }
    [Column("_RechnungsdatenArtikelstamm")]
    public int? RechnungsdatenArtikelstamm
    {
      get => GetValue<int?>("_RechnungsdatenArtikelstamm");
      set
      {
        if (RechnungsdatenArtikelstamm == value) return;
        SetValue("_RechnungsdatenArtikelstamm", value);
        OnPropertyChanged(nameof(RechnungsdatenArtikelstamm));
      }
    }
    [Column("#Rechnungsdaten")]
    public int? Rechnungsdaten => GetValue<int?>("#Rechnungsdaten");
    [Column("#Artikelstamm")]
    public int? Artikelstamm => GetValue<int?>("#Artikelstamm");

    /// <summary>
    /// Goes through the property, so its own equality check applies: nothing happens when the link
    /// is already null, otherwise it notifies RechnungsdatenArtikelstamm.
    /// </summary>
    private void OnAbgerechnetChanged() => RechnungsdatenArtikelstamm = null;

    public AuftragNebenkostenItem(System.Data.DataRow? row) : base(row) { }
  }
}
