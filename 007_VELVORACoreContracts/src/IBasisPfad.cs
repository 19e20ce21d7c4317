/*
 * Exposes one read-only string property, Basispfad, with no other members.
 */
namespace VELVORA.Core.Contracts
{
    public interface IBasisPfad
    {
        string Basispfad { get; }
    }
}
