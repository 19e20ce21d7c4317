/*
 * Sets up the dependency container for the Zip document import. It pulls in the database, service
 * and document modules, then registers the import form as a keyed view, a progress form, a file
 * logger, the import controller and the view model. The controller is created once per container.
 * The form, progress form and view model are shared within a lifetime scope.
 */
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Views;
using System.Windows.Forms;

namespace VELVORA.GEObüro.ZipDocumentImport
{
	internal class ZipDocumentImportConfig
	{
		/// <summary>
		/// Every read of this property builds a brand-new container. Callers should read it once
		/// and keep it; two reads produce two separate containers, each with its own single
		/// controller.
		/// </summary>
		public IContainer IoC
		{
			get
			{
				var builder = new ContainerBuilder();

				builder.RegisterModule(new DataBaseModule());
				builder.RegisterModule(new ServiceModule());
				builder.RegisterModule(new Dokumente.DokumentenModule());

				builder.RegisterType<FormResolver>();

				builder.RegisterType<ViewController>()
				.As<IViewController>()
				.InstancePerLifetimeScope();

				// The logger is created when it is first resolved. It writes into the TempPfad
				// folder of the resolved IDokumentenManagementInfo.
				builder.Register(ctx =>
				{
					var dokumentEnvironment = ctx.Resolve<IDokumentenManagementInfo>();

					return new TextFileLogger(dokumentEnvironment.TempPfad, "ZipDocumentImport", true);
				}).AsSelf();

				RegisterView<ZipDocumentImportForm, ViewTypes>(builder, ViewTypes.ZipImportParameter);

				builder.RegisterType<ZipDocumentImportForm>().AsSelf()
				.InstancePerLifetimeScope();

				builder.RegisterType<ProgressForm>().AsSelf()
				.InstancePerLifetimeScope();

				// The controller receives the logger registered under the ZipImportParameter key,
				// cast to TextFileLogger; it is created once per container.
				builder.RegisterType<ZipDocumentImportController>().AsSelf()
				.WithParameter((pi, ctx) => pi.ParameterType == typeof(ILogger), (pi, ctx) => (TextFileLogger)ctx.ResolveKeyed<ILogger>(ViewTypes.ZipImportParameter))
				.SingleInstance();

				// The view model is registered both as itself and as IProgressInfo. Within one
				// lifetime scope, the progress display and anything asking for the concrete type
				// get the same instance.
				builder.RegisterType<ZipDocumentImportViewModel>().AsSelf()
				.As<IProgressInfo>()
				.InstancePerLifetimeScope();

				return builder.Build();
			}
		}
		/// <summary>
		/// Registers FormView under both the enum value and its string name. The view's Form
		/// constructor argument is supplied by FormResolver, which runs in a new child scope of the
		/// resolving scope. Each resolved view therefore gets its own scoped form and view model.
		/// </summary>
		private void RegisterView<T, V>(ContainerBuilder b, V view)
		where T : Form
		{
			b.RegisterType<FormView>()
			.Named<IView>(view.ToString())
			.Keyed<IView>(view)
			.WithParameter((pi, ctx) => pi.ParameterType == typeof(Form), (pi, ctx) =>
			{
				var parentScope = ctx.Resolve<ILifetimeScope>();

				return ctx.Resolve<FormResolver>(new TypedParameter(typeof(ILifetimeScope), parentScope.BeginLifetimeScope())).Assign<T>();
			});
		}
	}
}
