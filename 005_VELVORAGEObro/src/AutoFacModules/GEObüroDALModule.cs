using System;
using System.Linq;
using System.Reflection;
using Autofac;
using VELVORA.Core.Config;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.DI;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Adressliste;
using VELVORA.GEObüro.Aufgaben;
using VELVORA.GEObüro.Aufgaben.Dal;
using VELVORA.GEObüro.Auftragsboard;
using VELVORA.GEObüro.Auftragsboard.Dal;
using VELVORA.GEObüro.Auftragsliste;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.HOAI.Honorartafeln;
using VELVORA.GEObüro.KanbanBoard;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// The program's data access: the connector is the program's GBDB (its connection comes from
    /// the data-link file GBDB selects, with the licence's password), handed out through
    /// DbConnectorAdapter, which leaves the shared connection open when a scope ends. It replaces
    /// Core.Config's UdlDbConnector registration. The program's classes marked
    /// [ComponentService(type)] are registered as that type, those marked
    /// [ScopedComponentService(type)] once per lifetime scope. The lists' controllers are told
    /// their rows, the task and order board queries the user's rights, and the fee tables the HOAI
    /// billing module.
    /// </summary>
    public class GEObüroDALModule : DALModule
    {
        public GEObüroDALModule()
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterModule(new DataBaseModule());
            RegisterComponentServices(builder, typeof(GEObüroDALModule).Assembly);

            // The lists' controllers: those of one item kind read different lists, so each is
            // told its own.
            RegisterListe<AdresslisteController, IListenItem>(builder, c => c.Resolve<AdresslisteRepository>());
            RegisterListe<AuftragslisteController, IListenItem>(builder, c => c.Resolve<AuftragslisteRepository>());
            RegisterListe<AufgabenController, AufgabeItem, IAufgabeItem, AufgabenQuery>(builder);
            RegisterListe<AufgabenGruppenController, AufgabenGruppeItem, IAufgabenGruppeItem, AufgabenGruppenQuery>(builder);
            RegisterListe<AuftragsboardController, AuftragsboardItem, IAuftragsboardItem, AuftragsboardQuery>(builder);
            RegisterListe<VorgangsartGruppenController, AufgabenGruppeItem, IAufgabenGruppeItem, VorgangsartGruppenQuery>(builder);

            // The task board and the order board (Auftragsübersicht) show what the user's rights
            // let him see: only his own tasks, the steps of his rights, without the order filter.
            builder.Register(c => new AufgabenQuery(c.Resolve<IFirmaSelection>(),
                    () => GEObüroMain.meineRechte.NurEigeneAufgaben ? GBForm.UserID : (int?)null))
                .AsSelf().InstancePerLifetimeScope();
            builder.Register(c => new AuftragsboardQuery(c.Resolve<IFirmaSelection>(),
                    GEObüroMain.meineRechte.AuftragsrechteFürAuftragsübersichtDeaktiviert ? null : c.Resolve<IAuftragFilter>(),
                    GEObüroMain.meineRechte.VorgangsRechteFürAuftragsübersicht, c.Resolve<IGEObüroParameter>()))
                .AsSelf().InstancePerLifetimeScope();

            // The HOAI's rules of the fee tables (which positions are the HOAI's own, its standard
            // tables) are the HOAI billing module's: the plug-in HO*.dll that the licence BSHO
            // loads, the licence that also enables the fee tables' screen.
            builder.Register(c => Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies().OfType<IHoai>().First());
        }

        private static void RegisterListe<TController, TItem>(ContainerBuilder builder, Func<IComponentContext, IItemRepository<TItem>> repository)
        {
            builder.RegisterType<TController>()
                .WithParameter((p, c) => p.ParameterType == typeof(IItemRepository<TItem>), (p, c) => repository(c))
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// A list that no repository class holds: the rows of its query.
        /// </summary>
        private static void RegisterListe<TController, T, TItem, TQuery>(ContainerBuilder builder)
            where T : class, TItem where TItem : IDataRow where TQuery : ISelectQuery
        {
            RegisterListe<TController, TItem>(builder, c => new DataRowItemRepository<T, TItem>(c.Resolve<IDbConnector>(), c.Resolve<TQuery>()));
        }

        /// <summary>
        /// Registers every concrete class of the assembly that carries ComponentServiceAttribute.
        /// </summary>
        public static void RegisterComponentServices(ContainerBuilder builder, Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Classes whose base types cannot be loaded are left out; the others still count.
                types = e.Types.Where(t => t != null).ToArray();
            }

            foreach (var type in types.Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition))
            {
                var attribute = type.GetCustomAttribute<ComponentServiceAttribute>(false);
                if (attribute == null)
                    continue;
                var registration = builder.RegisterType(type).As(attribute.ServiceType ?? type);
                if (attribute is ScopedComponentServiceAttribute)
                    registration.InstancePerLifetimeScope();
            }
        }
    }
}
