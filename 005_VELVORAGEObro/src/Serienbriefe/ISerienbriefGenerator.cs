/*
 * Runs mail-merge generation, taking no arguments and returning nothing.
 */
namespace VELVORA.GEObüro.Serienbriefe
{
    public interface ISerienbriefGenerator
    {
        void Generate();
    }
}
