/*
 * Declares reading and writing named string parameters; reads take a required flag.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IParameterRepository
    {
        string ReadStringParameter(string name, bool required);
        void WriteStringParameter(string name, string val);
    }
}
