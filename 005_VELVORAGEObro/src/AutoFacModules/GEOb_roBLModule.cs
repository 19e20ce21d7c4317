using System;
using Autofac;
using VELVORA.Core.Config;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.DAL.Drucken;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Drucken.Forms;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// The program's start and business registrations: the command-line parameters, the
    /// requirements check, the start manager, the licence managers, the settings, the services
    /// and documents modules, and what the main window needs (print queue, process messages).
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
        }
    }
}
