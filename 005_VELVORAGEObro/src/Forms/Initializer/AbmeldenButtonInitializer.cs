/*
 * Sets the logout button caption to a localized text containing the current user name, resolved
 * from the Autofac context.
 */
using Autofac;
using DevExpress.XtraBars.Ribbon;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Forms.Initializer
{
    // "nicht löschen"
    // die Klasse wird über Reflection im BLDIFactoryProvider aufgerufen
    class AbmeldenButtonInitializer
    {
        public AbmeldenButtonInitializer(BackstageViewButtonItem button, IComponentContext context)
        {
            var param = context.Resolve<IGEObüroParameter>();
            button.Caption = string.Format(ML.ml.ml_string(1165, "Benutzer '{0}' abmelden"), param.UserName);
        }
    }
}
