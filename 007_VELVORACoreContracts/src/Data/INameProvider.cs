/*
 * Declares a lookup from an int id to a name string.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface INameProvider
    {
        string GetNameFrom(int id);
    }

}
