/*
 * Shows the superuser ribbon group only when the resolved parameters mark the current user as
 * superuser; otherwise it is hidden.
 */
using Autofac;
using DevExpress.XtraBars.Ribbon;
using VELVORA.Core;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Forms.Initializer
{
    // "nicht löschen"
    // die Klasse wird über Reflection im BLDIFactoryProvider aufgerufen
    class SuperuserGroupVisibilityInitializer
    {
        public SuperuserGroupVisibilityInitializer(RibbonPageGroup ribbonPageGroupSuperuser, IComponentContext context)
        {
            var param = context.Resolve<IGEObüroParameter>();
            ribbonPageGroupSuperuser.Visible = param.IsSuperuser;
        }
    }
}
