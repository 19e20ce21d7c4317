/*
 * Returns a decimal amount through a method rather than a property.
 */
namespace VELVORA.GEObüro.Windows.Forms.Components
{
    public interface IProvideMoney
    {
        decimal Betrag();
    }
}
