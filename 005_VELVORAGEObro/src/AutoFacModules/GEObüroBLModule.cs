using System;
using System.Windows.Forms;
using Autofac;
using Autofac.Builder;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Config;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Views;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Adresse;
using VELVORA.GEObüro.Adresse.Auftrag;
using VELVORA.GEObüro.Adresse.Data;
using VELVORA.GEObüro.Aktenfinder.Conditions;
using VELVORA.GEObüro.Aktenfinder.Models;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.Auftrag.Adresse;
using VELVORA.GEObüro.AuftragAdresse;
using VELVORA.GEObüro.AuftragAdresse.Dal;
using VELVORA.GEObüro.Benutzereinstellungen;
using VELVORA.GEObüro.Auskunft;
using VELVORA.GEObüro.Auskunft.Behaviors;
using VELVORA.GEObüro.Auskunft.DAL;
using VELVORA.GEObüro.Auskunft.Forms;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.DAL.Drucken;
using VELVORA.GEObüro.DAL.Forderungsliste;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dienstreisen.Dienstplan;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Drucken.Forms;
using VELVORA.GEObüro.GBBenutzer;
using VELVORA.GEObüro.Gemarkungs;
using VELVORA.GEObüro.GeoMap;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.Lohndaten;
using VELVORA.GEObüro.StatistikAufträge.Auftragsbestand;
using VELVORA.GEObüro.Vorgangs;
using VELVORA.GEObüro.Vorgangs.Dal;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using BemerkungPolicy = VELVORA.GEObüro.Auftrag.Bemerkung.BemerkungPolicy;
using LohnexportEnum = VELVORA.GEObüro.Parameter.GEObüroEinstellungen.LohnexportEnum;
using VorgangsController = VELVORA.GEObüro.Vorgangs.VorgangsController;
using VorgangsQuery = VELVORA.GEObüro.Vorgangs.Dal.VorgangsQuery;
using VorgangsRepository = VELVORA.GEObüro.Vorgangs.Dal.VorgangsRepository;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// The program's start and business registrations: the command-line parameters, the
    /// requirements check, the start manager, the licence managers, the settings, the services
    /// and documents modules, what the main window needs (print queue, process messages), the
    /// values that the screens' classes take (settings, rights, the main window's filters) and
    /// the lists of the order and address screens' selection.
    /// IInitialization stays Core.Config's (BLModule): no part holds a program class for it.
    /// The modules that take run-time arguments (SFibuExportModule, BuchungsExportModule,
    /// GeldTransferModule, SerienbriefModule) or read the database while registering (the
    /// editors' modules, through Editors.IoC) are built by their callers into their own
    /// containers, as before.
    /// </summary>
    public class GEObüroBLModule : BLModule
    {
        public GEObüroBLModule()
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // The settings (IGEObüroEinstellungen) through the settings loader, before the main
            // window exists.
            RegisterForGEObüroEinstellungen.Register(builder);

            // The program's services (user communicator, wait dialogs, controllers, processes),
            // the documents module (document stores; it brings DataExportModule) and the
            // address data.
            builder.RegisterModule(new ServiceModule());
            builder.RegisterModule(new DokumentenModule());
            builder.RegisterModule(new ArtikelstammModule());

            // The command-line parameters: GEObüro.Forms' GEObüroParameter, which reads
            // Environment.GetCommandLineArgs. GBForm holds the one instance the whole program
            // uses (GBForm.GEObüroParameter); the container hands out that instance.
            builder.Register(c => GBForm.GEObüroParameter).As<IGEObüroParameter>().ExternallyOwned();

            // The requirements check (GEObüro.IO): runs when resolved, before the initialization.
            builder.RegisterType<Requirements>().As<IRequirements>().SingleInstance();
            builder.RegisterType<StartManager>().As<IStartManager>().AsSelf().SingleInstance();

            // The licence manager. Once a licence file exists it is initialised and checked as
            // the main window's licence (GEObüroMain.LizenzManager, which GBDB's connection also
            // reads); without one, Requirements ends the start (licence file missing). Nothing
            // here eases the check.
            builder.RegisterType<LizenzManager>().AsSelf().As<ILizenzManager>().SingleInstance()
                .OnActivated(e =>
                {
                    if (e.Instance.ExistLizenzFile())
                        GEObüroMain.InitLizenzWithVerification(null, e.Instance);
                });
            builder.RegisterType<DbApplicationName>().AsSelf();
            builder.RegisterType<BenutzerLizenzManager>().AsSelf().SingleInstance();
            builder.RegisterType<Data.Models.BenutzerRepository>().As<IBenutzerRepository>().AsSelf();

            // Process messages between GEObüro processes (taskbar calls), as GEObüroRunner builds
            // them.
            builder.Register(c => GEObüroRunner.CreateProcessMessageManager(
                    c.Resolve<IGEObüroParameter>(), GBDB.Instance, c.Resolve<IUserCommunicator>()))
                .As<IProcessMessageManager>().SingleInstance();

            // The print queue of the main window: the logged-on user's jobs, the address shown as
            // the address data manager formats it, staff addresses hidden where the rights say so,
            // polled at the program's monitor interval.
            builder.Register(c => new DruckQuery(new AdressDataManager().AdressName,
                    () => !GEObüroMain.meineRechte.Mitarbeiteradressen_sperren, GBForm.UserID))
                .AsSelf();
            builder.RegisterType<DruckRepository>().As<IDataRowItemRepository<IDruckItem>>().AsSelf();
            builder.Register(c => new TimeTrigger(GEObüroMain.DokumentenMonitorMillisecondsInterval))
                .As<ITimeTrigger>();
            builder.RegisterType<DokumentFile>().As<IDokumentFile>();
            builder.RegisterType<DruckOptionSettings>().As<IDruckOptionSettings>();
            builder.RegisterType<DruckController>().AsSelf().SingleInstance();

            RegisterScreenWerte(builder);

            // The lists of the order screen's selected orders; the address screen's scope gets its
            // own (AdresseListenModule).
            RegisterAuswahlListen<AuftragViewModel, AuftragAdresseQueryBuilder, GBAuftragAdresseFilteredByAuftragQuery>(builder,
                "#Auftrag", "#Adresse", true, Zugriffsrechte.Auftrag_Vorgang, Zugriffsrechte.Auftrag_AuftragGemarkung,
                c => new AuftragTableQuery("GBAuftragGemarkung", c.Resolve<AuftragAdresseQueryBuilder>(), c.Resolve<Lazy<IIdSelections>>()),
                c => c.Resolve<MasterAuftragAdresseFilteredByAuftragQuery>());
            builder.RegisterType<AdresseListenModule>().Keyed<Module>(ViewTypes.Adresse);
        }

        /// <summary>
        /// The settings, rights and main window parts that the screens' classes take as values
        /// (read when the screen is opened, after the logon), each by its parameter name.
        /// </summary>
        private static void RegisterScreenWerte(ContainerBuilder builder)
        {
            // The order and address screens' map: sum rows (GBBasisListe) get no marker.
            builder.RegisterType<GeoMapData>().As<IGeoMapData>().InstancePerLifetimeScope()
                .WithParameter("summenSpaltenName", GBBasisListe.SummenSpaltenName);
            Klasse<GoogleMapGeocoding>(builder, ("getGeocodingApiKey", c => (Func<string>)(() => GEObüroMain.GBEinstellungen.VelvoraGoogleGeocodingApiKey)))
                .As<IGeocoding>();
            Klasse<TechnDatenExplorerController>(builder, ("techPfadVorlage", c => GEObüroMain.GBEinstellungen.TechPfadVorlage));

            // The lists that the main window's order filter narrows.
            Klasse<LagerortCondition>(builder, ("GetAuftragFilter", c => (Func<string>)(() => AuftragFilter("GBAuftrag.ID"))));
            Klasse<ForderungslisteQuery>(builder, ("getAuftragFilter", c => (Func<string>)(() => AuftragFilter("GBAuftrag.ID"))));
            Klasse<AuftragsbestandQuery>(builder, ("getAuftragFilterExpression", c => (Func<string, string>)AuftragFilter));
            Klasse<AkteRepository>(builder, ("GetUserId", c => (Func<int>)(() => GBForm.UserID)));
            Klasse<PivotGridControlColumnInitializer>(builder, ("isExecuteOnDoubleClick", c => (Func<bool>)(() => GEObüroMain.gbform.ExecuteOnDoubleClick)));

            // The full-text search: the main window's firm filter (its order filter: AnsichtenModule),
            // as its filter labels show them (SetLabelFilteringEnabledBehavior), and its search box.
            builder.Register(c => GEObüroMain.gbform.FirmaFilterCombobox).ExternallyOwned();
            Klasse<AuskunftController>(builder,
                ("hasArchiviertFilter", c => (Func<bool>)(() => !GEObüroMain.gbform.AuftragFilterCombobox.ShowAlleAufträge)),
                ("hasFirmaFilter", c => (Func<bool>)(() => GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.Enabled)),
                ("hasListenFilter", c => (Func<bool>)(() => GEObüroMain.gbform.AuftragFilterCombobox.GetSelectedFilterTyp().HasValue)));
            Klasse<QueryDefinitionParameter>(builder, ("userAuftragsRechte", c => GEObüroMain.meineRechte.AuftragsRechte));
            Klasse<MitarbeiteradressenSperrenFilter>(builder, ("isFilterActive", c => (Func<bool>)(() => GEObüroMain.meineRechte.Mitarbeiteradressen_sperren)));
            builder.Register(c => new LoadViewModelOnTextEditReturnBehavior(c.Resolve<AuskunftViewModel>(), c.Resolve<AuskunftControl>().TextEditSuchbegriffe))
                .InstancePerLifetimeScope();

            // The print list, as the main window's print queue and its context menu
            // (GridContextMenuExtensions.AddDruckliste) take the user's rights.
            Klasse<DrucklisteQuery>(builder,
                ("mitarbeiteradressenSperren", c => (Func<bool>)(() => GEObüroMain.meineRechte.Mitarbeiteradressen_sperren)),
                ("ownedPrintJobsOnly", c => (Func<bool>)(() => GEObüroMain.meineRechte.OwnedPrintjobsOnly)),
                ("userId", c => (Func<int>)(() => GBForm.UserID)));
            Klasse<DrucklisteItemManager>(builder, ("userId", c => GBForm.UserID),
                ("ownAllDocuments", c => (Func<bool>)(() => GEObüroMain.meineRechte.ShowAllDokumenteImMonitor)));
            Klasse<DrucklisteController>(builder,
                ("canDelete", c => (Func<bool>)(() => GEObüroMain.GetZugriffsRecht(Zugriffsrechte.Druckliste).Löschen.Erlaubt)),
                ("editWithDokumentMonitor", c => (Action<int>)GEObüroMain.gbform.EditDokumentMonitorItem));

            Klasse<LohndatenController>(builder, ("GetLohnpfad", c => (Func<string>)(() => GEObüroMain.GBEinstellungen.Lohnpfad)));
            Klasse<LohndatenViewModel>(builder, ("GetLohn", c => (Func<LohnexportEnum>)(() => GEObüroMain.GBEinstellungen.Lohn)));

            Klasse<BenutzerController>(builder, ("getAnzahlMobileLizenzen", c => (Func<int>)(() => GEObüroMain.LizenzManager.Module.CountBsMobile)));
            Klasse<Windows.Forms.Controls.GBBenutzer>(builder, ("policy", c => c.Resolve<BenutzerPolicy>()));

            // The user settings: the settings and their details in one data set, both filtered by
            // the user that the settings query holds; the view service closes the screens of the
            // main window (FormDetail) that hosts this screen.
            Klasse<BenutzereinstellungDetailsQuery>(builder, ("benutzereinstellungenQuery", c => c.Resolve<BenutzereinstellungenQuery>()));
            Klasse<GBBenutzereinstellungenController>(builder,
                ("repository", c => new DataSetRepository(c.Resolve<GBBenutzereinstellungenRepository>(), c.Resolve<GBBenutzereinstellungDetailsRepository>())),
                ("selectBenutzereinstellungen", c => c.Resolve<BenutzereinstellungenQuery>()),
                ("viewService", c =>
                {
                    var screen = c.Resolve<Lazy<Control>>();
                    return new MdiFormViewService(new Lazy<Form>(() => screen.Value.FindForm()), new Lazy<GEObüroMain>(() => GEObüroMain.gbform));
                }));

            // The order's remarks: the editor column as the settings allow it.
            Klasse<BemerkungPolicy>(builder,
                ("defaultPolicy", c => AuswahlPolicy(c.ResolveKeyed<BL.ViewModel.MultiObjektViewModel>(ViewTypes.Bemerkung))),
                ("getBearbeiterBemerkungEnabled", c => (Func<bool>)(() => GEObüroMain.GBEinstellungen.BearbeiterBemerkungEnabled)));

            // The order addresses' verifier checks the tables that the adapter holds.
            builder.Register(c => c.Resolve<AuftragAdresseAdapterRepository>().Repositories);

            // The cases of the selected orders or addresses.
            Klasse<VorgangsQueryBuilder>(builder,
                ("keineGeldbeträge", c => (Func<bool>)(() => GEObüroMain.meineRechte.Keine_Geldbeträge)),
                ("xdruVorgängeAnzeigen", c => (Func<bool>)(() => GEObüroMain.meineRechte.XDRUVorgängeAnzeigen)));
            Klasse<VorgangsController>(builder, ("xdruVorgängeAnzeigen", c => (Func<bool>)(() => GEObüroMain.meineRechte.XDRUVorgängeAnzeigen)));
            builder.RegisterType<AuftragAdresseVorgangsQuery>().As<VorgangsQuery>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// The lists that a screen shows for its selected orders or addresses (cases, parcels,
        /// order addresses): the selection is the screen's view model, whose column
        /// (fkColumnName) the lists filter by and fill in new rows; the order addresses' grid
        /// edits the other side of the link (detailsColumnName) and, in the order screen, asks
        /// before it removes an address that the order still uses; cases and parcels open under
        /// the screen's right for them.
        /// </summary>
        internal static void RegisterAuswahlListen<TAuswahl, TQueryBuilder, TDetailsQuery>(ContainerBuilder builder,
            string fkColumnName, string detailsColumnName, bool checkRefsOnDelete, Zugriffsrechte vorgänge, Zugriffsrechte gemarkungen,
            Func<IComponentContext, ISelectQuery> gemarkungsQuery, Func<IComponentContext, ISelectQuery> auftragAdresseQuery)
            where TAuswahl : IIdSelections
            where TQueryBuilder : IAuftragAdresseQueryBuilder
            where TDetailsQuery : BaseGBAuftragAdresseQuery
        {
            builder.Register(c => c.Resolve<TAuswahl>()).As<IIdSelections>().InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<TQueryBuilder>()).As<IAuftragAdresseQueryBuilder>().InstancePerLifetimeScope();
            builder.RegisterType<TDetailsQuery>().As<BaseGBAuftragAdresseQuery>().InstancePerLifetimeScope();
            builder.Register(gemarkungsQuery).Keyed<ISelectQuery>(ViewTypes.Gemarkung).InstancePerLifetimeScope();
            builder.Register(auftragAdresseQuery).Keyed<ISelectQuery>(ViewTypes.AuftragAdresse).InstancePerLifetimeScope();

            (string, Func<IComponentContext, object>) fk = ("fkColumnName", c => fkColumnName);
            (string, Func<IComponentContext, object>) details = ("detailsColumnName", c => detailsColumnName);
            Klasse<VorgangsViewModel>(builder, fk, ("zugriffsrecht", c => GEObüroMain.GetZugriffsRecht(vorgänge)));
            Klasse<VorgangsRepository>(builder, fk, ("druckListeZugriffsrecht", c => GEObüroMain.GetZugriffsRecht(Zugriffsrechte.Druckliste)));
            Klasse<GemarkungsViewModel>(builder, fk, ("zugriffsrecht", c => GEObüroMain.GetZugriffsRecht(gemarkungen)));
            Klasse<AuftragAdresseViewModel>(builder, fk);
            Klasse<DetailsGBAuftragAdresseRepository>(builder, fk);
            Klasse<AuftragAdresseInfoRepository>(builder, fk);
            Klasse<GBAuftragAdresseGemarkungRepository>(builder, fk);
            Klasse<GBAuftragAdresseFilteredByHauptauftragRepository>(builder, fk);
            Klasse<AuftragAdresseSynchronizer>(builder, details);
            Klasse<AuftragAdresseDetailsPolicy>(builder, details, ("defaultPolicy", c => AuswahlPolicy(c.Resolve<AuftragAdresseViewModel>())));
            Klasse<AuftragAdressePolicy>(builder, ("checkRefsOnDelete", c => checkRefsOnDelete),
                ("defaultPolicy", c => AuswahlPolicy(c.Resolve<AuftragAdresseViewModel>())));
        }

        /// <summary>
        /// A program class as ProgrammKlassenModule makes it (attribute filters, once per
        /// lifetime scope), with the values the container cannot find, by parameter name.
        /// </summary>
        internal static IRegistrationBuilder<T, ConcreteReflectionActivatorData, SingleRegistrationStyle> Klasse<T>(
            ContainerBuilder builder, params (string name, Func<IComponentContext, object> wert)[] werte)
        {
            var registration = builder.RegisterType<T>().AsSelf().WithAttributeFiltering().InstancePerLifetimeScope();
            foreach (var (name, wert) in werte)
                registration.WithParameter((p, c) => p.Name == name, (p, c) => wert(c));
            return registration;
        }

        /// <summary>
        /// A tab list's policy (as VorgangsPolicy and GemarkungsPolicy): it edits only what its
        /// selection allows.
        /// </summary>
        private static IPolicy AuswahlPolicy(IIdSelections auswahl) => new IdSelectionsPolicy(new Lazy<IIdSelections>(() => auswahl));

        private static string AuftragFilter(string spalte) => GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression(spalte);
    }

    /// <summary>
    /// The lists of the address screen's selected addresses (GEObüroBLModule.RegisterAuswahlListen);
    /// FormDetail adds this module to the address screen's scope. Its orders are those that the
    /// main window's order filter lets through.
    /// </summary>
    public class AdresseListenModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            GEObüroBLModule.RegisterAuswahlListen<AdresseViewModel, AdresseQueryBuilder, GBAuftragAdresseFilterByAdresseQuery>(builder,
                "#Adresse", "#Auftrag", false, Zugriffsrechte.Adresse_Vorgang, Zugriffsrechte.Adresse_AuftragGemarkung,
                c => new AdresseTableQuery("GBAuftragGemarkung", c.Resolve<AdresseQueryBuilder>()),
                c => new MasterAdresseAuftragFilteredByAdresseQuery(c.Resolve<GBAuftragAdresseQueryFactory>(), c.Resolve<AdresseQueryBuilder>(),
                    () => GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("#Auftrag"), c.Resolve<Lazy<IIdSelections>>()));
        }
    }
}
