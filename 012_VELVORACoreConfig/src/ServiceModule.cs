/*
 * Autofac module registering the process service, with a new instance on every resolve.
 */
using Autofac;
using VELVORA.Core.Contracts.Services;

namespace VELVORA.Core.Config;

public class ServiceModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);

        builder.RegisterType<VELVORA.Core.IO.ProcessService>().As<IProcessService>();
    }
}
