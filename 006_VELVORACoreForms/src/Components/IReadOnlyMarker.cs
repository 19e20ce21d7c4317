/*
 * Answers, per column name, whether an entity's value is read-only.
 */
namespace VELVORA.Core.Forms.Components
{
    public interface IReadOnlyMarker
    {
        bool IsReadOnly(string columnName);
    }
}
