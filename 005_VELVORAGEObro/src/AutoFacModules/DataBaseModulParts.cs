/*
 * Two Autofac modules for database access. DataBaseModule wraps the global GBDB connection in an
 * adapter, one per lifetime scope. DataExportModule can register that connection itself as a
 * singleton IDbConnector and adds the address data services built on it.
 */
using Autofac;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.RTF.Symbols;

namespace VELVORA.GEObüro.AutoFacModules
{
    public class DataBaseModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.Register(c => new DbConnectorAdapter(GBDB.Instance)).As<IDbConnector>().InstancePerLifetimeScope();
        }
    }

    public class DataExportModule : Module
    {
        /// <summary>
        /// When false, another registration (for example DataBaseModule) must provide IDbConnector,
        /// or resolving AdressDataManager fails.
        /// </summary>
        private readonly bool registerDbConnector;

        public DataExportModule(bool registerDbConnector = true)
        {
            this.registerDbConnector = registerDbConnector;
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            if (registerDbConnector)
            {
                builder.Register<IDbConnector>(c => GBDB.Instance).AsSelf().As<IDbConnector>().SingleInstance();
            }

            // The constructor is fixed to IDbConnector plus the concrete generator. For that
            // reason AdressenWortIndexGenerator is also registered AsSelf below.
            builder.RegisterType<AdressDataManager>()
                .UsingConstructor(typeof(IDbConnector), typeof(AdressenWortIndexGenerator))
                .As<IAdressDataManager>().SingleInstance();
            builder.RegisterType<Data.RTF.Symbols.Adresse>().As<IAdresse>();
            builder.RegisterType<VariablenErsetzer>().As<IVariablenErsetzer>();
            builder.RegisterType<AdressenWortIndexGenerator>().As<IAdressWortIndexCreator>().AsSelf();
            builder.RegisterType<AdressNormalisierer>().As<IAdressNormalisierer>();
        }
    }
}
