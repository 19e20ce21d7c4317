/*
 * Registers the GEObüro services, repositories and controllers on top of the core service module.
 * It then binds constructor parameters of the view models, controllers and reports to delegates
 * that read settings, rights or the main window. Most of these delegates read their value only
 * when they are called, not when the container is built. Registrations without a lifetime are
 * created anew on each resolve.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Services;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Services;
using VELVORA.Core.Forms.Views;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.EF;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.BsPortalBw;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.Behaviors;
using VELVORA.GEObüro.BL.Controller;
using VELVORA.GEObüro.BL.Nebenkosten;
using VELVORA.GEObüro.BL.Tagebuch;
using VELVORA.GEObüro.BL.Tagebuch.ViewModels;
using VELVORA.GEObüro.BL.TruppEingeben;
using VELVORA.GEObüro.Auftrag.Tagezeile;
using VELVORA.GEObüro.Auftrag.Terminliste;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.Dienstreisen.Data;
using VELVORA.GEObüro.Dienstreisen.Dienstplan;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Kurzarbeitübersicht;
using VELVORA.GEObüro.Personalmonatsliste.DAL;
using VELVORA.GEObüro.Personalmonatsliste.ViewModel;
using VELVORA.GEObüro.Rechtegruppe;
using VELVORA.GEObüro.Rechtegruppe.BL;
using VELVORA.GEObüro.Rechtegruppe.Policies;
using VELVORA.GEObüro.StatistikAufträge.Nachbearbeitungen;
using VELVORA.GEObüro.Stundennachweis.Bl;
using VELVORA.GEObüro.Stundennachweis.Dal;
using VELVORA.GEObüro.Terminplan;
using VELVORA.GEObüro.BsPortalBw;
using VELVORA.GEObüro.BsPortalBw.Forms;
using VELVORA.GEObüro.IO.Services;
using VELVORA.GEObüro.Services;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using ProcessService = VELVORA.Core.IO.ProcessService;

namespace VELVORA.GEObüro.AutoFacModules;

public class ServiceModule : Core.Config.ServiceModule
{
    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);
        // One user communicator is shared by the whole container.
        builder.Register<IUserCommunicator>(c => Core.Forms.CoreFactory.CreateUserCommunicator())
            .As<IUserCommunicator>()
            .SingleInstance();

        #region Serviceregistrierungen

        builder.Register(c => new ApplicationService()).As<IApplicationService>().SingleInstance();
        // The container does not create the wait controller; it always hands out the instance held
        // by WaitView.
        builder.Register(c => WaitView.WaitController).As<IWaitController>().SingleInstance();
        // The Func<bool> reads the Dokumentüberwachung setting at each call, so a change in the
        // settings takes effect without rebuilding the container.
        builder.RegisterType<WaitForFileEditAction>()
            .WithParameter(new TypedParameter(typeof(Func<bool>), new Func<bool>(() => GEObüroMain.GBEinstellungen.Dokumentüberwachung)))
            .AsSelf();
        // The main window is passed as a lambda, so it is read only when the service needs it, not
        // when the service is built.
        builder.Register(c => new WaitDialogService(() => GEObüroMain.gbform,
                c.Resolve<WaitForFileEditAction>()
            ))
            .OnActivated(c => { 
                // Runs on every new wait dialog service. The user-facing text tells the user to
                // close the hint only after editing, because closing early keeps the document's
                // changes out of the database.
                c.Instance.Description = "GEObüro wartet auf das Ende der Bearbeitung.\r\n\r\n" +
                    "Schließen Sie diesen Hinweis erst, wenn Sie die Bearbeitung des Dokuments abgeschlossen haben\r\n" +
                    "um die Änderung in die Datenbank zu übertragen.\r\n" +
                    "Möchten Sie nur lesend auf dieses Dokument zugeifen, können Sie diesen Dialog jetzt schließen.\r\n" +
                    "Eine Bearbeitung des Dokuments wird dann nicht übernommen!"; }
            ).As<IWaitDialogService>();

        builder.RegisterType<AdresseRepository>().AsSelf();

        //BL Controller
        builder.Register(c => GBForm.GEObüroParameter)
            .As<IGEObüroParameter>().ExternallyOwned();

        builder.RegisterType<Auftragsart>().AsSelf();

        builder.RegisterType<AbschnittRepository>().AsSelf();

        // Because the repository is registered both as its interface and as itself, each of the
        // two service types resolves to a fresh instance.
        builder.RegisterType<AuftragRepository>().As<IAuftragRepository>().AsSelf();
        builder.RegisterType<AuftragsartRepository>().As<IAuftragsartRepository>().AsSelf();

        builder.RegisterType<Vorgang>().As<IVorgang>().AsSelf();

        builder.RegisterType<VorgangRepository>().AsSelf();
        builder.RegisterType<AdressController>().AsSelf();
        builder.RegisterType<AuftragsController>().AsSelf();
        builder.RegisterType<VorgangsController>().AsSelf();

        // Scoped, so every resolve within one lifetime scope shares the same file repository.
        builder.RegisterType<ServiceBwFileRepository>().As<IServiceBwFileRepository>().InstancePerLifetimeScope().AsSelf();

        builder.RegisterType<ServiceBwImportController>().AsSelf();
        
        // The main window serves as the executor, and ExternallyOwned stops the container from
        // disposing it.
        builder.Register<IExecutor>(c => GEObüroMain.gbform).ExternallyOwned();

        // One view model per lifetime scope: the form and any other consumer resolved in that
        // scope get the same instance.
        builder.RegisterType<ServiceBwImportViewModel>().InstancePerLifetimeScope().AsSelf();

        builder.RegisterType<ServiceBwImportForm>().AsSelf();

        // Builds a new FormView around a newly resolved import form whenever the name
        // "ServiceBwÜbernahme" is resolved.
        builder.Register(c => new FormView(c.Resolve<ServiceBwImportForm>(), true, true)).Named<IView>("ServiceBwÜbernahme");

        // This process service can be resolved only by the name ".sbw"; unnamed requests for
        // IProcessService get ProcessService from the next registration.
        builder.RegisterType<BsPortalBwFileService>().SingleInstance().Named<IProcessService>(".sbw");

        builder.RegisterType<ProcessService>().As<IProcessService>().SingleInstance();
        #endregion

        // Runs after all services above are registered, because some parameter factories resolve
        // repositories or queries.
        RegisterAnsichtenWerte(builder);
    }

    /// <summary>
    /// The values that the diary, time and staff screens take in their constructors and that no
    /// service supplies: settings, rights and the main window's methods, by parameter name.
    /// </summary>
    private static void RegisterAnsichtenWerte(ContainerBuilder builder)
    {
        // Eigene_Tagebücher: the user works on his own diaries only.
        Func<bool> mitarbeiterWechseln = () => !GEObüroMain.meineRechte.Eigene_Tagebücher;
        // Like mitarbeiterWechseln, this delegate is created once and handed to several
        // registrations, and it reads the setting at each call.
        Func<bool> uhrzeit = () => GEObüroMain.GBEinstellungen.TagezeileUhrzeit;
        // A single delegate, bound to OpenNebenkostenWith, serves both the crew entry and the
        // diary view models.
        Action<DateTime, int> nebenkosten = GEObüroMain.OpenNebenkostenWith;

        // The same uhrzeit delegate goes to the diary and crew-entry line controllers, so both
        // always follow the same setting.
        GEObüroBLModule.Klasse<TagebuchTagezeileController>(builder, ("showUhrzeit", c => uhrzeit));
        GEObüroBLModule.Klasse<TruppEingebenTagezeileController>(builder, ("showUhrzeit", c => uhrzeit));
        GEObüroBLModule.Klasse<TruppEingebenViewModel>(builder, ("openNebenkosten", c => nebenkosten));
        GEObüroBLModule.Klasse<GBTagebuchViewModel>(builder, ("allowMitarbeiterChanging", c => mitarbeiterWechseln),
            ("keinTagegeldErfassen", c => new Func<bool>(() => GEObüroMain.meineRechte.Kein_Tagegeld)),
            ("löschenErlaubt", c => new Func<bool>(() => GEObüroMain.GetZugriffsRecht(Zugriffsrechte.Tagebuch).Löschen.Erlaubt)),
            ("openNebenkosten", c => nebenkosten));
        // The repository is resolved when the behavior is built, and the delegate is bound to that
        // one repository instance.
        GEObüroBLModule.Klasse<ÖsterreichTagegeldBehavior>(builder,
            ("außenTätigkeitsartenIds", c => new Func<List<int>>(c.Resolve<TätigkeitsartRepository>().GetAußenTätigkeitsartenIds)));
        // The lock check is the static method of TagezeileListe, passed as a delegate.
        GEObüroBLModule.Klasse<NebenkostenEingebenVerifier>(builder,
            ("isTagebuchGesperrt", c => new Func<DataRow, string, bool>(TagezeileListe.IsTagebuchGesperrt)));

        // The order's diary lines are moved to an order chosen in an order combo box.
        GEObüroBLModule.Klasse<TagezeileController>(builder, ("allowMitarbeiterChanging", c => mitarbeiterWechseln));
        // Each call of the factory builds a new ComboBoxProvider around a new order combo box that
        // fills its container. The returned registration is additionally exposed as
        // IAuftragSelectService.
        GEObüroBLModule.Klasse<AuftragSelectService>(builder, ("controlProviderFactory",
            c => new Func<IControlProvider<int?>>(() => new ComboBoxProvider(new GBComboBoxAuftrag { Dock = DockStyle.Fill }))))
            .As<IAuftragSelectService>();
        // Opening an appointment edits the record with that id under "Termin" in the main window.
        GEObüroBLModule.Klasse<TerminlisteController>(builder, ("openAppointment", c => new Action<int>(id => GEObüroMain.gbform.Edit("Termin", id))));
        GEObüroBLModule.Klasse<TerminplanViewModel>(builder, ("getKeineGeldbeträge", c => new Func<bool>(() => GEObüroMain.meineRechte.Keine_Geldbeträge)));
        // The office address is converted to text on each call, so a changed Büroadresse setting
        // shows up the next time it is read.
        GEObüroBLModule.Klasse<KurzarbeitübersichtViewModel>(builder, ("allowMitarbeiterChanging", c => mitarbeiterWechseln),
            ("getBüroadresse", c => new Func<string>(() => new Parameter.GEObüroEinstellungen.AdressConverter().ConvertToString(GEObüroMain.GBEinstellungen.Büroadresse))),
            ("getStammnummer", c => new Func<string>(() => GEObüroMain.GBEinstellungen.Stammnummer)));

        // The reworked orders are filtered by their main order (HID) through the order filter.
        GEObüroBLModule.Klasse<NachbearbeitungenRepository>(builder, ("query",
            c => new NachbearbeitungenQuery(() => GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("HID"))));
        // The rework controller uses the same mitarbeiterWechseln rule as the diary and line
        // controllers.
        GEObüroBLModule.Klasse<NachbearbeitungenController>(builder, ("allowMitarbeiterChanging", c => mitarbeiterWechseln));
        GEObüroBLModule.Klasse<NachbearbeitungenViewModel>(builder,
            ("getAuftragFilterText", c => new Func<string>(() => GEObüroMain.gbform.AuftragFilterCombobox.GetSelectedFilterName())));

        // The user id is read from the main window each time the delegate runs, not at
        // registration.
        GEObüroBLModule.Klasse<PersonalmonatslisteSaldenQuery>(builder, ("allowMitarbeiterChanging", c => mitarbeiterWechseln),
            ("getUserId", c => new Func<int>(() => GBForm.UserID)));
        GEObüroBLModule.Klasse<PersonalmonatslisteViewModel>(builder,
            ("processDruckJobs", c => new Action(() => GEObüroMain.gbform.DruckController.ProcessDruckJobs())));
        // Unlike the Func<bool> values elsewhere, this passes the right's value itself, read when
        // the factory runs.
        GEObüroBLModule.Klasse<StundennachweisViewModel>(builder, ("mitarbeiterReadOnly", c => GEObüroMain.meineRechte.Eigene_Tagebücher));
        // The query and the repository share this delegate, so both show or hide the activity
        // short name together.
        Func<bool> tätigkeitKurzname = () => GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBTätigkeitsart");
        GEObüroBLModule.Klasse<StundenZuTätigkeitenOrAuftragQuery>(builder, ("showKurzname", c => tätigkeitKurzname));
        GEObüroBLModule.Klasse<StundenZuTätigkeitenOrAuftragRepository>(builder, ("showKurzname", c => tätigkeitKurzname));
        // The DIFF hours share the query of the other hours, which sets its month and target hours.
        GEObüroBLModule.Klasse<StundennachweisRepository>(builder,
            ("auslagenZulagenRepository", c => new DataTableRepository(c.Resolve<IDbConnector>(), c.Resolve<TagestammAuslagenZulagenQuery>())),
            ("stundenZuAuftragOrTätigkeitNurDIFF", c => new DataTableRepository(c.Resolve<IDbConnector>(), c.Resolve<StundenZuTätigkeitenOrAuftragQuery>())));
        // The report is resolved from the container when the time-sheet form is built.
        GEObüroBLModule.Klasse<GBStundennachweis>(builder, ("report", c => c.Resolve<StundennachweisReport>()));
        // Refreshing the rights calls GEObüroMain.RefreshRechte directly.
        GEObüroBLModule.Klasse<RechtegruppeViewModel>(builder, ("refreshGeobüroRechte", c => new Action(GEObüroMain.RefreshRechte)));
        GEObüroBLModule.Klasse<GBRechtegruppe>(builder, ("dialogrechtePolicy", c => c.Resolve<DialogrechtePolicy>()),
            ("report", c => c.Resolve<RechtegruppeReport>()));

        // The roster's head: the office address (its firm and place) as the travel costs print it.
        GEObüroBLModule.Klasse<DienstplanReport>(builder,
            ("getBüroadresseFirmaText", c =>
            {
                // The repository is resolved once per report, while the delegate below looks up
                // the address anew at each call.
                var adressen = c.Resolve<AdresseRepository>();
                // If Büroadresse does not hold an int, for example when it is null, -1 is used as
                // the id. If GetBy returns null, the null-conditional access yields null instead
                // of throwing.
                return new Func<string>(() => adressen.GetBy(GEObüroMain.GBEinstellungen.Büroadresse as int? ?? -1)?.Firma);
            }),
            ("getBüroadresseOrtText", c => new Func<string>(() => DienstreiseRepository.GetOrt(GEObüroMain.GBEinstellungen.Büroadresse as int? ?? -1))),
            ("getShowKurznameForBeginnEndeOrt", c => new Func<bool>(() => GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBBeginnEndeOrt"))),
            ("getShowKurznameForBegründung", c => new Func<bool>(() => GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBBegründung"))));
    }
}
