/*
 * Contract with one parameterless Startup call that returns nothing.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface IStartManager
    {
        void Startup();
    }
}
