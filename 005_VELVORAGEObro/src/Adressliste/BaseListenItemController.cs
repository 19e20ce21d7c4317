/*
 * Item controller for a list record that ties its own persistence to a separate
 * BaseListenController holding the record's entries. Each lifecycle override runs the base
 * behaviour and then forwards to the list controller. In this way change checks, rejecting,
 * validation, deleting, loading and saving cover both the record and its entries.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Adressliste;

public class BaseListenItemController<TDataRowItem, TIDataRow> : ItemController<TDataRowItem, TIDataRow, int>
    where TDataRowItem : DataRowItem
    where TIDataRow : IDataRow
{
    private readonly BaseListenController listenController;

    public object? DataSourceListe => listenController.DataSource;

    public BaseListenItemController(IItemRepository<TIDataRow> repository, BaseListenController listenController)
        : base(repository, -1, default, default)
    {
        AllowCreatingNewRowAfterLoad = true;
        this.listenController = listenController;
    }

    public override bool HasChanges()
    {
        return base.HasChanges() || listenController.HasChanges();
    }

    public override void RejectChanges()
    {
        base.RejectChanges();
        listenController.Repository.RejectChanges();
    }

    /// <summary>
    /// Entries are deleted before the record, and both deletes run inside one transaction, which is
    /// committed only if neither call throws.
    /// </summary>
    protected override void DeleteAll()
    {
        using IDbConnectorTransaction dbTransaction = Repository.CreateTransaction();
        listenController.DeleteAll();
        base.DeleteAll();
        dbTransaction.Commit();
    }

    public override void VerifyInputs()
    {
        base.VerifyInputs();
        listenController.VerifyInputs();
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();
        listenController.Load(Id);
    }

    /// <summary>
    /// Runs after the base save, so Id holds the saved record's id, which is passed to the entries
    /// before they are saved themselves.
    /// </summary>
    protected override void AfterSave()
    {
        base.AfterSave();
        listenController.SetAdresslisteId(Id);
        listenController.Save();
    }
}
