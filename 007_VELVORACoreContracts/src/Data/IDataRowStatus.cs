/*
 * Declares status queries for new, deleted and modified, plus a Delete action.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IDataRowStatus
    {
        bool IsNew();
        bool IsDeleted();
        bool IsModified();
        void Delete();
    }
}
