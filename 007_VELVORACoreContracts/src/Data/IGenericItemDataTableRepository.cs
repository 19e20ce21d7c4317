namespace VELVORA.Core.Contracts.Data
{
    /// <summary>
    /// This is a data table repository whose rows are also exposed as items of type I.
    /// </summary>
    public interface IGenericItemDataTableRepository<I> : IDataTableRepository, IItemRepository<I>
    {
    }
}
