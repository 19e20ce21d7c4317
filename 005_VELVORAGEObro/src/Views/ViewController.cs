/*
 * Resolves the IView registered under the given ViewTypes key from the Autofac container and shows
 * it, ignoring the result of Show.
 */
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using System.Diagnostics.CodeAnalysis;

namespace VELVORA.GEObüro.Views
{
    [SuppressMessage("Microsoft.Performance", 
        "CA1812:AvoidUninstantiatedInternalClasses", 
        Justification = "Instantiated by DI framework")]
    internal class ViewController : IViewController, IViewController<ViewTypes>
    {
        private readonly IComponentContext context;

        public ViewController(IComponentContext context)
        {
            this.context = context;
        }

        public void Show(ViewTypes viewType)
        {
            // Autofac throws ComponentNotRegisteredException when no IView is registered under the
            // key.
            context.ResolveKeyed<IView>(viewType).Show();
        }
    }
}
