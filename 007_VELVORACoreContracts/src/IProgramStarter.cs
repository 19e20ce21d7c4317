/*
 * Declares a Run and a Finish call, both without arguments.
 */
namespace VELVORA.Core.Contracts
{
    public interface IProgramStarter
    {
        void Run();
        void Finish();
    }
}
