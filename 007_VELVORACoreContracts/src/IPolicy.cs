/*
 * Declares edit, delete and add checks; IsEditable also takes a name and a new-row flag.
 */
namespace VELVORA.Core.Contracts
{
    public interface IPolicy
    {
        bool IsEditable(object value, string name, bool isNewRow);
        bool IsDeletable(object value);
        bool AllowAdd();
    }
}
