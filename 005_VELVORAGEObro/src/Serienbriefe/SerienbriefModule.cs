/*
 * Builds the serial-letter object graph in an Autofac container from the settings and delegates
 * set on this module. The bool flags, file names and delegates must be set before the container is
 * built. The lambdas registered here read them through this instance when a service is resolved.
 * DatenFileName for the processor and the generator choice are read once, during Load. The
 * top-level IO.Serienbriefe gets Func factories for its helpers, so it can make new instances on
 * demand within its lifetime scope.
 */
using Autofac;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Dokumente;
using System;

namespace VELVORA.GEObüro.Serienbriefe
{
    public class SerienbriefModule : Module
    {
        #region Properties

        /// <summary>
        /// Preview mode. SerienbriefCreator, SerienbriefQuery and SerienbriefRtfProcessor each get
        /// this flag.
        /// </summary>
        public bool Voransicht { get; set; }
        public bool EinzelAusgabe { get; set; }
        public bool AdressListenAusgabeAktiv { get; set; }

        /// <summary>
        /// DatenFileName goes to both the processor and IO.Serienbriefe. RtfFileName goes only to
        /// IO.Serienbriefe.
        /// </summary>
        public string DatenFileName { get; set; }
        public string RtfFileName { get; set; }

        #endregion Properties

        #region Delegates

        /// <summary>
        /// Each SQL fragment delegate is called every time a query string is built, so it can
        /// return the current selection instead of a fixed value.
        /// </summary>
        public Func<string> Adresstypen { get; set; }
        public Func<string> SelectAuftragsIds { get; set; }
        public Func<string> SelectAdressIds { get; set; }
        public Func<bool, ISchriftverkehrsParser> CreateRtfParser { get; set; }

        #endregion Delegates

        #region Methods

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            #region AdressDataManager

            // Both null arguments are passed as they stand. SerienbriefQuery only uses this
            // manager to read its AdressKommunikationSELECT text.
            builder
                .Register(c => new AdressDataManager(null, null))
                .As<IAdressDataManager>()
                .InstancePerLifetimeScope();

            // The document repository and the print manager come from the existing process-wide
            // singletons and are not created by the container.
            builder
                .Register(c => DokumentenManagement.Instance.DokumentRepository)
                .As<IDokumentRepository>()
                .InstancePerLifetimeScope();

            builder
                .Register(c => DruckManager.Instance)
                .As<IDruckManager>()
                .InstancePerLifetimeScope();

            // This has no lifetime-scope clause, so each resolve, including each call of the
            // Func<ISerienbriefCreator> that SerienbriefProcessor holds, gives a new creator.
            builder
                .Register(c => new SerienbriefCreator(Voransicht))
                .As<ISerienbriefCreator>();

            builder
                .Register(c => new SerienbriefQuery(Voransicht, c.Resolve<IAdressDataManager>(), Adresstypen, SelectAuftragsIds, SelectAdressIds))
                .As<ISerienbriefQuery>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<SerienbriefRepository>()
                .As<ISerienbriefRepository>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<SerienbriefAdressenCsvWriter>()
                .As<ISerienbriefAdressenCsvWriter>()
                .InstancePerLifetimeScope();

            // Also registered per dependency, so each Func<ISerienbriefRtfProcessor> call in
            // IO.Serienbriefe yields a new processor. Each one gets the scope's shared repository.
            builder
                .Register(c => new SerienbriefRtfProcessor(CreateRtfParser, Voransicht, c.Resolve<ISerienbriefRepository>(), AdressListenAusgabeAktiv, EinzelAusgabe))
                .As<ISerienbriefRtfProcessor>();

            builder
                .RegisterType<SerienbriefData>()
                .As<ISerienbriefData>()
                .InstancePerLifetimeScope();

            // The TypedParameter fills the constructor's only string parameter, csvDatei, with the
            // value of DatenFileName at Load time. Autofac fills the other arguments, including
            // the Func<ISerienbriefCreator> factory.
            builder
                .RegisterType<SerienbriefProcessor>()
                .WithParameter(new TypedParameter(typeof(string), DatenFileName))
                .As<ISerienbriefProcessor>()
                .InstancePerLifetimeScope();

            builder
                .Register(c => new IO.Serienbriefe(DatenFileName, RtfFileName, EinzelAusgabe, c.Resolve<ISerienbriefRepository>(), c.Resolve<Func<ISerienbriefAdressenCsvWriter>>(), c.Resolve<Func<ISerienbriefRtfProcessor>>(), c.Resolve<Func<ISerienbriefData>>(), c.Resolve<Func<ISerienbriefProcessor>>()))
                .As<ISerienbriefe>()
                .InstancePerLifetimeScope();

            // Only one generator is registered, chosen once by AdressListenAusgabeAktiv. If true,
            // ISerienbriefGenerator resolves to the address-list generator; if false, to the
            // order-based one.
            if(AdressListenAusgabeAktiv)
                builder
                    .RegisterType<AdressSerienbriefGenerator>()
                    .As<ISerienbriefGenerator>()
                    .InstancePerLifetimeScope();
            else
                builder
                    .RegisterType<AuftragsSerienbriefGenerator>()
                    .As<ISerienbriefGenerator>()
                    .InstancePerLifetimeScope();

            #endregion AdressDataManager
        }

        #endregion Methods
    }
}
