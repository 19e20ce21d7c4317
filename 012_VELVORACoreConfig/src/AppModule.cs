/*
 * Autofac module that registers the application runner as one shared instance; its constructor
 * publishes the instance that ProgramStarter checks and registers.
 */
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Views;

namespace VELVORA.Core.Config;

public class AppModule : Module
{
    public static IModule Instance { get; set; }

    protected internal AppModule() => Instance = this;

    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);
        builder.RegisterType<ApplicationRunner>().As<IApplicationRunner>().SingleInstance();
    }
}
