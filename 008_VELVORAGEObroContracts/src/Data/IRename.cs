/*
 * Declares a single operation that renames an object to a given string.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using VELVORA.Core.Contracts.Data;

    public interface IRename
    {
        void Rename(string newName);
    }
}
