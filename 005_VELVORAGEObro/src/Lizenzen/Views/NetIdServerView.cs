/*
 * Declares an internal class with nothing but an empty constructor.
 */
namespace VELVORA.GEObüro.Lizenzen.Views
{
    internal class NetIdServerView
    {
        public NetIdServerView()
        {
        }
    }
}
