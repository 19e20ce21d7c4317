/*
 * Autofac module for settings, exposed through a lazily created shared instance that ViewModule
 * nests.
 */
using Autofac;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Settings;

namespace VELVORA.Core.Config;

//https://autofac.readthedocs.io/en/latest/configuration/modules.html#

public class SettingsModule : Module
{
    private static IModule instance;
    public static IModule Instance
    {
        get
        {
            if (instance == null)
                instance = new SettingsModule();
            return instance;
        }
    }

    protected SettingsModule() => instance = this;

    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);

        // Per scope, so each lifetime scope gets its own serialization helper.
        builder.RegisterType<XtraSerializationHelper>().AsSelf().InstancePerLifetimeScope();
        // One shared provider answers both for the interface and the concrete type.
        builder.RegisterType<SettingItemProvider>().As<ISettingItemProvider>().AsSelf().SingleInstance();
    }
}
