/*
 * Controls editing of one incoming invoice and its position rows on top of ItemController, and
 * acts as the policy manager that decides per position row whether it may be edited. A document
 * comes in through AddDokumentCommand, which uses a given path or asks ChooseDokumentFile, or
 * through ScanDokumentCommand, which asks ScanDokumentToFile. An added file first goes through the
 * e-invoice importer and is then filed through dokumentenManagement, and the returned id is stored
 * on the item. The importer's update event calls SetBelegNr, so an imported invoice date yields a
 * document number before the positions are created. VerifyInputs guards saving, OnSaving fills in
 * the company, may delete the source file and sets the Vorgang, and OnLoaded recomputes the
 * read-only flags and command states.
 */
using System;
using System.Data;
using System.IO;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Eingangsrechnung.Data;
using VELVORA.GEObüro.Eingangsrechnung.Policies;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Controller
{
  public class EingangsrechnungsController : ItemController<Eingangsrechnung.Data.Eingangsrechnung, IEingangsrechnung, int>, IPolicyManager
  {
    private bool deleteDokumentAfterImportValue;
    private bool positionenReadOnlyValue;
    private bool rechnungsnummerReadOnlyValue;
    /// <summary>
    /// When true, all three document commands report that they cannot execute.
    /// </summary>
    private bool nurFälligkeitsListeSpeicherbarValue;
    private DefaultCommand deleteDokumentCommandValue;
    private DefaultCommand addDokumentCommandValue;
    private DefaultCommand scanDokumentCommandValue;
    /// <summary>
    /// Set when a save is canceled by an exception and cleared again after the next successful
    /// save.
    /// </summary>
    private bool saveCanceledByErrorValue;
    private bool isEinnahmenÜberschussVerfahrenActiveValue;
    private readonly IDokumentenManagement dokumentenManagement;
    /// <summary>
    /// Called each time a company is needed. It may return null, and a negative id counts as no
    /// company in SetBelegNr.
    /// </summary>
    private readonly Func<int?> getFirmaId;
    private readonly EingangsrechnungsRepository repository;
    /// <summary>
    /// Path of the document added or scanned for the current item. It is cleared on load and when
    /// the document is removed.
    /// </summary>
    private string dokumentFilePathValue;
    private readonly IUserCommunicator user;
    private readonly ERechnungEingangsrechnungImporter eRechnungEingangsrechnungImporter;

    public EingangsrechnungsController(
      IReportGenerator reportGenerator,
      EingangsrechnungsRepository repository,
      IUserCommunicator user,
      IDokumentenManagement dokumentenManagement,
      Func<int?> getFirmaId,
      ERechnungEingangsrechnungImporter eRechnungEingangsrechnungImporter)
      : base(repository, -1, new DummyEingangsrechnung(), null)
    {
      this.eRechnungEingangsrechnungImporter = eRechnungEingangsrechnungImporter;
      ReportGenerator = new Lazy<IReportGenerator>(() => reportGenerator);
      this.getFirmaId = getFirmaId;
      this.dokumentenManagement = dokumentenManagement;
      this.user = user;
      this.repository = repository;

      AllowCreatingNewRowAfterLoad = true;

      // Delete is possible only while a document is linked.
      DeleteDokumentCommand = new DefaultCommand(o => DeleteDokument(),
                                                 o => Item.DokumentId.HasValue && !NurFälligkeitsListeSpeicherbar);

      // Add and scan are possible only while no document is linked; only Add also checks for a
      // null Item.
      AddDokumentCommand = new DefaultCommand(o => AddDokument(o as string),
                                              o => !NurFälligkeitsListeSpeicherbar
                                                   && Item != null
                                                   && !Item.DokumentId.HasValue);

      ScanDokumentCommand = new DefaultCommand(o => ScanDokument(),
                                               o => !NurFälligkeitsListeSpeicherbar
                                                    && !Item.DokumentId.HasValue);

      // Both commands depend on DokumentId, so running one refreshes whether the other can run.
      AddDokumentCommand.Executed += (_, __) => ScanDokumentCommand.RaiseCanExecuteChanged();
      ScanDokumentCommand.Executed += (_, __) => AddDokumentCommand.RaiseCanExecuteChanged();

      // The handler receives no data; SetBelegNr reads the invoice date the importer has just
      // written to Item.
      this.eRechnungEingangsrechnungImporter.EingangsrechnungDataUpdated += (_, __) => SetBelegNr();
    }

    private void ScanDokument()
    {
      // Scanned files are only filed and never go through the e-invoice import.
      DokumentFilePath = OnScanDokumentToFile();
      TryAddDokumentToAblage();
    }

    private void AddDokument(string filePath)
    {
      SetDokumentFilePath(filePath);

      // A canceled file choice leaves the path empty, and then nothing is imported or filed.
      if (ExistsDokument())
        ProcessDokument();
    }

    private bool ExistsDokument()
    {
      return !string.IsNullOrEmpty(DokumentFilePath);
    }

    private void ProcessDokument()
    {
      // The import runs before filing; its failures are swallowed, so the file is filed even when
      // it is not a readable e-invoice.
      TryImportERechnung();
      TryAddDokumentToAblage();
    }

    private void TryAddDokumentToAblage()
    {
      if (string.IsNullOrEmpty(DokumentFilePath))
        return;

      Item.DokumentId = dokumentenManagement.AddToAblage(DokumentFilePath, false, DateTime.Now, null);
    }

    private void TryImportERechnung()
    {
      eRechnungEingangsrechnungImporter.TryImportEingangsrechnungByERechnung(DokumentFilePath, Item, repository.Positionen);
    }

    private void SetDokumentFilePath(string filePath)
    {
      // A path that is passed in is used as is; otherwise ChooseDokumentFile is raised and its
      // handler supplies the path through e.Value.
      DokumentFilePath = string.IsNullOrEmpty(filePath)
        ? OnChooseDokumentFile()
        : filePath;
    }

    public override void VerifyInputs()
    {
      base.VerifyInputs();

      // DateTime.MinValue is treated the same as an empty date.
      if (Item.RechnungsDatum == null || Item.RechnungsDatum == DateTime.MinValue)
        throw new Exception(ml.ml_string(4742, "Das Rechnungsdatum darf nicht leer sein"));

      // A due date equal to the invoice date is accepted.
      if (Item.FälligAm != null && Item.FälligAm < Item.RechnungsDatum)
        throw new Exception(ml.ml_string(4741, "Fälligkeit muss nach Rechnungsdatum liegen"));

      if (repository.Positionen.DataTable.Rows.Count == 0)
        throw new Exception(ml.ml_string(4743, "es muss mindestestens 1 Betrag eingegeben werden"));

      // A FirmaId of -1 is rejected as no company selected.
      if (Item.FirmaId is int && Item.FirmaId == -1)
        throw new Exception(ml.ml_string(4744, "es muss eine Firma ausgewählt werden"));

      if (!Item.BelegNr.HasValue)
        throw new Exception("Bitte vergeben Sie eine Belegnummer.");

      // The duplicate check runs only for new invoices, so an existing invoice keeps its own
      // number without matching itself. IEingangsrechnung does not carry IDataRowStatus; the
      // row-backed Eingangsrechnung (a DataRowItem) does.
      if (Item is IDataRowStatus status && status.IsNew() && repository.ExistsBelegNr(Item.BelegNr))
        throw new Exception("Die Belegnummer wurde bereits verwendet.\nBitte vergeben Sie eine unbenutzte Belegnummer.");

      if (!Item.LieferantId.HasValue)
        throw new Exception("Bitte geben Sie einen Lieferanten an.");

      ValidatePositionen();
    }

    private void ValidatePositionen()
    {
      // Rows in Deleted state are skipped, because ADO.NET throws when current values of a deleted
      // row are read.
      foreach (DataRow dataRow in repository.Positionen.DataTable.Rows)
      {
        if (dataRow.RowState != DataRowState.Deleted)
        {    
          var auftrag = dataRow["#Auftrag"];
          var nebenkostenart = dataRow["#Nebenkostenart"];
          var nebenkostenbetrag = dataRow["NebenkostenBetrag"];

          // A full additional-cost row has both ids as ints and the amount as a decimal.
          if (auftrag is int && nebenkostenart is int && nebenkostenbetrag is decimal)
            continue;

          // A plain row has neither Auftrag nor Nebenkostenart, and its amount is then ignored.
          // Any other mix, such as an Auftrag without a Nebenkostenart, fails validation.
          if (auftrag is DBNull  && nebenkostenart is DBNull)
            continue;

          throw new Exception("Die Positionen enthalten Fehler. Zum Erfassen von Nebenkosten müssen immer Auftrag und Nebenkostenart angegeben werden.");
        }
      }
    }

    public event ModelEventHandler<string> ChooseDokumentFile;

    public event ModelEventHandler<string> ScanDokumentToFile;

    protected string OnScanDokumentToFile()
    {
      // A subscriber returns its answer by writing e.Value; without a subscriber the method
      // returns whatever e.Value holds initially.
      var e = new EventArgs<string>();
      ScanDokumentToFile?.Invoke(this, e);
      return e.Value;
    }

    protected string OnChooseDokumentFile()
    {
      var e = new EventArgs<string>();
      ChooseDokumentFile?.Invoke(this, e);
      return e.Value;
    }

    protected override bool OnSaving()
    {
      // New items get the company again at save time, so the value reflects getFirmaId at that
      // moment.
      if (IsNew())
        SetFirma();

      // The source file is deleted only when it was filed, a path is known and the user asked for
      // deletion.
      if (Item.DokumentId.HasValue && !string.IsNullOrEmpty(DokumentFilePath) && DeleteDokumentAfterImport)
        File.Delete(DokumentFilePath);

      // Errors from SetVorgang are shown to the user but do not stop the save.
      TrySetVorgang();

      return base.OnSaving();
    }

    private void TrySetVorgang()
    {
      try
      {
        Item.SetVorgang();
      }
      catch (Exception exception)
      {
        user.Error("Eingangsrechnung", exception.Message);
      }
    }

    public bool DeleteDokumentAfterImport
    {
      get { return deleteDokumentAfterImportValue; }
      set
      {
        if (deleteDokumentAfterImportValue == value)
          return;

        deleteDokumentAfterImportValue = value;
        OnPropertyChanged(nameof(DeleteDokumentAfterImport));
      }
    }

    public bool PositionenReadOnly
    {
      get { return positionenReadOnlyValue; }
      private set
      {
        if (positionenReadOnlyValue == value)
          return;

        positionenReadOnlyValue = value;
        OnPropertyChanged(nameof(PositionenReadOnly));
      }
    }

    public bool RechnungsnummerReadOnly
    {
      get { return rechnungsnummerReadOnlyValue; }
      private set
      {
        if (rechnungsnummerReadOnlyValue == value)
          return;

        rechnungsnummerReadOnlyValue = value;
        OnPropertyChanged(nameof(RechnungsnummerReadOnly));
      }
    }

    public bool NurFälligkeitsListeSpeicherbar
    {
      get { return nurFälligkeitsListeSpeicherbarValue; }
      set
      {
        if (nurFälligkeitsListeSpeicherbarValue == value)
          return;

        nurFälligkeitsListeSpeicherbarValue = value;
        OnPropertyChanged(nameof(NurFälligkeitsListeSpeicherbar));
      }
    }

    public DefaultCommand DeleteDokumentCommand
    {
      get { return deleteDokumentCommandValue; }
      private set
      {
        if (Equals(deleteDokumentCommandValue, value))
          return;

        deleteDokumentCommandValue = value;
        OnPropertyChanged(nameof(DeleteDokumentCommand));
      }
    }

    public DefaultCommand AddDokumentCommand
    {
      get { return addDokumentCommandValue; }
      private set
      {
        if (Equals(addDokumentCommandValue, value))
          return;

        addDokumentCommandValue = value;
        OnPropertyChanged(nameof(AddDokumentCommand));
      }
    }

    public DefaultCommand ScanDokumentCommand
    {
      get { return scanDokumentCommandValue; }
      private set
      {
        if (Equals(scanDokumentCommandValue, value))
          return;

        scanDokumentCommandValue = value;
        OnPropertyChanged(nameof(ScanDokumentCommand));
      }
    }

    public object DataSourcePositionen
    {
      get { return repository.Positionen.ToBindingList(); }
    }

    public bool IsEinnahmenÜberschussVerfahrenActive
    {
      get { return isEinnahmenÜberschussVerfahrenActiveValue; }
      set
      {
        if (isEinnahmenÜberschussVerfahrenActiveValue == value)
          return;

        isEinnahmenÜberschussVerfahrenActiveValue = value;
        OnPropertyChanged(nameof(IsEinnahmenÜberschussVerfahrenActive));
      }
    }

    public string DokumentFilePath
    {
      get { return dokumentFilePathValue; }
      set
      {
        // The comparison is ordinal, so setting the same path again raises no PropertyChanged.
        if (string.Equals(dokumentFilePathValue, value, StringComparison.Ordinal))
          return;

        dokumentFilePathValue = value;
        OnPropertyChanged(nameof(DokumentFilePath));
      }
    }

    public bool SaveCanceledByError
    {
      get { return saveCanceledByErrorValue; }
      private set
      {
        if (saveCanceledByErrorValue == value)
          return;

        saveCanceledByErrorValue = value;
        OnPropertyChanged(nameof(SaveCanceledByError));
      }
    }

    protected override void OnSaveCanceled(Exception e)
    {
      // Stays true until OnSaved resets it after a successful save.
      SaveCanceledByError = true;

      base.OnSaveCanceled(e);
    }

    protected override void OnSaved()
    {
      base.OnSaved();
      SaveCanceledByError = false;
    }

    private readonly DefaultPolicy defaultPolicy = new DefaultPolicy();
    private readonly ReadOnlyPolicy readonlyPolicy = new ReadOnlyPolicy();

    public IPolicy GetPolicyBy(object value)
    {
      // Any value that is neither null nor a position makes this cast throw. A null value gets the
      // default policy unless the positions are read-only.
      var position = (EingangsRechnungPosition)value;
      if (!PositionenReadOnly)
      {
        // A position is editable if it is new, or if Buchen is set and it was either added in this
        // session or has an allowed Buchungsart. PositionenReadOnly overrides all of this.
        if (position == null || ( position.IsNew() || (position.Buchen && (position.Row.RowState == DataRowState.Added || IsEditableByBuchungsart(position)) ) ))
          return defaultPolicy;
      }

      return readonlyPolicy;
    }

    private bool IsEditableByBuchungsart(EingangsRechnungPosition position)
    {
      if (position.BuchungsArtId.HasValue)
      {
        // Only Buchungsart ids 11, 2 and 1 are editable, and a position without a Buchungsart also
        // counts as editable.
        if (position.BuchungsArtId.Value == 11 || position.BuchungsArtId.Value == 2 || position.BuchungsArtId.Value == 1)
          return true;

        return false;
      }
      return true;
    }

    protected override void OnLoaded()
    {
      base.OnLoaded();

      if (IsNew())
        SetFirma();

      // A single position row with #Buchungsart -1 locks every position.
      var abbuchungen = repository.Positionen.DataTable.Select($"[#Buchungsart]={-1}");
      PositionenReadOnly = abbuchungen.Length != 0;

      // The invoice number is locked once any position has exported bookings.
      RechnungsnummerReadOnly = repository.Positionen.HasExportierteBuchungen();

      // The loaded item may differ in DokumentId, so all three commands re-check whether they can
      // run.
      DeleteDokumentCommand.RaiseCanExecuteChanged();
      AddDokumentCommand.RaiseCanExecuteChanged();
      ScanDokumentCommand.RaiseCanExecuteChanged();

      // Clearing the path keeps OnSaving of this item from deleting a file that was added for an
      // earlier one.
      DokumentFilePath = null;
    }

    private void DeleteDokument()
    {
      // Only unlinks the document from the item; dokumentenManagement is not called.
      Item.DokumentId = null;
      DokumentFilePath = null;
    }

    public override bool IsDeletable()
    {      
      // If any booking has already been booked, the user must confirm; answering no cancels the
      // deletion.
      if (repository.CountGebuchteBuchungen() > 0 && !user.Question("Eingangsrechnung", ml.ml_string(2425, "Rechnung bereits an Finanzbuchhaltung übergeben. Wirklich löschen?")))
        return false;

      return true;
    }

    protected override void DeleteAll()
    {
      repository.Delete(Item);
    }

    private void SetFirma()
    {
      if (Item != null)
        Item.FirmaId = getFirmaId();
    }

    public void SetBelegNr()
    {
      int? firmaId = getFirmaId();
      // A null company id passes this check, while a negative id shows an error and assigns no
      // number.
      if (firmaId != null && firmaId < 0)
      {
        user.Error("Belegnummer", ml.ml_string(4745, "es muß eine Firma ausgewählt werden"));
        return;
      }

      // Only a new item that has an invoice date gets a number, so existing invoices keep theirs.
      if (IsNew() && Item.RechnungsDatum.HasValue)
      {
        SetFirma();

        int lTemp = 0;
        string sBelegNr = null;
        // The two-digit years of the invoice date and of the following year are passed together
        // with the prefix to GetMaxBelegnummer.
        string jahr = Item.RechnungsDatum.Value.ToString("yy");
        string nächstesJahr = Item.RechnungsDatum.Value.AddYears(1).ToString("yy");

        var prefix = firmaId is int intFirmaId
            ? repository.GetBelegnummerPrefixOf(intFirmaId)
            : null;

        string maxBelegNr = repository.GetMaxBelegnummer(firmaId, prefix, jahr, nächstesJahr);

        // Without an existing number, the first one is built from the two-digit year followed by
        // "0001", or from the prefix, the year and "00001". Otherwise the highest number is
        // increased by one, for example "240017" becomes 240018.
        if (maxBelegNr.Length == 0)
          sBelegNr = prefix == null
              ? jahr + "0001"
              : prefix + jahr + "00001";
        else
        {
          lTemp = int.Parse(maxBelegNr) + 1;
          sBelegNr = lTemp.ToString();
        }

        Item.BelegNr
            = !string.IsNullOrEmpty(sBelegNr)
                ? Convert.ToInt32(sBelegNr)
                : (int?)null;
      }
    }
  }
}
