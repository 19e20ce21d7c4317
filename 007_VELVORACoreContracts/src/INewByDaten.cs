/*
 * Declares creating a new item from a daten string.
 */
namespace VELVORA.Core.Contracts
{
    public interface INewByDaten
    {
        void New(string daten);
    }
}
