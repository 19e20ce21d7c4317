/*
 * Declares execution with any number of T arguments through params.
 */
namespace VELVORA.Core.Contracts.Services
{
    public interface ITrigger<T>
    {
        void Execute(params T[] args);
    }
}
