/*
 * Registers with Autofac the XRechnung editor form, its controller, view model, attachment and
 * export helpers, and the DokumentAuswahl query, repository, controller and service, most of them
 * as one instance per lifetime scope. Two OnActivated hooks resolve a settings initializer and a
 * read-only attribute rewriter whenever the form or the controller is activated, so that work
 * happens as a side effect of creating them. Both forms are also registered as non-modal views
 * keyed by ViewTypes values. The documents and service modules are loaded into the same builder.
 */
using Autofac;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Config;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DokumentAuswahl;
using VELVORA.GEObüro.DokumentAuswahl.DAL;
using VELVORA.GEObüro.IO.ERechnungen;
using VELVORA.GEObüro.Views;
using VELVORA.GEObüro.XRechnungEditor;
using VELVORA.GEObüro.XRechnungEditor.Initializers;
using VELVORA.GEObüro.XRechnungEditor.IO;
using VELVORA.GEObüro.XRechnungEditor.ViewModels;
using VELVORA.GEObüro.Dokumente;
using s2industries.ZUGFeRD;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// Autofac-Registrierung des XRechnungEditor-Moduls.
    /// Alle Klassen des Moduls werden hier unkonditional registriert.
    /// </summary>
    public class XRechnungEditorModule : ViewModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Keeps the registrations made by the ViewModule base together with the ones added
            // below.
            base.Load(builder);

            // ViewController: stellt IViewController für Abhängigkeiten bereit.

            builder.RegisterType<ViewController>().As<IViewController>().InstancePerLifetimeScope();
            // No lifetime is given, so Autofac's default applies and each resolve creates a new
            // initializer.
            builder.RegisterType<XRechnungEditorSettingsInitializer>();
            builder.RegisterType<XRechnungEditorForm>()
                   .OnActivated(c =>
                   {
                       // Only the act of resolving matters here; the returned initializer is not
                       // stored.
                       c.Context.Resolve<XRechnungEditorSettingsInitializer>();
                   })
                   .InstancePerLifetimeScope();

            // The factory is called with null, once per lifetime scope, and that communicator is
            // shared within the scope.
            builder.Register<IUserCommunicator>(c => CoreFactory.CreateUserCommunicator(null))
                   .As<IUserCommunicator>()
                   .InstancePerLifetimeScope();

            builder.RegisterType<XRechnungEditorController>().As<IXRechnungEditorController>()
                   .OnActivated(o =>
                   {
                       // This is closed over InvoiceDescriptor by the open generic registration
                       // below, so the controller and anything else in the same scope share one
                       // rewriter instance.
                       o.Context.Resolve<GenericReadOnlyAttributeRewriter<InvoiceDescriptor>>();
                   })
                   .InstancePerLifetimeScope();

            builder.RegisterType<BegleitendeDokumenteController>().As<IXRechnungBegleitendeDokumenteController<InvoiceDescriptor>>()
                   .InstancePerLifetimeScope();
            builder.RegisterType<XRechnungDokumentManager>().InstancePerLifetimeScope();
            builder.RegisterType<ERechnungFileDefinitionReader>().InstancePerLifetimeScope();
            builder.RegisterType<XRechnungAttachmentRenamer>().InstancePerLifetimeScope();
            builder.RegisterType<XRechnungAttachmentUnpacker>().InstancePerLifetimeScope();
            builder.RegisterType<ERechnungFileExporter>().InstancePerLifetimeScope();
            builder.RegisterGeneric(typeof(GenericReadOnlyAttributeRewriter<>)).InstancePerLifetimeScope();
            // A request for IServiceCreator<T> yields ServiceCreator<T>, with one instance per
            // closed type per lifetime scope.
            builder.RegisterGeneric(typeof(ServiceCreator<>)).As(typeof(IServiceCreator<>)).InstancePerLifetimeScope();

            builder.RegisterType<XRechnungEditorViewModel>()
                   .InstancePerLifetimeScope();

            // =====================================================================
            // DokumentAuswahl / XRechnungEditor
            // =====================================================================
            builder.RegisterType<DokumentAuswahlQuery>().As<IDokumentAuswahlQuery>().InstancePerLifetimeScope();
            builder.RegisterType<DokumentAuswahlRepository>().As<IDokumentAuswahlRepository>().InstancePerLifetimeScope();
            // Unlike the editor form, this form has the default lifetime, so every resolve gives a
            // new form.
            builder.RegisterType<DokumentAuswahlForm>();

            // Both forms are exposed as top-level (non-modal) views. The view type keys must be
            // unique among the registered views. (The calls named topView/menuItem flags; Core.Config's
            // RegisterFormView takes modal and cancelExceptionActive, and a top-level view is not
            // modal.)
            RegisterFormView<XRechnungEditorForm, ViewTypes>(builder, ViewTypes.XRechnungEditor, modal: false);
            RegisterFormView<DokumentAuswahlForm, ViewTypes>(builder, ViewTypes.DokumentAuswahl, modal: false);

            builder.RegisterType<DokumentAuswahlController>().As<IDokumentAuswahlController>().InstancePerLifetimeScope();
            builder.RegisterModule<DokumentenModule>();
            builder.RegisterModule<ServiceModule>();
            // The adapter wraps whatever GBDB.Instance holds when the connector is first needed in
            // a scope.
            builder.Register(c => new DbConnectorAdapter(GBDB.Instance)).As<IDbConnector>().InstancePerLifetimeScope();
            // AsSelf lets callers ask for the concrete type too; both requests return the same
            // per-scope instance.
            builder.RegisterType<DokumentAuswahlService>().As<IDokumentAuswahlService>().AsSelf().InstancePerLifetimeScope();


        }
    }
}
