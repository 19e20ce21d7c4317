/*
 * View model for printing, previewing and editing the letter template (Vorlage) of one Ladung.
 * InitAfterBinding copies the Ladung's Ort, Zeit, Datum, Auftrag and Vorgangsart into bindable
 * properties and sets the letter date to today. Print (via the Printing event) and preview both
 * call the controller's DoPrint with the Ladung, the chosen template and the letter date; they
 * differ only in the preview flag. ProcessinPrinting is true while a print runs. It and the
 * template check control whether the three buttons are enabled, and each change to it or to
 * Vorlage re-evaluates them. The grid never reports changes and cannot be saved.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.VorOrtTermin.BL;
using System;

namespace VELVORA.GEObüro.VorOrtTermin.ViewModel
{
  public class LadungenViewModel : GridViewModel
  {
    /// <summary>
    /// Template rights, checked separately from the Grenztermine rights passed to the base class.
    /// </summary>
    private readonly IGBZugriffsrecht vorlagenRechte;
    protected LadungenController LadungenController => (LadungenController)Controller;

    public Ladung Ladung { get; private set; }

    public int AuftragId
    {
      get => this.auftragId;
      set
      {
        if (this.auftragId == value)
        {
          return;
        }

        var oldValue = AuftragId;
        this.auftragId = value;
        OnPropertyChanged(nameof(AuftragId), oldValue, AuftragId);
      }
    }

    private int auftragId;

    public int VorgangsartId
    {
      get => this.vorgangsartId;
      set
      {
        if (this.vorgangsartId == value)
        {
          return;
        }

        var oldValue = VorgangsartId;
        this.vorgangsartId = value;
        OnPropertyChanged(nameof(VorgangsartId), oldValue, VorgangsartId);
      }
    }

    private int vorgangsartId;

    public string Ort
    {
      get => this.ort;
      set
      {
        if (string.Equals(this.ort, value, StringComparison.Ordinal))
        {
          return;
        }

        var oldValue = Ort;
        this.ort = value;
        OnPropertyChanged(nameof(Ort), oldValue, Ort);
      }
    }
    private string ort;

    public string Zeit
    {
      get => this.zeit;
      set
      {
        if (string.Equals(this.zeit, value, StringComparison.Ordinal))
        {
          return;
        }

        var oldValue = Zeit;
        this.zeit = value;
        OnPropertyChanged(nameof(Zeit), oldValue, Zeit);
      }
    }
    private string zeit;

    public DateTime Datum
    {
      get => this.datum;
      set
      {
        if (DateTime.Equals(this.datum, value))
        {
          return;
        }

        var oldValue = Datum;
        this.datum = value;
        OnPropertyChanged(nameof(Datum), oldValue, Datum);
      }
    }

    private DateTime datum;

    public DateTime DatumSchriftverkehr
    {
      get => this.datumSchriftverkehr;
      set
      {
        if (DateTime.Equals(this.datumSchriftverkehr, value))
        {
          return;
        }

        var oldValue = DatumSchriftverkehr;
        this.datumSchriftverkehr = value;
        OnPropertyChanged(nameof(DatumSchriftverkehr), oldValue, DatumSchriftverkehr);
      }
    }

    private DateTime datumSchriftverkehr;


    public string Vorlage
    {
      get => this.vorlage;
      set
      {
        if (string.Equals(this.vorlage, value, StringComparison.Ordinal))
        {
          return;
        }

        var oldValue = Vorlage;
        this.vorlage = value;
        // A different template may be valid or invalid, so the three buttons are re-evaluated
        // before the change notification.
        OnVorlageChanged();
        OnPropertyChanged(nameof(Vorlage), oldValue, Vorlage);
      }
    }
    private string vorlage;

    private void OnVorlageChanged()
    {
      NotifyButtonsExecuteChanged();
    }

    /// <summary>
    /// True only while DoPrint runs from print or preview; it disables the template, preview and
    /// print buttons meanwhile.
    /// </summary>
    public bool ProcessinPrinting
    {
      get => this.processinPrinting;
      set
      {
        if (this.processinPrinting == value)
        {
          return;
        }

        var oldValue = ProcessinPrinting;
        this.processinPrinting = value;
        OnProcessinPrintingChanged();
        OnPropertyChanged(nameof(ProcessinPrinting), oldValue, ProcessinPrinting);
      }
    }
    private bool processinPrinting;

    private void OnProcessinPrintingChanged()
    {
      NotifyButtonsExecuteChanged();
    }

    public LadungenViewModel(
      Ladung ladung,
      [KeyFilter(Zugriffsrechte.Grenztermine)] IGBZugriffsrecht grenztermineRechte,
      [KeyFilter(Zugriffsrechte.Vorlagen)] IGBZugriffsrecht vorlagenRechte,
      LadungenController controller,
      IMergeService mergeService,
      Lazy<IUserCommunicator> userCommunicator,
      IWaitController waitController) :
      base(controller, mergeService, userCommunicator, grenztermineRechte, waitController, null)
    {
      Ladung = ladung;
      this.vorlagenRechte = vorlagenRechte;
      PreviewCommand = new DefaultCommand(Preview, CanPreview);
      EditTemplateCommand = new DefaultCommand(EditTemplate, CanEditTemplate);

      // Printing is wired through base-class events, so the base print command calls these
      // handlers.
      Printing += LadungenViewModel_Printing;
      AllowPrint += LadungenViewModel_AllowPrint;
    }

    private bool LadungenViewModel_Printing(object arg1)
    {
      try
      {
        ProcessinPrinting = true;
        LadungenController.DoPrint(false, Ladung, Vorlage, false, DatumSchriftverkehr);
      }
      finally
      {
        // The finally block clears the flag even if DoPrint throws, so the buttons do not stay
        // disabled.
        ProcessinPrinting = false;
      }
      return false;
    }

    private bool LadungenViewModel_AllowPrint(object arg1, bool allowPrint)
    {
      // The allowPrint argument is ignored; printing depends only on no print running and a valid
      // template.
      var success = !ProcessinPrinting;
      return success && LadungenController.IsTemplateValid(Vorlage);
    }


    public bool AdressTypColumnIsVisible
    {
      get => this.adressTypColumnIsVisible;
      set
      {
        if (this.adressTypColumnIsVisible == value)
        {
          return;
        }

        var oldValue = AdressTypColumnIsVisible;
        this.adressTypColumnIsVisible = value;
        OnPropertyChanged(nameof(AdressTypColumnIsVisible), oldValue, AdressTypColumnIsVisible);
      }
    }
    private bool adressTypColumnIsVisible;

    /// <summary>
    /// The new modifier hides a base member of the same name; the value is kept in an
    /// IDefaultCommand field and cast back to DefaultCommand on read.
    /// </summary>
    public new DefaultCommand EditTemplateCommand
    {
      get => (DefaultCommand)editTemplateCommand;
      private set
      {
        if (Equals(this.editTemplateCommand, value))
        {
          return;
        }

        var oldValue = EditTemplateCommand;
        this.editTemplateCommand = value;
        OnPropertyChanged(nameof(EditTemplateCommand), oldValue, EditTemplateCommand);
      }
    }
    private IDefaultCommand? editTemplateCommand;

    protected void Preview(object o)
    {
      try
      {
        ProcessinPrinting = true;
        // The same call as printing, except that the first argument is true for preview.
        LadungenController.DoPrint(true, Ladung, Vorlage, false, DatumSchriftverkehr);
      }
      finally
      {
        ProcessinPrinting = false;
      }
    }

    protected bool CanPreview(object o)
    {
      return !ProcessinPrinting &&
        LadungenController.IsTemplateValid(Vorlage);
    }

    protected void EditTemplate(object o)
    {
      LadungenController.EditTemplate(Vorlage);
    }

    protected bool CanEditTemplate(object o)
    {
      // Editing additionally needs the Aufrufen right on templates, besides no running print and a
      // valid template.
      return
        !ProcessinPrinting &&
        vorlagenRechte.Aufrufen.Erlaubt &&
        LadungenController.IsTemplateValid(Vorlage);
    }

    public override void InitAfterBinding()
    {
      base.InitAfterBinding();
      // Set after base.InitAfterBinding, so the copied values replace anything the base setup left
      // in these properties.
      DatumSchriftverkehr = DateTime.Today;
      Ort = Ladung.Ort;
      Zeit = Ladung.Zeit;
      Datum = Ladung.Datum;
      AuftragId = Ladung.AuftragID;
      VorgangsartId = Ladung.Vorgangsart;
    }

    /// <summary>
    /// With no changes and no save, the grid never asks to save on close.
    /// </summary>
    public override bool HasChanges => false;
    protected override bool CanSave(object o) => false;

    /// <summary>
    /// All three buttons share the printing flag and the template check, so they are refreshed
    /// together.
    /// </summary>
    private void NotifyButtonsExecuteChanged()
    {
      EditTemplateCommand.RaiseCanExecuteChanged();
      PreviewCommand.RaiseCanExecuteChanged();
      PrintCommand.RaiseCanExecuteChanged();
    }

  }
}
