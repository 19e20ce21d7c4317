/*
 * Declares three factory methods: default, by name string, and by object key.
 */
namespace VELVORA.Core.Contracts
{
    public interface IServiceCreator<T>
    {
        T Create();
        T CreateByName(string name);
        T CreateByKey(object key);
    }
}
