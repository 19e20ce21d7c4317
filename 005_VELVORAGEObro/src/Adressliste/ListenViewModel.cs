/*
 * View model that copies the current list item's name, remark and colour into bindable properties
 * and writes user edits back to the item. After the Load, New and Delete commands run,
 * ControllerItemToViewModel refreshes every property from the controller's item. The
 * OnPropertyChanged override sends edits back only when an item exists and the inherited NoLoading
 * flag is not set. Names beginning with an underscore are shown as a fixed placeholder and lock
 * the name field. Load also exposes the entries data source of the list controller for the view.
 */
using System;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Adressliste;

public class ListenViewModel<TDataRowItem> : GBObjektViewModel where TDataRowItem : DataRowItem
{
    private BaseListenItemController<TDataRowItem, IListenItem> itemController;
    private readonly string suchergebnisse;

    private string? name;
    private string? bemerkung;
    private int? farbe;
    private bool readOnly;
    private bool nameReadOnly;
    private object? dataSourceListen;

    public string? Name { get => name; set => OnPropertyChanged(ref name, value); }
    public string? Bemerkung { get => bemerkung; set => OnPropertyChanged(ref bemerkung, value); }
    public int? Farbe { get => farbe; set => OnPropertyChanged(ref farbe, value); }
    public bool ReadOnly { get => readOnly; set => OnPropertyChanged(ref readOnly, value); }
    public bool NameReadOnly { get => nameReadOnly; set => OnPropertyChanged(ref nameReadOnly, value); }
    public object? DataSourceListen { get => dataSourceListen; set => OnPropertyChanged<object>(ref dataSourceListen, value); }

    public ListenViewModel(
        BaseListenItemController<TDataRowItem, IListenItem> adresslisteController,
        Lazy<IUserCommunicator> userCommunicator,
        [KeyFilter(Zugriffsrechte.Adressliste)] IGBZugriffsrecht zugriffsrecht)
        : base(adresslisteController, userCommunicator, zugriffsrecht)
    {
        suchergebnisse = "<Suchergebnisse>";
        this.itemController = adresslisteController;
        // All three commands can change which item is current, or whether one exists, so the view
        // model is refreshed after each.
        LoadCommand.Executed += (_, _) => ControllerItemToViewModel();
        NewCommand.Executed += (_, _) => ControllerItemToViewModel();
        DeleteCommand.Executed += (_, _) => ControllerItemToViewModel();
    }

    private void ControllerItemToViewModel()
    {
        Name = itemController?.Item?.Name;
        Bemerkung = itemController?.Item?.Bemerkung;
        Farbe = itemController?.Item?.Farbe;
        // With no item, nothing can be edited, and NameReadOnly follows from this below.
        ReadOnly = itemController?.Item == null;
        // For example an item named "_x" is shown as "<Suchergebnisse>"; the check in
        // OnPropertyChanged keeps this placeholder from being written into the item's name.
        if (Name?.StartsWith("_") ?? false)
            Name = suchergebnisse;
        NameReadOnly = ReadOnly || (Name != null && Name == suchergebnisse);
    }

    protected override void OnPropertyChanged(string? propertyName, object? before, object? after)
    {
        base.OnPropertyChanged(propertyName, before, after);
        if (!NoLoading && itemController?.Item != null)
        {
            if (propertyName == nameof(Name))
            {
                var newName = after as string;
                // Only the placeholder text is skipped, so a real rename reaches the item while
                // the placeholder never replaces the stored underscore name.
                if (newName != suchergebnisse)
                    itemController.Item.Name = newName;
            }
            else if (propertyName == nameof(Bemerkung))
                itemController.Item.Bemerkung = after as string;
            else if (propertyName == nameof(Farbe))
                itemController.Item.Farbe = after as int?;
        }
    }

    protected override void Load(int adressListeId)
    {
        base.Load(adressListeId);
        // Read after the base load, so the view gets the data source of the entries for the record
        // that was just loaded.
        DataSourceListen = itemController.DataSourceListe;
    }
}
