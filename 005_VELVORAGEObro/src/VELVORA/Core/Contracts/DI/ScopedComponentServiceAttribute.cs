using System;

namespace VELVORA.Core.Contracts.DI
{
    /// <summary>
    /// Marks a class as a component of the container, registered as the given service type with one instance per
    /// lifetime scope.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ScopedComponentServiceAttribute : ComponentServiceAttribute
    {
        public ScopedComponentServiceAttribute(Type serviceType) : base(serviceType)
        {
        }
    }
}
