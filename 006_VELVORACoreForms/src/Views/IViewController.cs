/*
 * Shows a view selected by a value of the type parameter.
 */
namespace VELVORA.Core.Forms.Views
{
    public interface IViewController<T>
    {
        void Show(T viewType);
    }
}
