/*
 * Autofac module for the user interface: it nests the forms and settings modules and registers
 * resolvers, splash screen and main view runner. Its helpers let a derived module register views
 * as IView under a key, and application and form views also under the key's string. Each view is
 * built with its form or control resolved in a fresh child lifetime scope, which RegisterForView
 * may fill with registrations for that view.
 */
using Autofac;
using Autofac.Builder;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Data;
using VELVORA.Core.Forms.Views;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Config;

//https://autofac.readthedocs.io/en/latest/configuration/modules.html#

public class ViewModule : Module
{
    public static IModule Instance { get; set; }

    protected ViewModule() => Instance = this;

    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);
        // Uses the lazily created instances, so a derived forms or settings module constructed
        // beforehand is the one loaded.
        builder.RegisterModule(FormsModule.Instance);
        builder.RegisterModule(SettingsModule.Instance);
        builder.RegisterType<ImageListRepository>().InstancePerLifetimeScope();
        builder.RegisterType<FormResolver>();
        builder.RegisterType<ControlResolver>();
        builder.RegisterType<DummySplashScreen>().As<ISplashScreen>().SingleInstance();
        builder.RegisterType<MainViewRunner>().As<IMainViewRunner>().InstancePerLifetimeScope();
    }

    /// <summary>
    /// Wraps the per-view hook as the configuration action that BeginLifetimeScope expects.
    /// </summary>
    private Action<ContainerBuilder> GetContainerBuilder<V>(V view) => b => RegisterForView(view, b);

    protected virtual void RegisterForView<V>(V view, ContainerBuilder builder)
    { }

    protected internal IRegistrationBuilder<ApplicationView, ConcreteReflectionActivatorData, SingleRegistrationStyle> RegisterApplicationView<T, V>(ContainerBuilder builder, V view) where T : Form
    {
        return RegisterView<T, V, ApplicationView>(builder, view);
    }

    protected internal IRegistrationBuilder<FormView, ConcreteReflectionActivatorData, SingleRegistrationStyle> RegisterFormView<T, V>(ContainerBuilder builder, V view, bool modal, bool cancelExceptionActive = true) where T : Form
    {
        // FormView's constructor bool parameters are matched by name, so they must be called modal
        // and cancelExceptionActive exactly.
        return
            RegisterView<T, V, FormView>(builder, view)
            .WithParameter(
                (pi, ctx) => pi.ParameterType == typeof(bool) && pi.Name == nameof(modal),
                (pi, ctx) => modal)
            .WithParameter(
                (pi, ctx) => pi.ParameterType == typeof(bool) && pi.Name == nameof(cancelExceptionActive),
                (pi, ctx) => cancelExceptionActive
                );
    }

    private IRegistrationBuilder<S, ConcreteReflectionActivatorData, SingleRegistrationStyle> RegisterView<T, V, S>(ContainerBuilder builder, V view) where T : Form
    {
        return
            builder.RegisterType<S>().Named<IView>(view.ToString()).Keyed<IView>(view)
            .WithParameter(
                (pi, ctx) => pi.ParameterType == typeof(Form),
                (pi, ctx) =>
                {
                    var reg = GetContainerBuilder(view);
                    var ctnr = ctx.Resolve<ILifetimeScope>();

                    return
                        ctx.Resolve<FormResolver>(
                            new TypedParameter(typeof(ILifetimeScope), ctnr.BeginLifetimeScope(reg))
                            ).Assign<T>();
                });
    }

    protected void RegisterControlView<T, V>(ContainerBuilder builder, V view) where T : Control
    {
        builder.RegisterType<ControlView>().Keyed<IView>(view)
            .WithParameter(
                (pi, ctx) => pi.ParameterType == typeof(Form),
                (pi, ctx) => ctx.ResolveNamed<Form>("MainForm"))
            .WithParameter(
                (pi, ctx) => pi.ParameterType == typeof(Control),
                (pi, ctx) =>
                {
                    var reg = GetContainerBuilder(view);
                    var ctnr = ctx.Resolve<ILifetimeScope>();

                    return ctx.Resolve<ControlResolver>(
                        new TypedParameter(typeof(ILifetimeScope), ctnr.BeginLifetimeScope(reg))
                        ).Assign<T>();
                });
    }
}
