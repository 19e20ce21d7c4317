/*
 * Hooks the XRechnung editor form into the stored settings for the current user and registers the
 * XRechnung property grid as one serialized setting item under a fixed key.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Initializer;

namespace VELVORA.GEObüro.XRechnungEditor.Initializers
{
    public class XRechnungEditorSettingsInitializer
    {
        public XRechnungEditorSettingsInitializer(XRechnungEditorForm form, IDbConnector dbConnector, IGEObüroParameter parameter)
        {
            var initializer = new FormSettingsInitializer(form, "31A348F1-2D5A-4409-A552-524424312293", dbConnector, parameter.UserID);
            // The grid's control Name serves as this item's identifier.
            var settingsItemXRechnung = new XtraSerializerSettingsItem(form.PropertyGridControlXRechnung, form.PropertyGridControlXRechnung.Name, null, null);
            initializer.SettingsController.SettingItemProvider.AddSettingItem("703E6B06-3D38-4346-A737-FF2094A46DB0", settingsItemXRechnung);
        }
    }
}
