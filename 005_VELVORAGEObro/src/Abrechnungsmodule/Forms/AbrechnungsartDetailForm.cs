/*
 * Shows a modal dialog for editing one calculation through AbrechnungsartDetailControl.
 * ShowDialog(added, berechnung, ...) selects the calculation, can load default values, and
 * detaches the control's events while the dialog runs. The three buttons are told apart by
 * DialogResult: OK accepts the changes while closing, Cancel rejects them after closing, and Retry
 * (Accept) cancels the close, saves and accepts, then requeries so the dialog stays open. The
 * hosted control's settings are kept by a separate settings controller, created whenever a control
 * is added and tied into the form's own save and restore.
 */
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Initializer;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using System;
using System.Data;
using System.Windows.Forms;
using SettingsController = VELVORA.Core.Forms.Settings.SettingsController;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
  public partial class AbrechnungsartDetailForm : GBForm
  {
    // Private Membervariablen
    private ISettingsController  abrechnungsartControlSettings;
    /// <summary>
    /// Re-entrancy flag used only by DoIfNotInAction.
    /// </summary>
    private bool inAction = false;
    private readonly ReturnTabTranslation returnTabTranslationInitializer = new ReturnTabTranslation();

    private delegate void Procedure();

    /// <summary>
    /// Raised from AcceptChanges through OnAbrechnungsartChanged.
    /// </summary>
    public event EventHandler AbrechnungsartChanged;

    // Öffentliche Ableitungen
    public AbrechnungsartDetailControl AbrechnungsartDetailControl
    {
      get
      {
        return this.artikelDetailControl;
      }
    }

    public ISettingsController AbrechnungsartSettingsController
    {
      get
      {
        return this.abrechnungsartControlSettings;
      }
    }

    // Konstruktor beim Erstellen einer neuen Leistung
    public AbrechnungsartDetailForm()
    {
      InitializeComponent();

      SetModal();

      this.buttonSaveFormat.Visible = GEObüroMain.LizenzManager.Module.KOMASTER;
      // Every time the detail control adds a new calculation control, the previous settings
      // controller is replaced, or set to null if there is no control, and the focus manager is
      // initialised again.
      this.AbrechnungsartDetailControl.AbrechnungsartControlAdded += delegate
      {
        // Settings are stored under the control's Name, so controls with the same name share
        // stored settings.
        this.abrechnungsartControlSettings = (object)this.artikelDetailControl.AbrechnungsartControl != null ? this.CreateControlSettingsController(this.artikelDetailControl.AbrechnungsartControl, this.artikelDetailControl.AbrechnungsartControl.Name) : (ISettingsController)null;
        this.focusManager.Init();
      };
      // This handler carries out the Accept (Retry) path before OnFormClosing checks for OK.
      this.FormClosing += new FormClosingEventHandler(AbrechnungsartDetailForm_FormClosing);
      this.HelpUri.CustomHelpUri += HelpUri_CustomHelpUri;
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // When the translator handles Return, true stops further key processing.
      if (returnTabTranslationInitializer.ProcessingReturnCmdKey(ref msg, keyData, this)) return true;

      return base.ProcessCmdKey(ref msg, keyData);
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      
      // Beim Speichern der GBForm-Einstellungen auch die Einstellungen des Leistungssteuerelements speichern.
      SettingsController.Saving += (sender, _) =>
      {
        abrechnungsartControlSettings?.MakePersistent();
      };

      // Auch bei Wiederherstellung der GBForm-Einstellungen die Einstellungen des Leistungssteuerelements wiederherstellen.
      SettingsController.Restored += (_, __) =>
      {
        abrechnungsartControlSettings?.Restore();
      };

      // Beim Anzeigen des Formulars auch die letzten Einstellungen des Leistungssteuerelements wiederherstellen.
      abrechnungsartControlSettings?.Restore();

      // Dock panel visibility is set only after the restore, which can change settings.
      this.AbrechnungsartDetailControl.SetDockPanelVisibility();

      _ = new MinimumWidthInitializer(this);
    }

    protected override ISettingItemGenerator GetGenerator()
    {
      ISettingItemGenerator generator = base.GetGenerator();

      // Der Generator der GBForm sollte das Steuerelement für Leistungseinstellungen
      // sowie das Eigenschaftsraster ausschließen, da diese separat gespeichert werden.
      generator.ExceptControls.Add(this.AbrechnungsartDetailControl.AbrechnungsartControlContainer);
      generator.ExceptControls.Add(this.AbrechnungsartDetailControl.PropertyGridControlDetails);

      return generator;
    }

    public void RefreshNebenkostenTable(DataTable sourceTable)
    {
      RefreshRechnungsdatenTables(AbrechnungsartDetailControl.NebenkostenTableHelper, sourceTable);
    }

    public void RefreshStundenTable(DataTable sourceTable)
    {
      RefreshRechnungsdatenTables(AbrechnungsartDetailControl.StundenTableHelper, sourceTable);
    }

    private void RefreshRechnungsdatenTables(RechnungsdatenTableHelper helper, DataTable sourceTable)
    {
      helper.RefreshTable(sourceTable);
    }

    // Abrechnungsart setzen
    private void SetAbrechnung(AbrechnungsartBerechnung art)
    {
      // If an abrechnungsart is selected with already changed values, this is a messagebox to confirm to cancel the changes
      if (this.artikelDetailControl.CurrentBerechnung != null && this.artikelDetailControl.CurrentBerechnung != art)
      {
        // If the user declines, the method returns and the current calculation stays selected. If
        // the user agrees, RejectChanges removes it first, but only when it was newly added.
        if (!CoreFactory.CreateUserCommunicator(this).Question(ml.ml_string(1643, "Zeile"), ml.ml_string(2786, "Sie bearbeiten gerade eine Abrechnungsart. Sollen die Änderungen verworfen werden?"), true, null))
          return;
        RejectChanges();
      }
      this.artikelDetailControl.SetAbrechnung(art);
    }

    private ISettingsController CreateControlSettingsController(AbrechnungsartControl control, string name)
    {
      BenutzerEinstellungen benutzerEinstellungen = new BenutzerEinstellungen(GBDB.Instance, GBForm.UserID);
      BinarySettingsStore settingsStore = new BinarySettingsStore(name, benutzerEinstellungen);
      // The store is named after the control and keyed to the current user in the database.
      SettingsController settingsController = new SettingsController(new ControlSettingItemGenerator(control), settingsStore, WaitView.WaitController, new HashtableContainerConverter(), CoreFactory.CreateUserCommunicatorLazy());
      // Restored handlers run in the order they were added, so the hosted control applies its
      // settings before the detail control does. For layout controls this is where non-empty
      // groups are expanded.
      settingsController.Restored += (_, __) => control.OnSettingsSet();
      settingsController.Restored += (_, __) => this.artikelDetailControl.OnSettingsSet();
      return settingsController;
    }

    private void HelpUri_CustomHelpUri(object sender, HelpUriEventArgs e)
    {
      string url = e.Uri;

      // Enthält die Url einen Anker, ist dieser für die Identifizierung der Hilfe zu entfernen.
      // Wird kein Anker angegeben, wird angenommen, dass die im Steuerelement dynamisch definierte Url geladen werden soll.
      int p = url.IndexOf("#");
      // For example, "...htm#Flaeche" gives "AbrechnungsBerechnungs\Flaeche.htm". Without '#', the
      // short name of the current calculation's module is used, which needs CurrentBerechnung to
      // be set.
      string fileName = p == -1 ? artikelDetailControl.CurrentBerechnung.Abrechnungsmodul.Kurzname : url.Substring(p + 1);
      e.Uri = $"AbrechnungsBerechnungs\\{fileName}.htm";
    }

    // Dialog Leistungsdetails
    public DialogResult ShowDialog(bool added, AbrechnungsartBerechnung berechnung, bool forceLoadDefaultValues)
    {
      DialogResult dialogresult = DialogResult.Cancel;

      try
      {
        // The Added flag must be set before SetAbrechnung, because RejectChanges relies on it when
        // the user discards earlier edits.
        this.artikelDetailControl.AbrechnungsartAdded = added;

        SetAbrechnung(berechnung);

        // Reuses CurrentBerechnung, which SetAbrechnung has just set, through the newly created
        // control.
        TryLoadDefaultValuesIntoControl(added, forceLoadDefaultValues);

        Text = string.Format(ml.ml_string(4350, "{0} {1} - Leistungsdetails"), this.AbrechnungsartDetailControl.CurrentBerechnung.Paragraph, this.AbrechnungsartDetailControl.CurrentBerechnung.Name);
        Icon = this.artikelDetailControl.CurrentBerechnungIcon;

        this.focusManager.Init();

        // Events stay detached while the modal loop runs. The finally block re-attaches them even
        // when the call is cancelled or fails.
        AbrechnungsartDetailControl.RemoveEvents();

        dialogresult = ShowDialog();
      }
      catch (OperationCanceledException)
      {
        // The finally block still runs before this Cancel is returned.
        return DialogResult.Cancel;
      }
      finally
      {
        AbrechnungsartDetailControl.AddEvents();

        this.artikelDetailControl.Refresh();
        // Handles pending window messages so that the refresh is painted before the caller
        // continues.
        Application.DoEvents();
      }

      return dialogresult;
    }

    public void TryLoadDefaultValuesIntoControl(bool added, bool loadDefaultValues)
    {
      // The non-short-circuit & evaluates both flags. Defaults are loaded only for an existing
      // calculation, and only when this is requested.
      if (!added & loadDefaultValues)
        this.AbrechnungsartDetailControl.AbrechnungsartControl.LoadInitDataIntoControl();
    }

    private void setButtonColor()
    {
      // Red means the current output format differs from the default, which tells the user there
      // is a format to save.
      buttonSaveFormat.BackColor = artikelDetailControl.SelectedAbrechnung.AusgabeFormat != artikelDetailControl.SelectedAbrechnung.DefaultFormat ? System.Drawing.Color.Red : System.Drawing.SystemColors.Control;
    }

    private void artikelDetailControl_SelectedAbrechnungChanged(object sender, EventArgs e)
    {
      setButtonColor();
    }

    public void AcceptChanges()
    {
      artikelDetailControl.AcceptChanges();
      // Clearing the flag keeps a later RejectChanges from removing the calculation that was just
      // accepted.
      artikelDetailControl.AbrechnungsartAdded = false;

      OnAbrechnungsartChanged();
    }

    public void RejectChanges()
    {
      // Only a newly added calculation is removed. For an existing one nothing is undone here.
      if (this.artikelDetailControl.AbrechnungsartAdded)
        GBAbrechnungsmodule.Instance.AbrechnungsartenListe.AbrechnungsHelper.RemoveAbrechnungsartBerechnung(this.artikelDetailControl.CurrentBerechnungOriginal, true);
    }

    protected void OnAbrechnungsartChanged()
    {
      this.AbrechnungsartChanged?.Invoke(this, EventArgs.Empty);
    }

    public void TransferRows(DataTable srcTable, DataTable destTable)
    {
      this.artikelDetailControl.TransferRows(srcTable, destTable);
    }

    public void FocusDockpanelFormat(AbrechnungsartBerechnung berechnung)
    {
      artikelDetailControl.ActivateDockPanelFormat(berechnung);
    }

    public void FocusDockpanelText(AbrechnungsartBerechnung berechnung)
    {
      artikelDetailControl.ActivateDockPanelText(berechnung);
    }

    public void FocusDockpanelNebenkosten()
    {
      artikelDetailControl.ActivateDockPanelNebenkosten();
    }

    public void FocusDockpanelKostat()
    {
      artikelDetailControl.ActivateDockPanelKostat();
    }

    public void FocusDockPanelAufteilung()
    {
      artikelDetailControl.ActivateDockPanelAufteilung();
    }

    // Code, der nicht ausgeführt werden soll, wenn das Formular im aktuellen aktiv ist
    private void DoIfNotInAction(Procedure dele)
    {
      // Nested calls while a procedure is running are ignored. The finally block clears the flag
      // even when the procedure throws.
      if (!this.inAction)
      {
        try
        {
          this.inAction = true;
          dele();
        }
        finally
        {
          this.inAction = false;
        }
      }
    }

    public void CloseWhenSaved()
    {
      // With DialogResult OK, OnFormClosing accepts the changes.
      DialogResult = DialogResult.OK;
      Close();
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      base.OnFormClosing(e);

      // base.OnFormClosing raises FormClosing first, so the Retry handler may already have
      // cancelled the close, and in that case nothing is accepted twice here.
      if (!e.Cancel && e.CloseReason == CloseReason.UserClosing && DialogResult == DialogResult.OK)
        AcceptChanges();
    }

    private void buttonSaveFormat_Click(object sender, EventArgs e)
    {
      this.artikelDetailControl.SaveFormatToDB();
    }

    private void buttonOk_Click(object sender, EventArgs e)
    {
      // Disabled so that a second click cannot close the form again while it is closing.
      this.buttonOk.Enabled = false;

      CloseWhenSaved();
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      this.buttonCancel.Enabled = false;
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void buttonÜbernehmen_Click(object sender, EventArgs e)
    {
      try
      {
        this.buttonAccept.Enabled = false;

        // The guard ignores a click while a Retry is still being processed. The finally block
        // re-enables the button in every case.
        if (DialogResult != DialogResult.Retry)
        {
          this.focusManager.SaveFocusedPosition();
          // Close triggers AbrechnungsartDetailForm_FormClosing, which sees Retry and cancels the
          // close.
          DialogResult = DialogResult.Retry;
          Close();
        }
      }
      finally
      {
        this.buttonAccept.Enabled = true;
      }
    }

    private void AbrechnungsartDetailForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (DialogResult == DialogResult.Retry)
      {
        // The close is cancelled, so the form stays open. Settings are saved before accepting, and
        // restored after the requery, because the requery reloads the data.
        e.Cancel = true;

        SaveSettings();

        AcceptChanges();
        artikelDetailControl.Requery();

        if (SettingsController != null)
          SettingsController.Restore();

        this.focusManager.ResetFocusedPosition();
        // Resetting to None keeps the modal dialog open and lets the next Accept click pass the
        // Retry guard.
        DialogResult = DialogResult.None;
      }
    }

    private void AbrechnungsartDetailForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Closing with Cancel, including through the window's close box, discards the changes.
      if (DialogResult == DialogResult.Cancel)
        RejectChanges();
    }
  }
}
