/*
 * Exposes a read-only Value of the generic type T.
 */
namespace VELVORA.Core.Contracts
{
    public interface IEventArgs<T>
    {
        T Value { get; }
    } 

}
