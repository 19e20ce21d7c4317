/*
 * Builds the Autofac container: registers the documents, service and main modules, hands the
 * command-line parameters to the main module, and sets a static clipboard accessor.
 */
using Autofac;
using VELVORA.AuftragsexportSNExport.Config.IO;
using VELVORA.AuftragsexportSNExport.Config.Module;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Dokumente;

namespace VELVORA.AuftragsexportSNExport.Config
{
	internal class AppContainerBuilder
	{
		public static IContainer CreateContainer(CommandLineParameter cmdLineParams)
		{
			return CreateContainerBuilder(cmdLineParams).Build();
		}

		private static ContainerBuilder CreateContainerBuilder(CommandLineParameter cmdLineParams)
		{
			var builder = new ContainerBuilder();
			
			builder.RegisterModule(new DokumentenModule());
			builder.RegisterModule<ServiceModule>();
			// Registered last; under Autofac's last-wins default it overrides any earlier
			// registration of the same service.
			builder.RegisterModule(new MainModule(cmdLineParams));			
			CommunicatorExtensions.Clipboard = new ClipboardAccess();

			return builder;
		}
	}
}
