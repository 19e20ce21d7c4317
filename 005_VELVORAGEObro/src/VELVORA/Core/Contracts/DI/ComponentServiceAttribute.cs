using System;

namespace VELVORA.Core.Contracts.DI
{
    /// <summary>
    /// Marks a class as a component of the container, registered as the given service type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ComponentServiceAttribute : Attribute
    {
        public ComponentServiceAttribute(Type serviceType)
        {
            ServiceType = serviceType;
        }

        public Type ServiceType { get; }
    }
}
