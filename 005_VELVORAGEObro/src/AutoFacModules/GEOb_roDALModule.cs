using System;
using System.Linq;
using System.Reflection;
using Autofac;
using VELVORA.Core.Config;
using VELVORA.Core.Contracts.DI;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// The program's data access: the connector is the program's GBDB (its connection comes from
    /// the data-link file GBDB selects, with the licence's password), handed out through
    /// DbConnectorAdapter, which leaves the shared connection open when a scope ends. It replaces
    /// Core.Config's UdlDbConnector registration. The program's classes marked
    /// [ComponentService(type)] are registered as that type, those marked
    /// [ScopedComponentService(type)] once per lifetime scope.
    /// </summary>
    public class GEObüroDALModule : DALModule
    {
        public GEObüroDALModule()
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterModule(new DataBaseModule());
            RegisterComponentServices(builder, typeof(GEObüroDALModule).Assembly);
        }

        /// <summary>
        /// Registers every concrete class of the assembly that carries ComponentServiceAttribute.
        /// </summary>
        public static void RegisterComponentServices(ContainerBuilder builder, Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Classes whose base types cannot be loaded are left out; the others still count.
                types = e.Types.Where(t => t != null).ToArray();
            }

            foreach (var type in types.Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition))
            {
                var attribute = type.GetCustomAttribute<ComponentServiceAttribute>(false);
                if (attribute == null)
                    continue;
                var registration = builder.RegisterType(type).As(attribute.ServiceType ?? type);
                if (attribute is ScopedComponentServiceAttribute)
                    registration.InstancePerLifetimeScope();
            }
        }
    }
}
