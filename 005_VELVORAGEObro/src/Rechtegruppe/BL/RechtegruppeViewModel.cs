/*
 * Drives the Rechtegruppe editor by mirroring the controller's current item and exposing three
 * bound data sources: the deserialized Rechtekonfiguration, its flattened dialog rights, and the
 * item's document rights. Whenever the controller's Item changes, these sources are rebuilt from
 * the item or cleared. Edits stay in those sources until validation, when AssignRechtegruppe
 * writes them back into the item as Konfig and Vorgangszugriff strings. HasChanges compares the
 * serialized current state with what the item holds. When a new group is created, the user may be
 * offered the configuration of the previously shown group as a template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Autofac.Features.AttributeFilters;

using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.DAL.Rechtegruppe.Models;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Rechtegruppe.BL
{
  public class RechtegruppeViewModel : GBObjektViewModel
  {
    /// <summary>
    /// Id of the group shown when New started; 0 means no template is available.
    /// </summary>
    private int rechtegruppeIdForVorlage;

    private readonly RechtegruppeController controller;
    private readonly RechtekonfigurationsFactory rechtekonfigurationsFactory;

    private Rechtekonfiguration currentRechtekonfiguration;
    private BindingList<DialogRechtItem> dialogRechteItems;
    private BindingList<RechtegruppeVorgangsartItem> rechtegruppeVorgangsarten;

    public Rechtekonfiguration CurrentRechtekonfiguration
    {
      get { return currentRechtekonfiguration; }
      private set
      {
        if (Equals(currentRechtekonfiguration, value))
          return;

        var oldValue = CurrentRechtekonfiguration;
        currentRechtekonfiguration = value;
        var newValue = CurrentRechtekonfiguration;

        OnPropertyChanged(nameof(CurrentRechtekonfiguration), oldValue, newValue);
      }
    }

    public BindingList<DialogRechtItem> DialogRechteItems
    {
      get { return dialogRechteItems; }
      set
      {
        if (Equals(dialogRechteItems, value))
          return;

        var oldValue = DialogRechteItems;
        dialogRechteItems = value;
        var newValue = DialogRechteItems;

        OnPropertyChanged(nameof(DialogRechteItems), oldValue, newValue);
      }
    }

    public BindingList<RechtegruppeVorgangsartItem> RechtegruppeVorgangsarten
    {
      get { return rechtegruppeVorgangsarten; }
      set
      {
        if (Equals(rechtegruppeVorgangsarten, value))
          return;

        var oldValue = RechtegruppeVorgangsarten;
        rechtegruppeVorgangsarten = value;
        var newValue = RechtegruppeVorgangsarten;

        OnPropertyChanged(nameof(RechtegruppeVorgangsarten), oldValue, newValue);
      }
    }

    /// <summary>
    /// Reads and writes through to the item's Name. With no item loaded, the value is dropped and
    /// the getter stays null.
    /// </summary>
    public string RechtekonfigurationName
    {
      get
      {
        return RechtegruppeItem?.Name;
      }
      set
      {
        if (string.Equals(RechtekonfigurationName, value, StringComparison.Ordinal))
          return;

        var oldValue = RechtekonfigurationName;

        if (ExistsItem())
          RechtegruppeItem.Name = value;

        var newValue = RechtekonfigurationName;

        OnPropertyChanged(nameof(RechtekonfigurationName), oldValue, newValue);
      }
    }

    public IRechtegruppeItem RechtegruppeItem { get; private set; }

    private bool ExistsItem()
    {
      return RechtegruppeItem is not null;
    }

    public RechtegruppeViewModel(
        RechtegruppeController controller,
        Lazy<IUserCommunicator> userCommunicator,
        [KeyFilter(Zugriffsrechte.Rechtegruppe)] IGBZugriffsrecht rechtegruppenRechte,
        RechtekonfigurationsFactory rechtekonfigurationsFactory,
        Action refreshGeobüroRechte)
      : base(controller, userCommunicator, rechtegruppenRechte)
    {
      this.controller = controller;
      this.rechtekonfigurationsFactory = rechtekonfigurationsFactory;

      // Runs before validation so that the item's Konfig and Vorgangszugriff strings reflect the
      // edited grids when validation and saving run.
      ValidateCommand.Executing += (_, __) => AssignRechtegruppe();

      // After a save, the application-wide rights are refreshed. The user is also told to log on
      // again if the saved group is the one matching Rechtekonfiguration.RechteID.
      SaveCommand.Executed += (_, __) => {
        refreshGeobüroRechte();
        InfoUserShouldRestartForCurrentRechtegruppe();
      };

      loadAfterSave = false;
    }

    private void InfoUserShouldRestartForCurrentRechtegruppe()
    {
      // The message is shown only when the edited item's id equals Rechtekonfiguration.RechteID.
      // For any other group, or with no item, nothing happens.
      if (RechtegruppeItem?.Id != Rechtekonfiguration.RechteID) {
        return;
      }

      userCommunicator.Value.Info("Rechtegruppe", "Die aktuelle Rechtegruppe wurde geändert. Bitte melden Sie sich ab und wieder an, damit die Änderungen wirksam werden.");
    }

    protected override void ControllerPropertyChanged(PropertyChangedEventArgs e)
    {
      base.ControllerPropertyChanged(e);

      // Only Item changes matter here. The name event is raised in both branches because the name
      // is read from the item and no setter ran.
      if (e.PropertyName == nameof(RechtegruppeController.Item)) {
        RechtegruppeItem = controller?.Item;

        if (RechtegruppeItem == null) {
          ClearDataSources();
        } else {
          SetDataSourcesForItem();
        }

        RaisePropertyChanged(nameof(RechtekonfigurationName));
      }
    }

    /// <summary>
    /// Resetting the template id makes ExistsVorlageToCreateFrom report false until New stores a
    /// new one.
    /// </summary>
    private void ClearDataSources()
    {
      RechtekonfigurationName = null;
      CurrentRechtekonfiguration = null;
      DialogRechteItems = null;
      RechtegruppeVorgangsarten = null;

      rechtegruppeIdForVorlage = 0;
    }

    /// <summary>
    /// The order is required. The template id is taken from the controller before base.New runs,
    /// and the dialog rights can only be built after CurrentRechtekonfiguration is set. Example:
    /// with group 7 shown, New stores 7 and asks the user; on yes, group 7's configuration and
    /// Vorgangszugriff are copied into the new item.
    /// </summary>
    protected override void New(object o)
    {
      StoreRechtegruppeIdForVorlage();
      base.New(o);
      SetNewRechtegruppeOrLoadFromVorlage();

      LoadDialogRechteFromCurrentKonfig();
      LoadDokumentRechteFromCurrentItem();
    }

    protected override bool CanDelete(object o)
    {
      if (!base.CanDelete(o))
        return false;

      // A group that the repository reports as in use cannot be deleted. The repository is asked
      // on every call, and no message is shown.
      return !IsRechtegruppeInUse(notify: false);
    }

    protected override void Delete(object o)
    {
      // Throws OperationCanceledException when the group is in use, so base.Delete is then
      // skipped.
      IsRechtegruppeInUse(notify: true);
      base.Delete(o);
    }

    private bool IsRechtegruppeInUse(bool notify)
    {
      bool isInUse = controller.IsRechtegruppeInUse(RechtegruppeItem);

      if (isInUse && notify) {
        InfoRechtegruppeIsNotAbleToDelete();
      }

      return isInUse;
    }

    /// <summary>
    /// Throws OperationCanceledException rather than showing a message, which aborts Delete before
    /// base.Delete runs.
    /// </summary>
    private void InfoRechtegruppeIsNotAbleToDelete()
    {
      throw new OperationCanceledException("Rechtegruppe kann nicht gelöscht werden, da sie in Verwendung ist.");
    }

    private void SetItemKonfigStringFrom(Rechtekonfiguration rechtekonfiguration)
    {
      RechtegruppeItem.Konfig = CreateRechteKonfigString(rechtekonfiguration);
    }

    private void SetItemVorgangsZugriffFrom(IEnumerable<RechtegruppeVorgangsartItem> dokumentRechte)
    {
      RechtegruppeItem.Vorgangszugriff = controller.GetVorgangszugriff(dokumentRechte);
    }

    /// <summary>
    /// Serializes the edited configuration and document rights into the item's string fields. Both
    /// data sources are used directly as they stand.
    /// </summary>
    private void AssignRechtegruppe()
    {
      SetItemKonfigStringFrom(CurrentRechtekonfiguration);
      SetItemVorgangsZugriffFrom(RechtegruppeVorgangsarten);
    }

    private void StoreRechtegruppeIdForVorlage()
    {
      rechtegruppeIdForVorlage = controller.Id;
    }

    private int GetRechtegruppeIdForVorlage()
    {
      return rechtegruppeIdForVorlage;
    }

    private void SetRechtekonfigurationFromCurrentItem()
    {
      CurrentRechtekonfiguration = LoadRechteKonfigurationFromItem();
    }

    private Rechtekonfiguration LoadRechteKonfigurationFromItem()
    {
      return controller.LoadRechtekonfigurationFromKonfigOrNull(RechtegruppeItem);
    }

    private void SetNewRechtegruppeOrLoadFromVorlage()
    {
      // Because of the short-circuit, the user is asked only when a template id exists. Answering
      // no, or having no template, gives a fresh configuration.
      bool loadFromVorlage = ExistsVorlageToCreateFrom() && QuestionNewFromVorlage();

      CurrentRechtekonfiguration = loadFromVorlage ? CreateRechtekonfigurationFromVorlage() : CreateNewRechtekonfiguration();

      if (loadFromVorlage) {
        TakeVorgangszugriffsDefFromVorlage();
      }
    }

    /// <summary>
    /// Copies the template group's Vorgangszugriff into the new item; New then loads the document
    /// rights from that item.
    /// </summary>
    private void TakeVorgangszugriffsDefFromVorlage()
    {
      int rechtegruppeIdForVorlage = GetRechtegruppeIdForVorlage();

      SetVorgangszugriff(rechtegruppeIdForVorlage);
    }

    private void SetVorgangszugriff(int rechtegruppeIdForVorlage)
    {
      controller.SetVorgangszugriff(rechtegruppeIdForVorlage, RechtegruppeItem);
    }

    private bool ExistsVorlageToCreateFrom()
    {
      return rechtegruppeIdForVorlage > 0;
    }

    private Rechtekonfiguration CreateNewRechtekonfiguration()
    {
      return controller.CreateNewRechtekonfiguration();
    }

    private Rechtekonfiguration CreateRechtekonfigurationFromVorlage()
    {
      int idToUseAsVorlage = GetRechtegruppeIdForVorlage();

      return CreateRechtekonfigurationFromVorlage(idToUseAsVorlage);
    }

    private Rechtekonfiguration CreateRechtekonfigurationFromVorlage(int rechtegruppeId)
    {
      return controller.CreateRechtekonfigurationFromVorlage(rechtegruppeId);
    }

    private void LoadDokumentRechteFromCurrentItem()
    {
      RechtegruppeVorgangsarten = controller.LoadDokumentrechteOrNull(RechtegruppeItem);
    }

    private void LoadDialogRechteFromCurrentKonfig()
    {
      DialogRechteItems = controller.LoadDialogRechteOrNull(CurrentRechtekonfiguration);
    }

    private bool QuestionNewFromVorlage()
    {
      return userCommunicator.Value.Question("Neue Rechtegruppe", "Soll die letzte ausgewählte Konfiguration als Vorlage verwendet werden?");
    }

    protected override bool CanLoad(int o)
    {
      // Besides the base checks, id -1 is never loaded.
      return base.CanLoad(o) && o != -1;
    }

    public override bool HasChanges
    {
      // Any of the four checks reports an unsaved edit. The dialog and document checks return
      // false while no configuration is loaded.
      get { return base.HasChanges || HasRechtekonfigurationNameChanges() || HasDialogrechteChanges() || HasDokumentrechteChanges(); }
    }

    private bool HasRechtekonfigurationNameChanges()
    {
      return controller.IsNameChanged(RechtekonfigurationName);
    }

    private bool IsRechtekonfigurationLoaded()
    {
      return CurrentRechtekonfiguration is not null;
    }

    /// <summary>
    /// Both sides are compared as serialized strings. For a new item the baseline is a fresh
    /// default configuration; otherwise it is the one deserialized from the item's stored Konfig.
    /// Toggling a right and back therefore counts as no change.
    /// </summary>
    private bool HasDialogrechteChanges()
    {
      if (!IsRechtekonfigurationLoaded()) {
        return false;
      }

      string originalRechteKonfigString = GetOriginalRechteKonfigString();
      string currentRechteKonfigString = GetCurrentRechteKonfigString();

      return IsRechteKonfigDifferent(originalRechteKonfigString, currentRechteKonfigString);
    }

    private string GetOriginalRechteKonfigString()
    {
      Rechtekonfiguration originalRechtekonfiguration = IsNew() ? CreateNewRechtekonfiguration() : LoadRechteKonfigurationFromItem();

      return CreateRechteKonfigString(originalRechtekonfiguration);
    }

    private bool IsNew()
    {
      return controller.IsNew();
    }

    /// <summary>
    /// After the base reverts the item, the grids are rebuilt from it, so edits held only in the
    /// data sources are discarded too.
    /// </summary>
    protected override void RejectChanges()
    {
      base.RejectChanges();
      SetDataSourcesForItem();
    }

    private bool IsRechteKonfigDifferent(string originalKonfig, string currentConfig)
    {
      return !string.Equals(originalKonfig, currentConfig);
    }

    private string CreateRechteKonfigString(Rechtekonfiguration rechtekonfiguration)
    {
      return rechtekonfigurationsFactory.CreateRechtekonfigString(rechtekonfiguration);
    }

    private string GetCurrentRechteKonfigString()
    {
      return CreateRechteKonfigString(CurrentRechtekonfiguration);
    }

    private bool HasDokumentrechteChanges()
    {
      if (!IsRechtekonfigurationLoaded()) {
        return false;
      }

      string currentVorgangszugriff = CreateVorgangszugriff();

      // The item's stored Vorgangszugriff is the baseline, compared with the string built from the
      // current list.
      return IsRechteKonfigDifferent(RechtegruppeItem.Vorgangszugriff, currentVorgangszugriff);
    }

    private string CreateVorgangszugriff()
    {
      return controller.GetVorgangszugriff(RechtegruppeVorgangsarten);
    }

    /// <summary>
    /// Does nothing without an item. The configuration is set first because the dialog rights are
    /// derived from it.
    /// </summary>
    private void SetDataSourcesForItem()
    {
      if (!IsLoaded())
        return;

      SetRechtekonfigurationFromCurrentItem();
      LoadDialogRechteFromCurrentKonfig();
      LoadDokumentRechteFromCurrentItem();
    }

    private bool IsLoaded()
    {
      return RechtegruppeItem != null;
    }
  }
}
