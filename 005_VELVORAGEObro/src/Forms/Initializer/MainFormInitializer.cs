/*
 * Sets the main window title to the product name, the version from the parameters and the office
 * name from LizenzManager, separated by spaces and a dash.
 */
using Autofac;
using DevExpress.XtraBars.Ribbon;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Lizenzen;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms.Initializer
{
    // "nicht löschen"
    // die Klasse wird über Reflection im BLDIFactoryProvider aufgerufen
    class MainFormInitializer
    {
        public MainFormInitializer(RibbonForm form, IComponentContext context)
        {
            var param = context.Resolve<IGEObüroParameter>();
            var lizenz = context.Resolve<LizenzManager>();
            form.Text = Application.ProductName + " " + param.Version + " - " + lizenz.BueroName;
        }
    }
}
