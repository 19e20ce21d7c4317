/*
 * Sets up the components of one booking export run, configured by a preview flag, an export kind
 * and a date. The module creates one BuchungsExportParameter inside Load and reads its
 * Leistungsdatum, FibuFormat and SFibuFormat right there, so the registrations chosen depend on
 * those values at module load time. That same instance is then served as the singleton
 * IBuchungsExportParameter. Three choices are made this way: the service-date provider, the export
 * writer and info pair, and the output format. The constructor's export kind picks the
 * IBuchungsExport implementation, which receives the date.
 */
using System;
using Autofac;
using Autofac.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.Buchungen;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// Each instance is meant for a single container build, since its fields fix which export
    /// classes get registered.
    /// </summary>
    public class BuchungsExportModule : Module
    {
        private readonly DateTime datum;
        private readonly ExportArt exportArt;
        private readonly bool voransicht;

        /// <summary>
        /// voransicht later becomes the deleteExistingDestFile argument, and datum is handed to the
        /// chosen IBuchungsExport.
        /// </summary>
        public BuchungsExportModule(bool voransicht, ExportArt exportArt, DateTime datum)
        {
            this.datum = datum;
            this.exportArt = exportArt;
            this.voransicht = voransicht;
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // The switches below read this instance's settings, so they reflect its state when
            // Load runs, not when components are resolved.
            var parameter = new BuchungsExportParameter();
            // Every resolve of IBuchungsExportParameter returns exactly the instance inspected
            // here.
            builder.Register(c => (parameter)).As<IBuchungsExportParameter>().SingleInstance();

            builder.RegisterType<BuchungExport>().SingleInstance();
            builder.RegisterType<LeistungsdatumRepository>().As<ILeistungsdatumRepository>().SingleInstance();
            // Both repositories are registered only under names, so a plain INameProvider request
            // resolves neither of them.
            builder.RegisterType<AuftragRepository>().Named<INameProvider>("AuftragRepository").SingleInstance();
            builder.RegisterType<VorgangsartRepository>().Named<INameProvider>("VorgangsartRepository").SingleInstance();

            // Supplies any constructor parameter named "auftrag" with a Lazy that resolves the
            // named AuftragRepository on first Value access. The delegate's context is only valid
            // during that resolve, so a separately resolved IComponentContext is captured instead.
            var auftragFromService = new ResolvedParameter((p, c) => p.Name == "auftrag",
                (p, c) =>
                {
                    var context = c.Resolve<IComponentContext>();
                    return new Lazy<INameProvider>(() => context.ResolveNamed<INameProvider>("AuftragRepository"));
                });
            var vorgangsartFromService = new ResolvedParameter((p, c) => p.Name == "vorgangsart",
                (p, c) =>
                {
                    var context = c.Resolve<IComponentContext>();
                    return new Lazy<INameProvider>(() => context.ResolveNamed<INameProvider>("VorgangsartRepository"));
                });

            // A Leistungsdatum value outside these three cases registers no
            // ILeistungsdatumProvider.
            switch (parameter.Leistungsdatum)
            {
                case LeistungsdatumSource.Rechnungsdatum:
                    builder.Register(c => new LeistungsdatumFromRechnung(c.Resolve<ILeistungsdatumRepository>()))
                        .As<ILeistungsdatumProvider>().SingleInstance();
                    break;
                case LeistungsdatumSource.Auftragsdatenfeld:
                    builder.RegisterType<LeistungsdatumFromAuftragsdatenField>()
                        .WithParameter(auftragFromService).As<ILeistungsdatumProvider>().SingleInstance();
                    break;
                case LeistungsdatumSource.Vorgang:
                    builder.RegisterType<LeistungsdatumFromVorgang>()
                        .WithParameter(auftragFromService).WithParameter(vorgangsartFromService)
                        .As<ILeistungsdatumProvider>().SingleInstance();
                    break;
            }

            builder.RegisterType<Datev>().As<IDatev>().SingleInstance();

            // In preview mode (voransicht true) the info object receives true for
            // deleteExistingDestFile. Otherwise it receives false.
            var paramFile = new NamedParameter("deleteExistingDestFile", voransicht);

            if (parameter.FibuFormat == FibuFormat.Datev)
            {
                // Without a lifetime setting, writer and info get a new instance per dependency.
                builder.RegisterType<DatevExportWriter>().As<IExportWriter>();
                builder.RegisterType<DatevExportInfo>().As<IExportInfo>().WithParameter(paramFile);
            }
            else
            {
                builder.RegisterType<BuchungsExportWriter>().As<IExportWriter>();
                builder.RegisterType<RechnungsExportInfo>().As<IExportInfo>().WithParameter(paramFile);
            }

            var paramDatum = new NamedParameter("datum", datum);
            switch (exportArt)
            {
                case ExportArt.Eingangsrechnungen:
                    builder.RegisterType<EingangsrechnungsBuchungsExport>().As<IBuchungsExport>()
                        .WithParameter(paramDatum);
                    break;
                case ExportArt.Kontoauszüge:
                    builder.RegisterType<KontoauszugsBuchungsExport>().As<IBuchungsExport>().WithParameter(paramDatum);
                    break;
                case ExportArt.Rechnungen:
                    builder.RegisterType<RechnungsBuchungsExport>().As<IBuchungsExport>().AsSelf().WithParameter(paramDatum);
                    // For SAP_BS and SAP_BS_CO the SAP export is registered after
                    // RechnungsBuchungsExport. Because the last registration wins, it becomes the
                    // default IBuchungsExport.
                    if (parameter.SFibuFormat == SFIBUFormat.SAP_BS || parameter.SFibuFormat == SFIBUFormat.SAP_BS_CO)
                    {
                        // isCo is true only for SAP_BS_CO. The IBuchungsExport constructor
                        // argument is filled with RechnungsBuchungsExport resolved by its concrete
                        // type, so the SAP export wraps it rather than resolving itself.
                        builder.RegisterType<SapBSBuchungsExport>().WithParameter("isCo", parameter.SFibuFormat == SFIBUFormat.SAP_BS_CO)
                            .WithParameter((pi, ctx) => pi.ParameterType == typeof(IBuchungsExport), (pi, ctx) => ctx.Resolve<RechnungsBuchungsExport>()).As<IBuchungsExport>();
                    }

                    break;
            }

            // Formats outside these four cases register no IBuchungsExportFormat.
            switch (parameter.FibuFormat)
            {
                case FibuFormat.ASCII:
                    builder.RegisterType<VelvoraExportFormat>().As<IBuchungsExportFormat>();
                    break;
                case FibuFormat.EuroFIBU:
                    builder.RegisterType<EuroFibuExportFormat>().As<IBuchungsExportFormat>();
                    break;
                case FibuFormat.Datev:
                    builder.RegisterType<DatevExportFormat>().As<IBuchungsExportFormat>();
                    break;
                case FibuFormat.Lexware:
                    builder.RegisterType<LexwareExportFormat>().As<IBuchungsExportFormat>();
                    break;
            }
        }
    }
}
