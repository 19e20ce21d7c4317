/*
 * Builds the Autofac container for the database document export. It adds the database, service,
 * document and view modules, then registers the view controller, a keyed text-file logger, the
 * progress form, the export controller and the dialog.
 */
using Autofac;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.DatabaseDocumentExport;

public class DatabaseDocumentsExportConfig
{
	public static ContainerBuilder CreateBuilder()
	{
		var builder = new ContainerBuilder();
		builder.RegisterModule<AutoFacModules.DataBaseModule>();
		builder.RegisterModule<AutoFacModules.ServiceModule>();
		builder.RegisterModule<Dokumente.DokumentenModule>();
		builder.RegisterModule<DocumentExportViewModule>();
		builder.RegisterType<Views.ViewController>().As<Views.IViewController>().InstancePerLifetimeScope();
		// The logger writes into the document management temp path, which is read when the logger
		// is resolved.
		builder.Register(ctx => new TextFileLogger(ctx.Resolve<IDokumentenManagementInfo>().TempPfad, "DatabaseDocumentExport", true)).AsSelf().Keyed<ILogger>(ViewTypes.DocumentExportParameter);
		builder.RegisterType<ProgressForm>().AsSelf().InstancePerLifetimeScope();
		// One controller instance serves both IProgressInfo and itself. Its ILogger is resolved by
		// the DocumentExportParameter key and cast to TextFileLogger, so that key must yield a
		// TextFileLogger.
		builder.RegisterType<DatabaseDocumentExportController>().As<IProgressInfo>().AsSelf()
			.WithParameter((pi, ctx) => pi.ParameterType == typeof(ILogger), (pi, ctx) => (TextFileLogger)ctx.ResolveKeyed<ILogger>(ViewTypes.DocumentExportParameter)).SingleInstance();
		// The dialog lives per lifetime scope, while the controller it subscribes to is a single
		// container-wide instance.
		builder.RegisterType<DatabaseDocumentExportForm>().AsSelf().InstancePerLifetimeScope();
		return builder;
	}
}
