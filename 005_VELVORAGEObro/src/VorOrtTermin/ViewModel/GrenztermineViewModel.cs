/*
 * View model for the Grenztermine grid, with a second grid of participants (Beteiligte) that a
 * separate details controller fills. A load passes the Vorgang ID, the current-only flag and the
 * Von/Bis range to the main controller. It then loads the details for the loaded Vorgang IDs and
 * reselects the row that was current before. Property-change handlers keep the two grids in step:
 * a new main data source clears the current row, and a new details data source clears the
 * participant selection. Saving and change tracking cover both controllers. The two commands open
 * the Ladungen for the current Grenztermin and close Vorgänge.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Autofac.Features.AttributeFilters;

using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.VorOrtTermin.BL;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.VorOrtTermin.ViewModel
{
  public class GrenztermineViewModel : GridViewModel
  {
    private GrenztermineController GrenztermineController => (GrenztermineController)Controller;

    private GrenztermineDetailsController grenztermineDetailsController;

    public IGrenztermineItem? CurrentRow
    {
      get => this.currentRow;
      set
      {
        if (Equals(this.currentRow, value))
        {
          return;
        }

        var oldValue = CurrentRow;
        this.currentRow = value;
        // Runs before the change notification, so the Ladungen command is re-evaluated for the new
        // row.
        OnCurrentRowChanged();
        OnPropertyChanged(nameof(CurrentRow), oldValue, CurrentRow);
      }
    }

    private IGrenztermineItem? currentRow;

    private void OnCurrentRowChanged()
    {
      OpenLadungenCommand.RaiseCanExecuteChanged();
    }

    public List<IGrenztermineDetailsItem> SelectedBeteiligteRows
    {
      get => this.selectedBeteiligteRows;
      set
      {
        if (Equals(this.selectedBeteiligteRows, value))
        {
          return;
        }

        var oldValue = SelectedBeteiligteRows;
        this.selectedBeteiligteRows = value;
        OnPropertyChanged(nameof(SelectedBeteiligteRows), oldValue, SelectedBeteiligteRows);
      }
    }
    private List<IGrenztermineDetailsItem>? selectedBeteiligteRows;

    public object? DetailsDataSource
    {
      get => this.detailsDataSource;
      private set
      {
        if (Equals(this.detailsDataSource, value))
        {
          return;
        }

        var oldValue = DetailsDataSource;
        this.detailsDataSource = value;
        OnPropertyChanged(nameof(DetailsDataSource), oldValue, DetailsDataSource);
      }
    }
    private object? detailsDataSource;

    /// <summary>
    /// The attribute agrees with the field's initial value of true.
    /// </summary>
    [DefaultValue(true)]
    public bool NurAktuelleTermine
    {
      get => this.nurAktuelleTermine;
      set
      {
        if (this.nurAktuelleTermine == value)
        {
          return;
        }

        var oldValue = NurAktuelleTermine;
        this.nurAktuelleTermine = value;
        OnPropertyChanged(nameof(NurAktuelleTermine), oldValue, NurAktuelleTermine);
      }
    }

    private bool nurAktuelleTermine = true;


    public DateTime? Von
    {
      get => this.von;
      set
      {
        // Nullable.Equals treats two nulls as equal, so clearing an already empty date raises
        // nothing.
        if (Nullable.Equals(this.von, value))
        {
          return;
        }

        var oldValue = Von;
        this.von = value;
        OnPropertyChanged(nameof(Von), oldValue, Von);
      }
    }

    private DateTime? von;

    public DateTime? Bis
    {
      get => this.bis;
      set
      {
        if (Nullable.Equals(this.bis, value))
        {
          return;
        }

        var oldValue = Bis;
        this.bis = value;
        OnPropertyChanged(nameof(Bis), oldValue, Bis);
      }
    }

    private DateTime? bis;

    public GrenztermineViewModel(
      GrenztermineController controller,
      GrenztermineDetailsController detailsController,
      IMergeService mergeService,
      Lazy<IUserCommunicator> userCommunicator,
      [KeyFilter(Zugriffsrechte.Grenztermine)] IGBZugriffsrecht zugriffsrecht,
      IWaitController waitController,
      IFirmaSelection firma) : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController, firma)
    {
      this.grenztermineDetailsController = detailsController;
      OpenLadungenCommand = new DefaultCommand(OpenLadungen, CanOpenLadungen);
      SchließeVorgängeCommand = new DefaultCommand<object[]>(
        SchließeVorgänge,
        o => CanSchließeVorgänge());
      // The view model listens to its own changes so that the dependent selections are reset in
      // Notify_PropertyChanged.
      PropertyChanged += Notify_PropertyChanged;
      grenztermineDetailsController.PropertyChanged += DetailsControllerNotify_PropertyChanged;
      ForceSetDataSourceAfterLoad = true;
    }

    private void DetailsControllerNotify_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(grenztermineDetailsController.DataSource))
      {
        // Mirrors the details controller's data source, which then triggers the participant reset
        // through Notify_PropertyChanged.
        DetailsDataSource = grenztermineDetailsController.DataSource;
      }
    }

    private void Notify_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case nameof(DataSource):
          // Old row objects do not belong to the new source, so the selection is cleared here;
          // LoadController restores it by ID.
          CurrentRow = default;
          break;
        case nameof(DetailsDataSource):
          SelectedBeteiligteRows = default!;
          break;
        default:
          break;
      }
    }

    protected override void LoadController()
    {
      var vorgangsId = GetVorgangsIdToBeLoaded();
      // The ID is read before base.LoadController, because a change of DataSource during the load
      // clears CurrentRow.
      var selectedId = GetSelectedId();
      GrenztermineController.SetQueryParameters(vorgangsId, NurAktuelleTermine, Von, Bis);
      base.LoadController();
      LoadDetails();
      // Reselection runs last, after both the main grid and the details are loaded.
      SetCurrentRow(selectedId);
    }

    private int? GetSelectedId()
    {
      // A row whose DataRow is Detached is no longer in its table, so it gives null and nothing is
      // reselected.
      return CurrentRow?.Row.RowState == DataRowState.Detached ? default : CurrentRow?.ID;
    }

    private void SetCurrentRow(int? id)
    {
      if (id != null)
      {
        // If no loaded item has the old ID, CurrentRow becomes null.
        CurrentRow = GrenztermineController.Items.Where(i => i.ID == id).FirstOrDefault();
      }
    }

    private void LoadDetails()
    {
      var vorgangsIds = GrenztermineController.GetVorgangsIds();
      grenztermineDetailsController.Load(vorgangsIds);
    }

    private int? GetVorgangsIdToBeLoaded()
    {
      return GetIdFromUserParameter();
    }

    private int? GetIdFromUserParameter()
    {
      int? result = default;
      if (LoadObject is string stringId)
      {
        // A string parameter must be numeric: "42" gives 42, while a non-numeric string makes
        // int.Parse throw FormatException.
        result = int.Parse(stringId);
      }
      else if (LoadObject is int id)
      {
        result = id;
      }
      return result;
    }

    protected override void Save(object o)
    {
      // The main grid is saved before the participant details.
      base.Save(o);
      grenztermineDetailsController.Save();
    }

    public override bool HasChanges => base.HasChanges || grenztermineDetailsController.HasChanges();
    public DefaultCommand OpenLadungenCommand { get; }
    public DefaultCommand<object[]> SchließeVorgängeCommand { get; }

    private void OpenLadungen(object? form)
    {
      GrenztermineController.Schriftverkehr(CurrentRow, SelectedBeteiligteRows, form);
    }

    private bool CanOpenLadungen(object o)
    {
      // The command parameter counts as a click when it is not null.
      bool IsClicked(object? b) => b != null;

      var grenztermin = o as IGrenztermineItem;
      // A non-null parameter that is not a Grenztermin falls back to CurrentRow; a null parameter
      // leaves nothing selected, so the command is disabled.
      if (grenztermin == default && IsClicked(o))
      {
        grenztermin = CurrentRow;
      }

      // The && skips IsNewGrenztermin when nothing is selected, so it never gets null; an item
      // with ID 0 or below is unsaved and cannot open Ladungen.
      return IsGrenzterminSelected(grenztermin) && ! IsNewGrenztermin(grenztermin);
    }

    private bool IsGrenzterminSelected(IGrenztermineItem? item) => item != null;

    private bool IsNewGrenztermin(IGrenztermineItem item) => item.ID <= 0;

    private void SchließeVorgänge(object[] rows)
    {
      // Without explicit rows, only the current row is passed.
      rows ??= new IGrenztermineItem[] { CurrentRow! };
      GrenztermineController.SchließeVorgänge(rows);
    }

    private bool CanSchließeVorgänge()
    {
      return true;
    }
  }
}
