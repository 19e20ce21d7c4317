/*
 * Declares a handler signature that receives only ColumnStyleEventArgs, with no sender.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public delegate void ColumnStyleHandler(ColumnStyleEventArgs e);
}
