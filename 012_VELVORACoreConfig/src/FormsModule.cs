/*
 * Autofac module registering the user communicator, application controller and system information,
 * reachable through a lazily created shared instance.
 */
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Data;
using VELVORA.Core.Forms.Views;

namespace VELVORA.Core.Config;

//https://autofac.readthedocs.io/en/latest/configuration/modules.html#

public class FormsModule : Module
{
    private static IModule instance;
    public static IModule Instance
    {
        get
        {
            // A derived instance constructed earlier has already filled the field, so no base
            // instance is created.
            if (instance == null)
                instance = new FormsModule();
            return instance;
        }
    }

    protected FormsModule() => instance = this;

    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);

        // Default lifetime applies, so each resolve creates a new communicator.
        builder.Register(c => CoreFactory.CreateUserCommunicator(null)).As<IUserCommunicator>();
        builder.RegisterType<ApplicationController>().As<IApplicationController>().SingleInstance();
        builder.RegisterType<SystemInfo>().As<ISystemInfo>().SingleInstance();
    }
}
