using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Forms.Initializer
{
    /// <summary>
    /// Binds the layout of a form to stored settings.
    /// </summary>
    public interface IFormSettingsInitializer
    {
        void Assign(XtraForm form);
    }
}
