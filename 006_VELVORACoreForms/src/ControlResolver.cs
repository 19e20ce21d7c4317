using Autofac;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Resolves a control from its own lifetime scope, like <see cref="FormResolver"/> does for forms.
    /// </summary>
    public class ControlResolver
    {
        public ControlResolver(ILifetimeScope lifetime)
        {
            Lifetime = lifetime;
        }

        public ILifetimeScope Lifetime { get; }

        /// <summary>
        /// The scope is disposed together with the control.
        /// </summary>
        public T Assign<T>() where T : Control
        {
            T control = Lifetime.Resolve<T>();
            control.Disposed += (_, __) => Lifetime.Dispose();
            return control;
        }
    }
}
