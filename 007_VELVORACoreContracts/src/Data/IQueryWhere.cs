/*
 * Declares one step that returns a where clause string.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IQueryWhere
    {
        string GetWhere();
    }

}
