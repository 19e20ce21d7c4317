/*
 * Registers the editor services with Autofac: a pass-through IDbConnector decorator, clipboard and
 * filter services, and the default configurator and descriptor under the type keys the foreign-key
 * factory falls back to. The adapter and the factory are each registered as one shared instance.
 */
using Autofac;
using VELVORA.Core.Forms.Editors.Descriptors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.Core.Forms.Editors {
    public class IoC {

        public static void Register(ContainerBuilder builder) {
            // Returns the connector unchanged; its only effect is storing each decorated connector
            // in the static DataLoadTimestamp.DbConnector, so the last one resolved wins.
            builder.RegisterDecorator<IDbConnector>((context, parameter, connector) => {
                DataLoadTimestamp.DbConnector = connector;
                return connector;
            });
            
            builder.RegisterType<ClipboardAccess>().As<IClipboard>().InstancePerLifetimeScope();
            builder.RegisterType<DefaultFilter>().As<IFindFilter>();
            // Each resolution builds a new DefaultLookUpEditConfigurator with a freshly resolved
            // find filter.
            builder.Register<IRepositoryItemConfigurator>(c => {
                var configurator = new DefaultLookUpEditConfigurator() {
                    FindFilter = c.Resolve<IFindFilter>(),
                };
                return configurator;
            }) .AsSelf ().Keyed<IRepositoryItemConfigurator>(typeof(IRepositoryItemConfigurator));
            builder.RegisterType<RepositoryItemDescriptor>().As<IRepositoryItemDescriptor>().Keyed<IRepositoryItemDescriptor>(typeof(IRepositoryItemDescriptor));

            builder.RegisterType<DefaultRepositoryItemAdapter>().As<IRepositoryItemAdapter>().SingleInstance();
            builder.RegisterType<RepositoryItemForForeignKeyFactory>().As<IRepositoryItemFactory>().SingleInstance();
        }

    }
}
