/*
 * Builds a dependency container from the command-line arguments, resolves ApplicationStartup from
 * it and runs it; an exception from any of these steps is reported to the user.
 */
using System;
using System.Windows.Forms;
using Autofac;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.AuftragsexportSNExport.BL;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.Config.IO;

namespace VELVORA.AuftragsexportSN {
  public static class Program {

    [STAThread]
    static void Main(String[] args) {
      try {
        // The using block disposes the container once Run returns or throws.
        using(IContainer container = AppContainerBuilder.CreateContainer(new CommandLineParameter(args))) {
          container.Resolve<ApplicationStartup>().Run();
        }
      } catch(Exception eX) {
        new UserCommunicator(null).Error(Application.ProductName, eX);
      }
    }
  }
}
