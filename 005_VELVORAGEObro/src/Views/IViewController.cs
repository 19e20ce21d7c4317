using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Views
{
    /// <summary>
    /// Opens the view that is registered under a ViewTypes value.
    /// </summary>
    public interface IViewController : Core.Forms.Views.IViewController<ViewTypes>
    {
    }
}
