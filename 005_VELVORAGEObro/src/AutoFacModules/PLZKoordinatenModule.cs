/*
 * Wires the postal-code check form into Autofac. The form, its view controller, its user
 * communicator and its database connector each get one instance per lifetime scope. The connector
 * wraps the shared GBDB instance, and the general services come from the ServiceModule.
 */
using Autofac;
using VELVORA.Core.Config;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Services;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Views;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.AutoFacModules;

public class PLZKoordinatenModule : ViewModule
{
    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);

        builder.RegisterType<ViewController>().As<IViewController>().InstancePerLifetimeScope();

        builder.RegisterType<FormPLZPrüfungSettingsInitializer>();
        // After each activation of the form, the settings initializer is resolved and the result
        // is thrown away, so only the work done in creating it takes effect.
        builder.RegisterType<FormPLZPrüfung>()
            .OnActivated(c => c.Context.Resolve<FormPLZPrüfungSettingsInitializer>())
            .InstancePerLifetimeScope();
        builder.Register<IUserCommunicator>(c => VELVORA.Core.Forms.CoreFactory.CreateUserCommunicator()).As<IUserCommunicator>().InstancePerLifetimeScope();             
        RegisterFormView<FormPLZPrüfung, ViewTypes>(builder, ViewTypes.PLZPrüfung, true, true);

        builder.RegisterModule<ServiceModule>();

        // Each lifetime scope gets its own adapter, but every adapter wraps the same
        // GBDB.Instance.
        builder.Register<IDbConnector>(c => new DbConnectorAdapter(GBDB.Instance)).As<IDbConnector>().InstancePerLifetimeScope();
    }
}
