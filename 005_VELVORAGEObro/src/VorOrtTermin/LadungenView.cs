/*
 * Opens the Ladungen view for one Ladung. It resolves a keyed Autofac module from the outer scope,
 * passing the Ladung, the address IDs, the remarks and the owner form as typed parameters. It
 * registers that module in a child lifetime scope, resolves the keyed IView from that scope, logs
 * the opening and shows the view.
 */
#nullable enable
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Editors;
using NLog;

namespace VELVORA.GEObüro.VorOrtTermin
{
  public class LadungenView(Autofac.ILifetimeScope context)
  {
    static Logger logger = LogManager.GetCurrentClassLogger();

    public void Show(VELVORA.GEObüro.Data.RTF.Symbols.Ladung ladung, int[] adressIds, string[] bemerkungen, object? ownerForm)
    {
      var view = context
        .BeginLifetimeScope(
          b =>
          {
            // The module comes from the outer context, not from the builder `b`, so the four
            // arguments reach its constructor directly.
            var module = context.ResolveKeyed<Autofac.Module>(
              ViewTypes.Ladungen,
              Autofac.TypedParameter.From(ladung),
              Autofac.TypedParameter.From(adressIds),
              Autofac.TypedParameter.From(bemerkungen),
              Autofac.TypedParameter.From(ownerForm));
            // Registrations are added before the module, so the module's registrations come later
            // in the child scope.
            IoC.Register(b, true);
            b.RegisterModule(module);
          })
        .ResolveKeyed<IView>(ViewTypes.Ladungen);
      logger.LogOpen("Ladungen");
      view.Show();
    }
  }
}
