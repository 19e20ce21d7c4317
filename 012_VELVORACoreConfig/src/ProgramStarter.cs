/*
 * Builds the Autofac container from the view, business, data and application modules plus an
 * optional callback, then resolves and runs the application runner. The modules' static Instance
 * properties must have been set by constructing their derived classes first, or building throws.
 * Subclasses hook in through RunInit, which can cancel the run, and FinishInit, which runs before
 * the splash screen is hidden.
 */
using Autofac;
using Autofac.Core;
using Autofac.Core.Lifetime;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using System;

namespace VELVORA.Core.Config;

public class ProgramStarter : IProgramStarter, IDisposable
{
    public static IProgramStarter Instance;

    protected ProgramStarter()
    {
        Instance = this;

        CommunicatorExtensions.Clipboard = new ClipboardAccess();
    }

    public IContainer IoC { get; private set; }

    public void Run()
    {
        // A second Run first finishes the previous container before replacing it.
        if (IoC != null)
            Finish();

        IoC = CreateContainer();

        if (RunInit())
            IoC.Resolve<IApplicationRunner>().Run();
    }

    protected virtual bool RunInit() => true;

    public void Finish()
    {
        FinishInit();
        if (IoC != null)
            IoC.Resolve<ISplashScreen>().Hide();
    }

    protected virtual void FinishInit()
    {
    }

    private IContainer CreateContainer()
    {
        var builder = new ContainerBuilder();
        VerifyRegisterModule();
        builder.RegisterModule(ViewModule.Instance);
        builder.RegisterModule(BLModule.Instance);
        builder.RegisterModule(DALModule.Instance);
        builder.RegisterModule(AppModule.Instance);

        // Runs after all modules, so its registrations take precedence as Autofac defaults.
        Register?.Invoke(builder);

        return builder.Build();
    }

    public Action<ContainerBuilder> Register { get; set; }

    private void VerifyRegisterModule()
    {
        VerifyRegisterModule(ViewModule.Instance, typeof(ViewModule).FullName);
        VerifyRegisterModule(BLModule.Instance, typeof(BLModule).FullName);
        VerifyRegisterModule(DALModule.Instance, typeof(DALModule).FullName);
        VerifyRegisterModule(AppModule.Instance, typeof(AppModule).FullName);
    }

    private void VerifyRegisterModule(object instance, string className)
    {
        // NotImplementedException signals that no derived module was constructed.
        if (instance == null)
            throw new NotImplementedException(string.Format("Die Klasse {0} wurde nicht instanziert.", className));
    }

    public void Dispose() => IoC?.Dispose();
}
