/*
 * Autofac module for data access: a per-scope table repository and a singleton connector built
 * from a UDL file beside the executable, whose registration is then passed to an overridable hook.
 */
using Autofac;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.IO;

namespace VELVORA.Core.Config;

public class DALModule : Module
{
    public static IModule Instance { get; set; }

    protected DALModule() => Instance = this;

    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);
        RegisterDal(builder);
        var dbConnectorRegistered = RegisterDbConnector(builder);
        // The base hook is empty; a derived module receives the connector registration to
        // configure it further.
        InitDbConnector(dbConnectorRegistered);
    }

    /// <summary>
    /// One object per lifetime scope serves the base interface, the table interface and the
    /// concrete type.
    /// </summary>
    private void RegisterDal(ContainerBuilder builder) => builder.RegisterType<DataTableRepository>().InstancePerLifetimeScope().As<IBaseRepository>().As<IDataTableRepository>().AsSelf();

    private global::Autofac.Builder.IRegistrationBuilder<IDbConnector, global::Autofac.Builder.SimpleActivatorData, global::Autofac.Builder.SingleRegistrationStyle> RegisterDbConnector(ContainerBuilder builder) => builder.Register<IDbConnector>(context => new UdlDbConnector(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GEObüro.UDL"), null)).As<IDbConnector>().SingleInstance();

    protected virtual void InitDbConnector(global::Autofac.Builder.IRegistrationBuilder<IDbConnector, global::Autofac.Builder.SimpleActivatorData, global::Autofac.Builder.SingleRegistrationStyle> dbConnectorRegistered)
    { }
}
