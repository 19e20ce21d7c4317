using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Windows.Forms.Design;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
  public class AbrechnungsartLayoutSettingsControl<L, T> : AbrechnungsartLayoutControl where L : AbrechnungsartBerechnung where T : BaseSettings
  {
    // Felder, Konstruktoren, Eigenschaften

    protected T settings;

    public override object Settings
    {
      get
      {
        // The getter writes the base settings into the typed object first, so reading it always
        // returns the current values.
        this.settings.Settings = base.Settings;
        return this.settings;
      }
      set
      {
        // Values of another type are rejected with an info message and the old settings are kept.
        if (this.settings != value)
        {
          // Einstellungen prüfen
          if (value is T)
          {
            this.settings = (T)value;
            base.Settings = settings.Settings;
          }
          else
          {
            this.userCommunicator.Info("Benutzereinstellungen wiederherstellen", "Die Benutzereinstellungen konnten nicht vollständig wiederhergestellt werden.");
          }
        }
      }
    }

    public AbrechnungsartLayoutSettingsControl()
    {
      // T needs a public parameterless constructor.
      this.settings = Activator.CreateInstance<T>();
    }

    #region Private Methoden

    // Private Methoden

    /// <summary>
    /// Setzt direkt die Werte des Settings-Objekts.
    /// Diese Methode muss in den Kind-Leistungssteuerelementen genutzt werden um die Settings direkt beeinflussen zu können.
    /// </summary>
    protected void Assign<O>(Func<O> getSettingsWert, Action<O> setSettingsWertTo)
    {
      // prüfe ob der Wert null ist
      O value = getSettingsWert();
      // Null values are skipped, so missing settings never overwrite the current value.
      if (value != null)
        setSettingsWertTo(value);
    }
    #endregion

    #region Vom LeistungsartControl überschriebene Methoden

    // Überschriebene Methoden

    protected override void AssignSettingsForAddedAbrechnungsart()
    {
      base.AssignSettingsForAddedAbrechnungsart();
      // Runs after the base defaults, so typed settings take priority; does nothing when no
      // delegate is set.
      this.assignSettingsTo?.Invoke(Leistung);
    }
    #endregion

    protected Action<L> assignSettingsTo;

    /// <summary>
    /// Throws if the entry is not an L.
    /// </summary>
    public L Leistung => (L)this.Abrechnungsart;
  }
}
