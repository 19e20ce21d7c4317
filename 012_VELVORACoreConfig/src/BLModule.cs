/*
 * Autofac module wiring business-layer services, including a factory that picks a process manager
 * by name.
 */
using Autofac;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Services;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using System;

namespace VELVORA.Core.Config;

public class BLModule : Module
{
    public static IModule Instance { get; set; }

    protected BLModule() => Instance = this;

    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);
        builder.RegisterGeneric(typeof(ServiceCreator<>)).As(typeof(IServiceCreator<>));

        builder.Register<Func<string, IProcess>>(c =>
        {
            // The context passed to the registration lambda is only valid during that call, so a
            // lasting IComponentContext is captured for the returned factory.
            var cc = c.Resolve<IComponentContext>();
            return named =>
            {
                // Lookup is by lowercase name, so "Export" resolves the ProcessManager named
                // "export"; unknown names get the default ProcessManager.
                named = named.ToLower();
                if (cc.IsRegisteredWithName<ProcessManager>(named))
                    return cc.ResolveNamed<ProcessManager>(named);
                return cc.Resolve<ProcessManager>();
            };
        });

        builder.RegisterType<Dummy>().As<IRequirements>().As<IInitialization>().SingleInstance();
        builder.RegisterType<TimeTriggerController>().As<ITimeTriggerController>().SingleInstance();
    }
}
