/*
 * Declares Load by int id returning bool, a nullable Id, and GetValue by name.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IIdModelReader
    {
        object GetValue(string name);
        bool Load(int id);
        int? Id { get; }
    }
}
