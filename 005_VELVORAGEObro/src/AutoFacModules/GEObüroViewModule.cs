using System.Windows.Forms;
using Autofac;
using VELVORA.Core.Config;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// The program's view registrations (ProgramStarter registers it first): the splash screen,
    /// the main view runner, the main window as the view "Main", the logon view, the program's
    /// classes and keyed views (ProgrammKlassenModule, AnsichtenModule), and the program's view
    /// modules (logon, tooltips, postcode check, e-invoice editor, document export), the feedback
    /// view, and the billing screen as its e-invoice's parameters.
    /// </summary>
    public class GEObüroViewModule : ViewModule
    {
        public GEObüroViewModule()
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // The program's classes as the screens take them (their own registrations below and
            // in the other modules come first), and what the screens take by key.
            builder.RegisterModule(new ProgrammKlassenModule());
            builder.RegisterModule(new AnsichtenModule());

            // The nested modules come first: PLZKoordinatenModule and XRechnungEditorModule derive
            // from ViewModule and register its defaults again (DummySplashScreen, MainViewRunner),
            // and the last registration wins, so the program's own ones follow below. Their
            // constructors also take over the static ViewModule.Instance, which is set back.
            builder.RegisterModule(new LogonModule());
            builder.RegisterModule(new ToolTipModule());
            builder.RegisterModule(new PLZKoordinatenModule());
            builder.RegisterModule(new XRechnungEditorModule());
            builder.RegisterModule(new DatabaseDocumentExport.DocumentExportViewModule());
            Instance = this;

            // GEObüroMain.splashForm is the splash the database and logon steps hide and show
            // again; it is the same instance as the container's.
            builder.RegisterType<SplashScreen>().As<ISplashScreen>().AsSelf().SingleInstance()
                .OnActivated(e => GEObüroMain.splashForm = e.Instance);

            builder.RegisterType<GEObüroMainViewRunner>().As<IMainViewRunner>().InstancePerLifetimeScope();

            // The main window is the application view named "Main" (MainViewRunner shows it by
            // that name); control views find it as the form named "MainForm".
            builder.RegisterType<GEObüroMain>().AsSelf();
            RegisterApplicationView<GEObüroMain, ViewTypes>(builder, ViewTypes.Main);
            builder.Register(c => (Form)GEObüroMain.gbform).Named<Form>("MainForm").ExternallyOwned();

            // Modal; a cancelled logon returns false (no OperationCanceledException), which
            // GEObüroMainViewRunner turns into the silent end of the program.
            RegisterFormView<LogonForm, ViewTypes>(builder, ViewTypes.Logon, modal: true, cancelExceptionActive: false);

            // The feedback prompt, by the name the main window asks for; modal, and cancelling it
            // throws OperationCanceledException, which the main window catches.
            builder.Register(c => new FormView(c.Resolve<FeedbackForm>(), true)).Named<IView>("Feedback");

            // The e-invoice of a billing screen (GBAbrechnungsmodule, GBStornierung, GBVorschuss)
            // takes its parameters from that screen: the control of the scope FormDetail opens.
            builder.Register(c => (IXRechnungParameter)c.Resolve<GBControl>());
        }

        /// <summary>
        /// The main window's scope (GEObüroMain.IoC, the parent of every screen that FormDetail
        /// opens) holds the editors' registrations (repository item adapter, loaders, lookups):
        /// they read the settings and the database while registering, which the start has opened
        /// and the logon has passed by the time the main window is made.
        /// </summary>
        protected override void RegisterForView<V>(V view, ContainerBuilder builder)
        {
            base.RegisterForView(view, builder);
            if (Equals(view, ViewTypes.Main))
            {
                Editors.IoC.Register(builder, registerDbConnector: false);
            }
        }
    }
}
