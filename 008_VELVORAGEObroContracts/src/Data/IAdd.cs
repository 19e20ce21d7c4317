/*
 * Single-method contract that adds an entry identified only by a name.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IAdd
    {
        void Add(string name);
    }
}
