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
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Dokumente.Data;
using VELVORA.GEObüro.ViewModels;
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
            builder.Register(c => new DefaultController(repository(c)))
                .Keyed<IDefaultController>(ansicht)
                .InstancePerLifetimeScope();
            builder.Register(c => new GridViewModel(
                    c.ResolveKeyed<IDefaultController>(ansicht),
                    c.Resolve<IMergeService>(),
                    c.Resolve<Lazy<IUserCommunicator>>(),
                    GEObüroMain.getZugriffsRecht(recht),
                    c.Resolve<IWaitController>()))
                .Keyed<GridViewModel>(ansicht)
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
