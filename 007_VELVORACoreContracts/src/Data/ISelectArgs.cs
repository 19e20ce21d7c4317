/*
 * Declares select arguments: settable SqlString and ElementTyp, and a read-only ElementId.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface ISelectArgs
    {
        string SqlString { get; set; }
        string ElementId { get; }
        string ElementTyp { get; set; }
    }

}
