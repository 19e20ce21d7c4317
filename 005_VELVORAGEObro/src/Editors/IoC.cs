/*
 * Builds the Autofac registrations that editors and their loaders need. CreateBuilder wraps
 * Register, which first derives three lists of table names and then hands them to the
 * configurator, loader-query and repository-item modules. The two static Force fields replace the
 * names that would be read from the settings, so they take effect only if set before Register
 * runs. Register branches on GEObüroMain.gbform: with a main form it registers the static objects
 * that already exist, and without one it delegates to RegisterForGEObüroEinstellungen. It reads
 * GBDB.Instance at registration time even when registerDbConnector is false.
 */
using Autofac;
using VELVORA.Core.Data;
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Forms;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Editors
{
    public class IoC
    {
        /// <summary>
        /// When non-null, used instead of the names parsed from the FarbeInCombo setting; the extra
        /// derived names are still appended.
        /// </summary>
        public static IEnumerable<string> ForceFarbenTabellenNamen;
        /// <summary>
        /// When non-null, returned as is, with no "GB" prefix and no de-duplication, instead of the
        /// names parsed from KurznameInCombo.
        /// </summary>
        public static IEnumerable<string> ForceKurzNamenTabellenNamen;

        /// <summary>
        /// Uses the default arguments, so the IDbConnector registration is included.
        /// </summary>
        public static ContainerBuilder CreateBuilder()
        {
            var builder = new ContainerBuilder();
            Register(builder);
            return builder;
        }

        /// <summary>
        /// Passing false skips the IDbConnector singleton and is also passed to DataExportModule,
        /// so the caller must supply a connector some other way.
        /// </summary>
        public static void Register(ContainerBuilder builder, bool registerDbConnector = true)
        {
            // All three lists are built here, once per call, and the Farben list is shared by
            // three modules.
            var farbenTableNames = CreateFarbenTabellenNamen();
            var kurznamenAddToDisplayNameTableNames = CreateKurznamenAddToDisplayNameTabellenNamen();
            var kurznamenAddToSpaltenTableNames = CreateKurznamenAddToSpaltenTabellenNamen();

            Core.Forms.Editors.IoC.Register(builder);
            // Resolving FirmaModel fails unless an ILoaderQuery has been registered under the name
            // "firmaLoaderQuery".
            builder.RegisterType<GEObüro.Firmen.Models.FirmaModel>().WithParameter(Autofac.Core.ResolvedParameter.ForNamed<Core.Contracts.Data.ILoaderQuery>("firmaLoaderQuery"));
            // Registering the existing static objects as ExternallyOwned keeps the container from
            // disposing objects it did not create.
            if (GEObüroMain.gbform != null)
            {
                builder.Register(c => GEObüroMain.LizenzManager).As<ILizenzManager>().AsSelf().SingleInstance();
                builder.Register(ctx => GEObüroMain.GBEinstellungen).As<IGEObüroEinstellungen>().AsSelf().ExternallyOwned();
                builder.Register(ctx => GEObüroMain.meineRechte).As<IRechtekonfiguration>().AsSelf().ExternallyOwned();
                builder.Register(ctx => GBForm.GEObüroParameter).As<IGEObüroParameter>().AsSelf().ExternallyOwned();
            }
            else
            {
                RegisterForGEObüroEinstellungen.Register(builder);
            }
            builder.RegisterGeneric(typeof(Core.ServiceCreator<>)).As(typeof(Core.Contracts.IServiceCreator<>)).InstancePerLifetimeScope();
            // Without a lifetime modifier, every resolve creates a new communicator.
            builder.Register(c => Core.Forms.CoreFactory.CreateUserCommunicator(null)).As<Core.Contracts.IUserCommunicator>();
            builder.RegisterModule<ServiceModule>();
            builder.RegisterModule(new AutofacModule.ConfiguratorModule(farbenTableNames));
            builder.RegisterModule<AutofacModule.DescriptorModule>();
            builder.RegisterModule<AutofacModule.LoaderModule>();
            builder.RegisterModule<ToolTipModule>();
            // The null-conditional passes null for the filter combobox when there is no main form.
            builder.RegisterModule(new AutofacModule.LoaderQueryModule(farbenTableNames, kurznamenAddToDisplayNameTableNames,
                kurznamenAddToSpaltenTableNames, GEObüroMain.gbform?.AuftragFilterCombobox));
            builder.RegisterModule(new AutofacModule.RepositoryItemModule(farbenTableNames));
            builder.Register(c => new ColumnCaptionLocalizer(Windows.Forms.Controls.GBBasisListe.ColumnNameResourceManager)).AsSelf().As<IColumnCaption>();
            // These registrations exist only with a main form; IExecutor resolves to the form
            // object itself.
            if (GEObüroMain.gbform != null)
            {
                builder.RegisterType<Windows.Forms.Firma>().As<Contracts.Data.IFirmaSelection>().InstancePerLifetimeScope();
                builder.Register<IEnumerable<IAbrechnungsmodul>>(c => Abrechnungsmodul.CreateDBAbrechnungsmodule()).SingleInstance().ExternallyOwned();
                builder.Register<Core.Contracts.IExecutor>(c => GEObüroMain.gbform).ExternallyOwned().SingleInstance();
            }
            builder.RegisterModule(new DataExportModule(registerDbConnector));

            if (registerDbConnector)
            {
                // The lambda runs on the first resolve, so GBDB.Instance is read then and the
                // adapter is reused afterwards.
                builder.Register(c => new DbConnectorAdapter(GBDB.Instance)).As<IDbConnector>().SingleInstance();
            }
        }

        public static IEnumerable<string> CreateKurznamenAddToDisplayNameTabellenNamen()
        {
           return ForceKurzNamenTabellenNamen??GetKurzNamenTabellenNamen();
        }

        /// <summary>
        /// Queries the database through the repository during registration, not when a service is
        /// resolved.
        /// </summary>
        static IEnumerable<string> CreateKurznamenAddToSpaltenTabellenNamen()
        {
            var repository = new TabellenMitKurznamenRepository(GBDB.Instance);
            return repository.GetTabellen();
        }

        /// <summary>
        /// ToList copies the source, so appending never changes the forced enumerable. For example,
        /// settings that yield GBMitarbeiter and GBVorgangsart produce 2 + 3 + 4 = 9 names. The
        /// appended entries are not de-duplicated.
        /// </summary>
        static IEnumerable<string> CreateFarbenTabellenNamen()
        {
            var forced = (ForceFarbenTabellenNamen ?? GetFarbenTabellenNamen()).ToList();
            if (forced.Contains("GBMitarbeiter"))
            {
                forced.Add("GBMitarbeiter#Verantwortlich");
                forced.Add("GBMitarbeiter#Aktiv");
                forced.Add("GBMitarbeiter#VorOrtTermin");
            }

            if (forced.Contains("GBVorgangsart"))
            {
                forced.Add("GBVorgangsart#Full");
                forced.Add("GBVorgangsart#Folgevorgang");
                forced.Add("GBMahnungen");
                forced.Add("GBVorgangsart#Grenztermine");
            }
            return forced;
        }

        static IEnumerable<string> GetKurzNamenTabellenNamen()
        {
            // Splits on spaces only, whereas the Farben setting also splits on commas and
            // semicolons.
            return GetDistinctTableNames(new List<string>(GEObüroMain.GBEinstellungen.KurznameInCombo.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)));
        }

        /// <summary>
        /// Rewrites the list in place and returns a deferred Distinct, so "A B A" becomes GBA, GBB.
        /// </summary>
        static IEnumerable<string> GetDistinctTableNames(List<string> list)
        {
            for (var i = 0; i < list.Count; i++)
            {
                list[i] = "GB" + list[i];
            }
            return list.Distinct();
        }

        static IEnumerable<string> GetFarbenTabellenNamen()
        {
            return GetDistinctTableNames(new List<string>(GEObüroMain.GBEinstellungen.FarbeInCombo.Split(new[] {' ', ',', ';'}, System.StringSplitOptions.RemoveEmptyEntries)));
        }
    }
}
