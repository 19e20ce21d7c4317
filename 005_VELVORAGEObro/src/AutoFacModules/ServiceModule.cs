using System;
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Services;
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
using VELVORA.GEObüro.BL.Controller;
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
        builder.Register<IUserCommunicator>(c => Core.Forms.CoreFactory.CreateUserCommunicator())
            .As<IUserCommunicator>()
            .SingleInstance();

        #region Serviceregistrierungen

        builder.Register(c => new ApplicationService()).As<IApplicationService>().SingleInstance();
        builder.Register(c => WaitView.WaitController).As<IWaitController>().SingleInstance();
        // The flag is read through a delegate so the current document monitoring setting is seen
        // at run time, not at registration.
        builder.RegisterType<WaitForFileEditAction>()
            .WithParameter(new TypedParameter(typeof(Func<bool>), new Func<bool>(() => GEObüroMain.GBEinstellungen.Dokumentüberwachung)))
            .AsSelf();
        // The owner form is passed lazily because the main form may not exist yet when the
        // container is built.
        builder.Register(c => new WaitDialogService(() => GEObüroMain.gbform,
                c.Resolve<WaitForFileEditAction>()
            ))
            .OnActivated(c => { 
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

        builder.RegisterType<AuftragRepository>().As<IAuftragRepository>().AsSelf();
        builder.RegisterType<AuftragsartRepository>().As<IAuftragsartRepository>().AsSelf();

        builder.RegisterType<Vorgang>().As<IVorgang>().AsSelf();

        builder.RegisterType<VorgangRepository>().AsSelf();
        builder.RegisterType<AdressController>().AsSelf();
        builder.RegisterType<AuftragsController>().AsSelf();
        builder.RegisterType<VorgangsController>().AsSelf();

        builder.RegisterType<ServiceBwFileRepository>().As<IServiceBwFileRepository>().InstancePerLifetimeScope().AsSelf();

        builder.RegisterType<ServiceBwImportController>().AsSelf();
        
        // The main form serves as executor; it is externally owned so disposing a scope never
        // disposes the main form.
        builder.Register<IExecutor>(c => GEObüroMain.gbform).ExternallyOwned();

        builder.RegisterType<ServiceBwImportViewModel>().InstancePerLifetimeScope().AsSelf();

        builder.RegisterType<ServiceBwImportForm>().AsSelf();

        // The import form is wrapped as a view named for lookup by name; each resolve creates a
        // new form.
        builder.Register(c => new FormView(c.Resolve<ServiceBwImportForm>(), true, true)).Named<IView>("ServiceBwÜbernahme");

        // Keyed by file extension, so ".sbw" files get the portal service, while other files fall
        // back to the general process service below.
        builder.RegisterType<BsPortalBwFileService>().SingleInstance().Named<IProcessService>(".sbw");

        builder.RegisterType<ProcessService>().As<IProcessService>().SingleInstance();
        #endregion
    }
}
