/*
 * Declares one step that produces a select command string.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IQueryBuilder
    {
        string GetSelectCommand();
    }

}
