/*
 * Reports whether something is allowed, along with a tag of type T.
 */
namespace VELVORA.Core.Security
{
  public interface IPolicy<T>
  {
    bool Allowed { get; }
    T Tag { get; }
  }
}
