/*
 * Declares a tooltip text lookup for an object id.
 */
namespace VELVORA.Core.Contracts
{
    public interface IToolTipText
    {
        string GetText(object id);
    }
}
