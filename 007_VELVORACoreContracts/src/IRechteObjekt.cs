/*
 * Exposes one settable boolean, Erlaubt, with no other members.
 */
namespace VELVORA.Core.Contracts
{
    public interface IRechteObjekt
    {
        bool Erlaubt { get; set; }
    }
}
