using System;
using System.Windows.Forms;
using Autofac;
using Autofac.Core;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.Adresse;
using VELVORA.GEObüro.Adresse.Umsätze;
using VELVORA.GEObüro.Adresse.Umsätze.Dal;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.Auftrag.Bemerkung;
using VELVORA.GEObüro.Auftrag.GEOgrafHistorie;
using VELVORA.GEObüro.Auftrag.Nebenkosten;
using VELVORA.GEObüro.Auftrag.Nebenkosten.Dal;
using VELVORA.GEObüro.Auftrag.Tagezeile;
using VELVORA.GEObüro.Auftrag.Tagezeile.Dal;
using VELVORA.GEObüro.Auftrag.Terminliste;
using VELVORA.GEObüro.Auslagenliste;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Dokumente.Data;
using VELVORA.GEObüro.Flurstücksinfo;
using VELVORA.GEObüro.Kurzarbeitübersicht;
using VELVORA.GEObüro.Laufzeiten;
using VELVORA.GEObüro.StatistikAufträge.Gemarkungsstatistik;
using VELVORA.GEObüro.Tagebuchdifferenz;
using VELVORA.GEObüro.Terminplan;
using VELVORA.GEObüro.Verrechnungsliste;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.VorgangAdressliste;
using VELVORA.GEObüro.Zeiterfassung;
using VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Dal;
using VELVORA.GEObüro.VorOrtTermin;
using VELVORA.GEObüro.VorOrtTermin.DAL;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.Init;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// What the screens take by key (KeyFilter with a ViewTypes entry): the table views' view
    /// model, controller and grid, the queries of the lists; the right of each dialog by its
    /// ViewTypes entry (FormDetail hands it to the screen it opens); the main window's firm
    /// selection and order filter; and the settings and callbacks that the on-site appointments and their
    /// summons letters take.
    /// </summary>
    public class AnsichtenModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // The firm chosen in the main window, and its order filter (the order and address
            // lists and the order board filter by it).
            builder.Register(c => (IFirmaSelection)GEObüroMain.gbform).As<IFirmaSelection>().ExternallyOwned();
            builder.Register(c => GEObüroMain.gbform)
                .As<IApplicationUIController>()
                .As<ISettingsUI>()
                .As<IO.IExecutable>()
                .ExternallyOwned();
            builder.Register(c => GEObüroMain.gbform.AuftragFilterCombobox)
                .AsSelf()
                .As<IAuftragFilter>()
                .As<IAdressFilter>()
                .ExternallyOwned();

            // The right of each dialog, by its name: FormDetail registers it for the screen it
            // opens, so that the lists of that screen work under it.
            foreach (ViewTypes ansicht in Enum.GetValues(typeof(ViewTypes)))
            {
                builder.Register(c => GEObüroMain.getZugriffsRecht(ansicht.ToString(), false))
                    .Keyed<IGBZugriffsrecht>(ansicht)
                    .ExternallyOwned();
            }

            // Sharing documents and orders: the dialogs belong to the main window.
            builder.RegisterType<Services.TeilenService>()
                .AsSelf()
                .AsImplementedInterfaces()
                .WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(Form), (p, c) => GEObüroMain.gbform))
                .InstancePerLifetimeScope();

            RegisterTabellen(builder);
            RegisterAuswertungen(builder);
            RegisterListen(builder);
            RegisterVorOrtTermine(builder);

            // The user-defined fields of orders, addresses and staff: FormDetail adds the module of
            // the screen it opens, which names the table whose columns the screen edits.
            RegisterZusätzlicheDaten(builder, ViewTypes.ZusätzlicheAuftragsdaten, "GBAuftragUserdaten");
            RegisterZusätzlicheDaten(builder, ViewTypes.ZusätzlicheAdressdaten, "GBAdresseUserdaten");
            RegisterZusätzlicheDaten(builder, ViewTypes.ZusätzlicheMitarbeiterdaten, "GBMitarbeiterUserdaten");
        }

        private static void RegisterZusätzlicheDaten(ContainerBuilder builder, ViewTypes ansicht, string tabelle)
        {
            builder.RegisterInstance(new ZusätzlicheDatenModule(tabelle)).Keyed<Module>(ansicht);
        }

        /// <summary>
        /// The tables that a grid shows as they are (GBProjekt, GBKonto, ...).
        /// </summary>
        private static void RegisterTabellen(ContainerBuilder builder)
        {
            RegisterTabelle(builder, ViewTypes.Adresstyp, "GBAdresstyp", "Adresstyp");
            RegisterTabelle(builder, ViewTypes.Auslagenart, "GBAuslagenart", "Auslagenart");
            RegisterTabelle(builder, ViewTypes.DokumentBemerkung, "GBDokumentBemerkung", "DokumentBemerkung");
            RegisterTabelle(builder, ViewTypes.Fachamtskennnummer, "GBFachamtskennnummer", "Fachamtskennnummer");
            RegisterTabelle(builder, ViewTypes.Firma, "GBFirma", "Firma");
            RegisterTabelle(builder, ViewTypes.Flurstücksinfo, "GBFlurstücksinfo", "Flurstücksinfo");
            RegisterTabelle(builder, ViewTypes.Funktion, "GBFunktion", "Funktion");
            RegisterTabelle(builder, ViewTypes.GBAbteilung, "GBAbteilung", "Abteilung");
            RegisterTabelle(builder, ViewTypes.GBComputer, "GBComputer", "Computer");
            RegisterTabelle(builder, ViewTypes.GridBeginnEndeOrt, "GBBeginnEndeOrt", "BeginnEndeOrt");
            RegisterTabelle(builder, ViewTypes.GridBegründung, "GBBegründung", "Begründung");
            RegisterTabelle(builder, ViewTypes.GridBemerkungsart, "GBBemerkungsart", "Bemerkungsart");
            RegisterTabelle(builder, ViewTypes.GridBlz, "GBBlz", "Blz");
            RegisterTabelle(builder, ViewTypes.Instrument, "GBInstrument", "Instrument");
            RegisterTabelle(builder, ViewTypes.Konto, "GBKonto", "Konto");
            RegisterTabelle(builder, ViewTypes.Kostenstelle, "GBKostenstelle", "Kostenstelle");
            RegisterTabelle(builder, ViewTypes.Kraftfahrzeug, "GBKraftfahrzeug", "Kraftfahrzeug");
            RegisterTabelle(builder, ViewTypes.Log, "GBLog", "Log");
            RegisterTabelle(builder, ViewTypes.Namenszusatz, "GBNamenszusatz", "Namenszusatz");
            RegisterTabelle(builder, ViewTypes.Nebenkostenart, "GBNebenkostenart", "Nebenkostenart");
            RegisterTabelle(builder, ViewTypes.Nebenkostengruppe, "GBNebenkostengruppe", "Nebenkostengruppe");
            RegisterTabelle(builder, ViewTypes.Projekt, "GBProjekt", "Projekt");
            RegisterTabelle(builder, ViewTypes.Reiseart, "GBReiseart", "Reiseart");
            RegisterTabelle(builder, ViewTypes.StatistikKurzname, "GBStatistikKurzname", "StatistikKurzname");
            RegisterTabelle(builder, ViewTypes.Tagegeldtarif, "GBTagegeldtarif", "Tagegeldtarif");
            RegisterTabelle(builder, ViewTypes.Titel, "GBTitel", "Titel");
            RegisterTabelle(builder, ViewTypes.Tätigkeitsart, "GBTätigkeitsart", "Tätigkeitsart");
            // These views bring their own grid control.
            RegisterTabelle(builder, ViewTypes.Erlösart, "GBErlösart", "Erlösart", mitGrid: false);
            RegisterGridViewModel(builder, ViewTypes.DokumentÄnderungsVerlauf, "DokumentÄnderungsVerlauf",
                c => c.Resolve<DokumentenÄnderungsVerlaufRepository>());
            RegisterGridViewModel(builder, ViewTypes.PkwKm, "PkwKm",
                c => new DataTableRepository(c.Resolve<IDbConnector>(), c.Resolve<PkwKmSelectQuery>()));

            // The staff groups and the case types: their own view models on their repositories.
            RegisterGrid(builder, ViewTypes.Mitarbeitergruppe, "GBMitarbeitergruppe");
            builder.Register(c => new SelectQuery("select * from GBMitarbeitergruppe"))
                .Keyed<ISelectQuery>(ViewTypes.Mitarbeitergruppe);
            RegisterGrid(builder, ViewTypes.Vorgangsart, "GBVorgangsart");
            builder.Register(c => new SelectQuery("select * from GBVorgangsart"))
                .Keyed<ISelectQuery>(ViewTypes.Vorgangsart);
            builder.Register(c => new DefaultController(c.Resolve<VorgangsartItemRepository>()))
                .Keyed<IDefaultController>(ViewTypes.Vorgangsart)
                .InstancePerLifetimeScope();

            // The parcel infos take the keyed view model, and the policy that keeps the given rows.
            builder.RegisterType<GBFlurstücksinfo>()
                .WithAttributeFiltering()
                .WithParameter(ResolvedParameter.ForKeyed<GridViewModel>(ViewTypes.Flurstücksinfo))
                .WithParameter((p, c) => p.ParameterType == typeof(IPolicy), (p, c) => c.Resolve<FlurstücksinfoPolicy>())
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// The views whose query selects its rows by the filter that the view model sets on it
        /// (period, district, order, ...).
        /// </summary>
        private static void RegisterAuswertungen(ContainerBuilder builder)
        {
            RegisterAbfrage<GemarkungsstatistikQuery>(builder, ViewTypes.Gemarkungsstatistik);
            RegisterAbfrage<KurzarbeitübersichtQuery>(builder, ViewTypes.Kurzarbeitübersicht);
            RegisterAbfrage<LaufzeitenQuery>(builder, ViewTypes.Laufzeiten);
            RegisterAbfrage<TagebuchdifferenzQuery>(builder, ViewTypes.Tagebuchdifferenz);
            RegisterAbfrage<VorgangAdresslisteQuery>(builder, ViewTypes.VorgangAdressliste);
            RegisterAbfrage<ZeiterfassungQuery>(builder, ViewTypes.Zeiterfassung);
            // The schedule leaves out the orders that the main window's order filter hides.
            RegisterController(builder, ViewTypes.Terminplan, c =>
            {
                var auftragFilter = c.Resolve<IAuftragFilter>();
                return new TerminplanRepository(c.Resolve<IDbConnector>(), new TerminplanQuery(c.Resolve<IFirmaSelection>(),
                    () => auftragFilter.GetAuftragFilterExpression("GBAuftrag.ID", true, false)));
            });

            // The settlement list sums up per firm the details that its view model's controller loads.
            builder.Register(c => new DataTableRepository(c.Resolve<IDbConnector>(), c.Resolve<VerrechnungslisteDetailsQuery>()))
                .Keyed<IDataTableRepository>(ViewTypes.Verrechnungsliste)
                .InstancePerLifetimeScope();
            RegisterController(builder, ViewTypes.Verrechnungsliste, c => c.ResolveKeyed<IDataTableRepository>(ViewTypes.Verrechnungsliste));
            builder.RegisterType<VerrechnungslisteRepository>()
                .WithParameter(ResolvedParameter.ForKeyed<IDataTableRepository>(ViewTypes.Verrechnungsliste))
                .InstancePerLifetimeScope();
            builder.RegisterType<VerrechnungslisteViewModel>()
                .WithAttributeFiltering()
                .WithParameter(ResolvedParameter.ForKeyed<IDefaultController>(ViewTypes.Verrechnungsliste))
                .InstancePerLifetimeScope();

            builder.Register(c => new AuslagenlisteRepository(c.Resolve<IDbConnector>(), c.Resolve<AuslagenlisteQuery>()))
                .InstancePerLifetimeScope();
        }

        private static void RegisterAbfrage<TQuery>(ContainerBuilder builder, ViewTypes ansicht) where TQuery : ISelectQuery
        {
            RegisterController(builder, ansicht, c => new DataTableRepository(c.Resolve<IDbConnector>(), c.Resolve<TQuery>()));
        }

        /// <summary>
        /// The lists of the orders or addresses chosen in GBAuftrag and GBAdresse (their tabs): each
        /// list's query reads the ids of its own view model, whose key column the new rows take.
        /// </summary>
        private static void RegisterListen(ContainerBuilder builder)
        {
            RegisterListe(builder, ViewTypes.Adressliste, Zugriffsrechte.Adresse_AdresseAdressliste, "#Adresse",
                (c, ids) => Controller(c, new AdresseTableQuery("GBAdresseAdressliste", new AdresseQueryBuilder(ids))));
            RegisterListe(builder, ViewTypes.Auftragsliste, Zugriffsrechte.Auftrag_AuftragAuftragsliste, "#Auftrag",
                (c, ids) => Controller(c, new AuftragTableQuery("GBAuftragAuftragsliste", new AuftragAdresseQueryBuilder(ids), ids)));
            RegisterListe(builder, ViewTypes.LagerortHistorie, Zugriffsrechte.Auftrag_LagerortHistorie, "#Auftrag",
                (c, ids) => Controller(c, new AuftragTableQuery("GBLagerortHistorie", new AuftragAdresseQueryBuilder(ids), ids)));
            RegisterListe(builder, ViewTypes.GEOgrafHistorie, Zugriffsrechte.Auftrag_GEOgraf, null,
                (c, ids) => Controller(c, new GEOgrafHistorieQuery(new AuftragAdresseQueryBuilder(ids), ids)));
            // The orders of the project chosen in the tree (GBAuftrag loads it by the tree's id).
            RegisterListe(builder, ViewTypes.GBAufträgeListe, Zugriffsrechte.Auftrag_Aufträge, null,
                (c, ids) => Controller(c, new ProjektAufträgeQuery()));
            RegisterListe(builder, ViewTypes.Bemerkung, Zugriffsrechte.Auftrag_Bemerkung, "#Auftrag",
                (c, ids) => new DataRowItemController<int[]>(new BemerkungRepository(c.Resolve<IDbConnector>(),
                    new AuftragTableQuery("GBBemerkung", new AuftragAdresseQueryBuilder(ids), ids), c.Resolve<IGEObüroParameter>(),
                    () => GEObüroMain.GBEinstellungen.BearbeiterBemerkungEnabled), new[] { -1 }));

            // The lists whose controller and repository the container makes take their query by key.
            RegisterListe(builder, ViewTypes.AuftragNebenkosten, Zugriffsrechte.Auftrag_Nebenkosten, "#Auftrag",
                (c, ids) => c.Resolve<AuftragNebenkostenController>());
            builder.Register(c =>
                {
                    var ids = Ids(c, s => s.ResolveKeyed<MultiObjektViewModel>(ViewTypes.AuftragNebenkosten));
                    return new AuftragNebenkostenQuery(new AuftragAdresseQueryBuilder(ids), ids);
                })
                .Keyed<ISelectQuery>(ViewTypes.AuftragNebenkosten);
            builder.Register(c => c.Resolve<TagezeileViewModel>()).Keyed<MultiObjektViewModel>(ViewTypes.Tagebuch).ExternallyOwned();
            builder.Register(c =>
                {
                    var ids = Ids(c, s => s.Resolve<TagezeileViewModel>());
                    return new TagezeileQuery(new AuftragAdresseQueryBuilder(ids), ids);
                })
                .Keyed<ISelectQuery>(ViewTypes.Tagezeile);
            builder.Register(c =>
                {
                    var ids = Ids(c, s => s.Resolve<TerminlisteViewModel>());
                    return new DataTableRepository(c.Resolve<IDbConnector>(), new TerminlisteQuery(new AuftragAdresseQueryBuilder(ids), ids));
                })
                .Keyed<IDataTableRepository>(ViewTypes.Terminliste)
                .InstancePerLifetimeScope();
            // The turnover of the chosen addresses, by the switches of its view model.
            builder.Register(c =>
                {
                    var ids = Ids(c, s => s.Resolve<UmsätzeViewModel>());
                    return Controller(c, new UmsätzeQuery(new AdresseQueryBuilder(ids), new Lazy<IUmsätzeViewModel>(() => (IUmsätzeViewModel)ids.Value)));
                })
                .Keyed<IDataRowItemController<int[]>>(ViewTypes.Umsätze)
                .InstancePerLifetimeScope();

            foreach (var ansicht in new[] { ViewTypes.Adressliste, ViewTypes.Auftragsliste, ViewTypes.GEOgrafHistorie, ViewTypes.LagerortHistorie })
            {
                RegisterGrid(builder, ansicht, null);
            }
            foreach (var ansicht in new[] { ViewTypes.GBAufträgeListe, ViewTypes.Bemerkung, ViewTypes.AuftragNebenkosten, ViewTypes.Tagebuch, ViewTypes.Terminliste })
            {
                builder.Register(c => new DefaultGridControlWithBar())
                    .Keyed<DefaultGridControlWithBar>(ansicht)
                    .InstancePerLifetimeScope();
            }
        }

        private static void RegisterListe(ContainerBuilder builder, ViewTypes ansicht, Zugriffsrechte recht, string fkSpalte,
            Func<IComponentContext, Lazy<IIdSelections>, IDataRowItemController<int[]>> controller)
        {
            builder.Register(c => new MultiObjektViewModel(controller(c, Ids(c, s => s.ResolveKeyed<MultiObjektViewModel>(ansicht))),
                    c.Resolve<Lazy<IUserCommunicator>>(), c.ResolveKeyed<IGBZugriffsrecht>(recht), fkSpalte))
                .Keyed<MultiObjektViewModel>(ansicht)
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// The rows of a list's query; a list starts with the id -1 until ids are chosen (as
        /// TerminlisteController).
        /// </summary>
        private static IDataRowItemController<int[]> Controller(IComponentContext c, ISelectQuery query)
        {
            return new DataRowItemController<int[]>(new DataTableRepository(c.Resolve<IDbConnector>(), query), new[] { -1 });
        }

        /// <summary>
        /// The ids that a list's query reads: those of the list's view model, made in the same scope.
        /// </summary>
        private static Lazy<IIdSelections> Ids(IComponentContext c, Func<IComponentContext, IIdSelections> viewModel)
        {
            var scope = c.Resolve<IComponentContext>();
            return new Lazy<IIdSelections>(() => viewModel(scope));
        }

        /// <summary>
        /// A table view: its rows (select * from the table) under a default controller, the grid
        /// view model with the dialog's right, and the grid (which applies the table's write
        /// protection).
        /// </summary>
        private static void RegisterTabelle(ContainerBuilder builder, ViewTypes ansicht, string tabelle, string recht, bool mitGrid = true)
        {
            RegisterGridViewModel(builder, ansicht, recht,
                c => new DataTableRepository(c.Resolve<IDbConnector>(), "select * from " + tabelle));
            if (mitGrid)
            {
                RegisterGrid(builder, ansicht, tabelle);
            }
        }

        private static void RegisterGridViewModel(ContainerBuilder builder, ViewTypes ansicht, string recht, Func<IComponentContext, IBaseRepository> repository)
        {
            RegisterController(builder, ansicht, repository);
            builder.Register(c => new GridViewModel(
                    c.ResolveKeyed<IDefaultController>(ansicht),
                    c.Resolve<IMergeService>(),
                    c.Resolve<Lazy<IUserCommunicator>>(),
                    GEObüroMain.getZugriffsRecht(recht),
                    c.Resolve<IWaitController>()))
                .Keyed<GridViewModel>(ansicht)
                .InstancePerLifetimeScope();
        }

        private static void RegisterController(ContainerBuilder builder, ViewTypes ansicht, Func<IComponentContext, IBaseRepository> repository)
        {
            builder.Register(c => new DefaultController(repository(c)))
                .Keyed<IDefaultController>(ansicht)
                .InstancePerLifetimeScope();
        }

        private static void RegisterGrid(ContainerBuilder builder, ViewTypes ansicht, string tabelle)
        {
            builder.Register(c => new DefaultGridControl(tabelle))
                .Keyed<DefaultGridControl>(ansicht)
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// The on-site appointments (GBGrenztermine) and the summons letters opened from them
        /// (LadungenView resolves the letters' module by ViewTypes.Ladungen).
        /// </summary>
        private static void RegisterVorOrtTermine(ContainerBuilder builder)
        {
            builder.Register(c => new GrenztermineQuery(c.Resolve<IFirmaSelection>(),
                    () => GEObüroMain.GBEinstellungen.VorgangsartLadung.ID))
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.Register(c => new GrenztermineRepository(c.Resolve<IDbConnector>(), c.Resolve<GrenztermineQuery>(),
                    () => GBForm.UserID,
                    () => GEObüroMain.GBEinstellungen.AutoClose,
                    id => id.HasValue ? new Vorgang(id.Value) : new Vorgang(),
                    id => Vorgang.DeleteConnectedAppointments(id),
                    Vorgang.DeleteVorgangÜbergeordnet))
                .AsSelf()
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            // The behaviours and the grid set-up of the screen hook themselves up when made.
            builder.RegisterType<GBGrenztermine>()
                .WithAttributeFiltering()
                .InstancePerLifetimeScope()
                .OnActivated(e => e.Context.Resolve<VorOrtConfiguration>());

            builder.RegisterType<LadungenModule>().Keyed<Module>(ViewTypes.Ladungen);
        }
    }

    /// <summary>
    /// The user-defined fields of one table (GBAuftragUserdaten, ...): the query reads the
    /// table's columns, the repository adds, changes and orders them.
    /// </summary>
    public class ZusätzlicheDatenModule : Module
    {
        private readonly string tabelle;

        public ZusätzlicheDatenModule(string tabelle)
        {
            this.tabelle = tabelle;
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.Register(c => new ZusätzlichedatenQuery { TabellenName = tabelle })
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.Register(c => new ZusätzlicheDatenRepository(c.Resolve<IDbConnector>(), c.Resolve<ZusätzlichedatenQuery>(), tabelle))
                .AsSelf()
                .InstancePerLifetimeScope();
        }
    }

    /// <summary>
    /// The summons letters of one on-site appointment: the appointment, the addresses and remarks
    /// chosen for it, and the window they were opened from. The letters' form, its control and
    /// view model are made once for the dialog and shared by its helpers (LadungenConfigurator).
    /// </summary>
    public class LadungenModule : Module
    {
        private readonly Ladung ladung;
        private readonly int[] adressIds;
        private readonly string[] bemerkungen;
        private readonly object ownerForm;

        public LadungenModule(Ladung ladung, int[] adressIds, string[] bemerkungen, object ownerForm)
        {
            this.ladung = ladung;
            this.adressIds = adressIds;
            this.bemerkungen = bemerkungen;
            this.ownerForm = ownerForm;
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterInstance(ladung).ExternallyOwned();
            builder.Register(c => new LadungenQuery(() => ladung.AuftragID, () => ladung.Vorgangsart, () => ladung.Datum))
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.Register(c => new LadungenRepository(c.Resolve<IDbConnector>(), c.Resolve<LadungenQuery>(), adressIds, bemerkungen))
                .AsSelf()
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();
            builder.RegisterType<LadungenForm>().InstancePerLifetimeScope();
            builder.RegisterType<LadungenControl>().InstancePerLifetimeScope();

            builder.Register(c =>
                {
                    c.Resolve<LadungenConfigurator>();
                    var form = c.Resolve<LadungenForm>();
                    // The letters' window belongs to the window of the appointments they were
                    // opened from.
                    form.Owner = (ownerForm as Control)?.TopLevelControl as Form;
                    return new FormView(form);
                })
                .Keyed<IView>(ViewTypes.Ladungen);
        }
    }
}
