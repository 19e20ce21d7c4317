/*
 * One-method contract: Startup takes no arguments and returns nothing.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface IStartManager
    {
        void Startup();
    }
}
