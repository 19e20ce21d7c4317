/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace VELVORA.GEObüro.Assets.Toolbox
{
    public class ToolboxBitmapRoot
    {
        public ToolboxBitmapRoot()
        {
        }
    }
}
