/*
 * Returns the integer ID of an order control.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public interface IAuftragControl
    {
        int GetID();
    }
}
