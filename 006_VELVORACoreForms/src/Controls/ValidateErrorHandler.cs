/*
 * Event signature carrying ValidateErrorEventArgs when validation reports an error.
 */
namespace VELVORA.Core.Forms.Controls
{
    public delegate void ValidateErrorHandler(object sender, ValidateErrorEventArgs args);
}
