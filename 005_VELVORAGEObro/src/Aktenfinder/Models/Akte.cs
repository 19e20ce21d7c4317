/*
 * Wraps one result row of AkteQuery as a typed, change-notifying file record. Each property maps
 * to one column of the row. The setters skip the write and the PropertyChanged notification when
 * the value is unchanged.
 */
using VELVORA.Core.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.Aktenfinder.Models
{
  public class Akte : DataRowItem, IAkte
  {
    public Akte(DataRow row) : base(row)
    {
    }

    /// <summary>
    /// This value comes from lh1.ID in AkteQuery, so it is the ID of the matching storage history
    /// row, not the order ID. It is null when no matching history row exists.
    /// </summary>
    public int? Id
    {
      get { return GetValue<int?>("ID"); }
      set
      {
        // The early return means that assigning an equal value neither touches the row nor raises
        // PropertyChanged. The same rule holds for every setter below.
        if (Id == value)
          return;
        SetValue("ID", value);
        OnPropertyChanged(nameof(Id));
      }
    }

    public int? LagerortId
    {
      get { return GetValue<int?>("#Lagerort"); }
      set
      {
        if (LagerortId == value)
          return;
        SetValue("#Lagerort", value);
        OnPropertyChanged(nameof(LagerortId));
      }
    }

    /// <summary>
    /// This is read as a non-nullable int because the query selects GBAuftrag.ID, which is present
    /// on every row.
    /// </summary>
    public int AuftragId
    {
      get { return GetValue<int>("#Auftrag"); }
      set
      {
        if (AuftragId == value)
          return;
        SetValue("#Auftrag", value);
        OnPropertyChanged(nameof(AuftragId));
      }
    }

    /// <summary>
    /// Nullable properties such as this one map to columns that can be empty for an order.
    /// </summary>
    public int? ProjektId
    {
      get { return GetValue<int?>("#Projekt"); }
      set
      {
        if (ProjektId == value)
          return;
        SetValue("#Projekt", value);
        OnPropertyChanged(nameof(ProjektId));
      }
    }

    public int AuftragsartId
    {
      get { return GetValue<int>("#Auftragsart"); }
      set
      {
        if (AuftragsartId == value)
          return;
        SetValue("#Auftragsart", value);
        OnPropertyChanged(nameof(AuftragsartId));
      }
    }

    public string Objekt
    {
      get { return GetValue<string>("Objekt"); }
      set
      {
        if (Objekt == value)
          return;
        SetValue("Objekt", value);
        OnPropertyChanged(nameof(Objekt));
      }
    }

    public string Lage
    {
      get { return GetValue<string>("Lage"); }
      set
      {
        if (Lage == value)
          return;
        SetValue("Lage", value);
        OnPropertyChanged(nameof(Lage));
      }
    }

    /// <summary>
    /// Datum and Bemerkung also come from the matched history row, so they are null when no row
    /// matched.
    /// </summary>
    public DateTime? Datum
    {
      get { return GetValue<DateTime?>("Datum"); }
      set
      {
        if (Datum == value)
          return;
        SetValue("Datum", value);
        OnPropertyChanged(nameof(Datum));
      }
    }

    public string Bemerkung
    {
      get { return GetValue<string>("Bemerkung"); }
      set
      {
        if (Bemerkung == value)
          return;
        SetValue("Bemerkung", value);
        OnPropertyChanged(nameof(Bemerkung));
      }
    }

    /// <summary>
    /// This value, Flur and Flurstück come from the first cadastral row per order, chosen by lowest
    /// ID. They are exposed read-only.
    /// </summary>
    public int? GemarkungsId
    {
      get { return GetValue<int?>("#Gemarkung"); }
    }

    public string Flur
    {
      get { return GetValue<string>("Flur"); }
    }

    public string Flurstück
    {
      get { return GetValue<string>("Flurstück"); }
    }
  }
}
