/*
 * Wraps one data row of an order table as a typed object. Each property reads its column through
 * GetValue. Each setter compares with the current value first, and only on a real change writes
 * through SetValue and raises a property-changed notification. The lock state Gesperrt is not
 * stored anywhere; it is computed from the lock date, so the setter for that date also notifies
 * Gesperrt.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;
using System;

namespace VELVORA.GEObüro.Auftrag.Models
{
  public class Auftrag : DataRowItem, IAuftragRow
  {
    public int Id => GetValue<int>("ID");
    public int? AuftragsartId
    {
      get => GetValue<int?>("#Auftragsart");
      set
      {
        // The early return skips both the write and the notification when nothing changes; for
        // nullable ints, null equals null, so assigning null to an empty column does nothing.
        if (AuftragsartId == value) return;
        SetValue("#Auftragsart", value);
        OnPropertyChanged(nameof(AuftragsartId));
      }
    }
    public string? Betreff
    {
      get => GetValue<string>("Betreff");
      set
      {
        // The comparison is ordinal and case-sensitive, so changing "abc" to "ABC" counts as a
        // change and is written.
        if (string.Equals(Betreff, value, StringComparison.Ordinal)) return;
        SetValue("Betreff", value);
        OnPropertyChanged(nameof(Betreff));
      }
    }
    public string? Lage
    {
      get => GetValue<string>("Lage");
      set
      {
        if (string.Equals(Lage, value, StringComparison.Ordinal)) return;
        SetValue("Lage", value);
        OnPropertyChanged(nameof(Lage));
      }
    }
    public string? Objekt
    {
      get => GetValue<string>("Objekt");
      set
      {
        if (string.Equals(Objekt, value, StringComparison.Ordinal)) return;
        SetValue("Objekt", value);
        OnPropertyChanged(nameof(Objekt));
      }
    }
    public int? VerantwortlicherMitarbeiterId
    {
      get => GetValue<int?>("#Mitarbeiter#verantwortlich");
      set
      {
        if (VerantwortlicherMitarbeiterId == value) return;
        SetValue("#Mitarbeiter#verantwortlich", value);
        OnPropertyChanged(nameof(VerantwortlicherMitarbeiterId));
      }
    }
    public double? Rechtswert
    {
      get => GetValue<double?>("Rechtswert");
      set
      {
        if (Rechtswert == value) return;
        SetValue("Rechtswert", value);
        OnPropertyChanged(nameof(Rechtswert));
      }
    }
    public double? Hochwert
    {
      get => GetValue<double?>("Hochwert");
      set
      {
        if (Hochwert == value) return;
        SetValue("Hochwert", value);
        OnPropertyChanged(nameof(Hochwert));
      }
    }
    /// <summary>
    /// The creation date and the client are read-only here; no setter writes these columns.
    /// </summary>
    public DateTime? AngelegtAm => GetValue<DateTime?>("AngelegtAm");
    public string? Auftraggeber => GetValue<string>("Auftraggeber");
    public int? StundensatzId
    {
      get => GetValue<int?>("#Stundensatz");
      set
      {
        if (StundensatzId == value) return;
        SetValue("#Stundensatz", value);
        OnPropertyChanged(nameof(StundensatzId));
      }
    }
    public DateTime? gesperrtSeit
    {
      get => GetValue<DateTime?>("gesperrt_seit");
      set
      {
        if (gesperrtSeit == value) return;
        SetValue("gesperrt_seit", value);
        // Gesperrt is derived from this date, so it is notified together with it; without this,
        // bound views would keep showing the old lock state.
        OnPropertyChanged(nameof(Gesperrt));
        OnPropertyChanged(nameof(gesperrtSeit));
      }
    }
    public int? AdressSchätzungId
    {
      get => GetValue<int?>("#Adresse#Schätzung");
      set
      {
        if (AdressSchätzungId == value) return;
        SetValue("#Adresse#Schätzung", value);
        OnPropertyChanged(nameof(AdressSchätzungId));
      }
    }
    public string? WMSName
    {
      get => GetValue<string>("WMSName");
      set
      {
        if (string.Equals(WMSName, value, StringComparison.Ordinal)) return;
        SetValue("WMSName", value);
        OnPropertyChanged(nameof(WMSName));
      }
    }
    /// <summary>
    /// True only when a lock date is set and lies strictly before the current local time. A future
    /// date leaves the order unlocked until that moment passes, and no change notification fires
    /// when it passes.
    /// </summary>
    public bool Gesperrt
    {
      get
      {
        if (gesperrtSeit.HasValue)
          return gesperrtSeit.Value < DateTime.Now;
        return false;
      }
    }
    public bool Archiviert => GetValue<bool>("Archiviert");

    /// <summary>
    /// Looks the column up by name in the row's table; an unknown name gives a null column, so
    /// reading ReadOnly throws.
    /// </summary>
    public bool IsReadOnly(string name) => Row.Table.Columns[name].ReadOnly;

    public Auftrag(System.Data.DataRow row) : base(row)
    {
    }

  }
}
