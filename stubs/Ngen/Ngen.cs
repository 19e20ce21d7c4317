// Stand-in for the maker's helper VELVORA.Core.Types.Ngen, which has the .NET Framework's native image generator
// (ngen.exe, a Windows tool) compile the program's assemblies ahead of time so that later starts are faster. That
// tool is not here, so it does nothing.
namespace VELVORA.Core.Types
{
    public class Ngen
    {
        public void GenerateWithHashLog(string hashFile, string[] assemblies, string logKennung, bool debug = false)
        {
        }
    }
}
