/*
 * Builds the Autofac container for the export wizard, wiring view models, controllers,
 * repositories, queries, document builders and the database connection, with most of them as
 * shared single instances. The command-line parameter steers the wiring. When an AuftragId is
 * given, an IAuftrag is loaded lazily through IAuftragController and pushed into the view models
 * as they are activated. Whether a UDL file is given decides between a GBDB-backed connector and
 * DummyDbConnector. A dictionary maps each WizardPage to the initialisation action of its view
 * model.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;

using Autofac;
using Autofac.Core;

using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Data;
using VELVORA.AuftragsexportSN.Forms;
using VELVORA.AuftragsexportSNExport.BL;
using VELVORA.AuftragsexportSNExport.BL.Builders;
using VELVORA.AuftragsexportSNExport.BL.Controllers;
using VELVORA.AuftragsexportSNExport.BL.Services;
using VELVORA.AuftragsexportSNExport.BL.ViewModels;
using VELVORA.AuftragsexportSNExport.Config.IO;
using VELVORA.AuftragsexportSNExport.Contracts;
using VELVORA.AuftragsexportSNExport.Contracts.Builders;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.Contracts.ViewModels;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.AuftragsexportSNExport.DAL.Repositories;
using VELVORA.AuftragsexportSNExport.Model.Enums;
using VELVORA.AuftragsexportSNExport.UI.Services;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.AuftragsexportSNExport.Config.Module
{
	/// <summary>
	/// Autofac module whose registrations all depend on the CommandLineParameter captured at
	/// construction.
	/// </summary>
	internal class MainModule : Autofac.Module
	{
		/// <summary>
		/// Read by several activation handlers and factory lambdas after Load has finished, so it
		/// must stay unchanged for the container's lifetime.
		/// </summary>
		private readonly CommandLineParameter commandLineParameter;

		public MainModule(CommandLineParameter commandLineParameter)
		{
			this.commandLineParameter = commandLineParameter;
		}

		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			builder.RegisterType<TypeBuilder>()
				.AsSelf()
				.SingleInstance();

			// Has no SingleInstance, so every resolve creates a new object.
			builder.RegisterType<WizardPageDescisions>()
				.AsSelf();

			builder.RegisterType<DatabaseRepository>()
				.AsSelf()
				.SingleInstance();

			builder.RegisterType<ExceptionHandler>()
				.As<IExceptionHandler>();

			// Registered per dependency, so every consumer gets its own communicator; the
			// DokumentenManagement registration below depends on this.
			builder.Register(c => CoreFactory.CreateUserCommunicator(null))
				.As<IUserCommunicator>();

			builder.RegisterType<DbLogger>()
				.As<IDbLogger>();

			#region UIService

			builder.RegisterType<SuchpfadeService>()
				.AsSelf();
			builder.RegisterType<SuchpfadInitialverzeichnisService>()
				.AsSelf();

			#endregion

			#region ViewModels

			// As a singleton, the OnActivated handler runs only once. IsRegistered is checked
			// because IAuftrag exists only when an AuftragId was passed; resolving it
			// unconditionally would throw.
			builder.RegisterType<ExportViewModel>()
				.As<IExportViewModel>()
				.SingleInstance()
				.OnActivated(p =>
				{
					if (p.Context.IsRegistered<IAuftrag>())
					{
						p.Instance.SelectedAuftrag = p.Context.Resolve<IAuftrag>();
					}
				});

			// Auftrag laden falls Parameter Auftrag gesetzt
			if (commandLineParameter.AuftragId.HasValue)
			{
				// GetAuftrag runs at the first resolve of IAuftrag, not at registration.
				// SingleInstance makes ExportViewModel and AuftragViewModel share the same order
				// object.
				builder.Register(c => c.Resolve<IAuftragController>()
						.GetAuftrag(commandLineParameter.AuftragId.Value))
					.As<IAuftrag>()
					.SingleInstance();
			}

			builder.RegisterType<AuftragViewModel>()
				.As<IAuftragViewModel>()
				.SingleInstance()
				.OnActivated(p =>
				{
					if (p.Context.IsRegistered<IAuftrag>())
					{
						p.Instance.SelectedAuftrag = p.Context.Resolve<IAuftrag>();
					}
				});

			// The AuftragId is nullable and is assigned even when no id was passed, in which case
			// SelectedAuftragId is null.
			builder.RegisterType<AnsatzViewModel>()
				.As<IAnsatzViewModel>()
				.SingleInstance()
				.OnActivated(p => { p.Instance.SelectedAuftragId = commandLineParameter.AuftragId; });

			builder.RegisterType<ZusätzlichedatenViewModel>()
				.As<IZusätzlichedatenViewModel>()
				.SingleInstance();

			builder.RegisterType<IntegrateViewModel>()
				.As<IIntegrateViewModel>()
				.SingleInstance();

			// Binds the constructor parameter by its name "auftragId", so renaming that parameter
			// would silently drop the binding.
			builder.RegisterType<NavigationViewModel>()
				.As<INavigationViewModel>()
				.AsSelf()
				.WithParameter((p, c) => p.Name == "auftragId", (p, c) => commandLineParameter.AuftragId)
				.SingleInstance();

			// The three view models are resolved once, when the dictionary is first built, and
			// their singletons are captured by the lambdas. Pages without initialisation map to
			// empty actions, so looking up any listed page is safe.
			builder.Register(c =>
				{
					IAuftragViewModel auftragViewModel = c.Resolve<IAuftragViewModel>();
					IAnsatzViewModel ansatzViewModel = c.Resolve<IAnsatzViewModel>();
					IProgrammEndeViewModel programmEndeViewModel = c.Resolve<IProgrammEndeViewModel>();

					return new Dictionary<WizardPage, Action>
					{
						{ WizardPage.None, () => { } },
						{ WizardPage.Start, () => { } },
						{ WizardPage.GEObüroIntegration, () => { } },
						{ WizardPage.GEObüroFehlendeDaten, () => { } },
						{
							WizardPage.Ansätze, () =>
							{
								ansatzViewModel.InitAnsätze();
							}
						},
						{
							WizardPage.PortalSnExport, () =>
							{
								auftragViewModel.InitZusammenfassung();
							}
						},
						{
							WizardPage.ProgrammEnde, () =>
							{
								programmEndeViewModel.InitProgrammEnde();
							}
						}
					};
				})
				.As<Dictionary<WizardPage, Action>>()
				.SingleInstance();

			builder.RegisterType<ProgrammEndeViewModel>()
				.As<IProgrammEndeViewModel>()
				.SingleInstance();
			#endregion

			#region Controller

			builder.RegisterType<PageController>()
				.As<IPageController>()
				.SingleInstance();

			builder.RegisterType<AuftragController>()
				.As<IAuftragController>()
				.SingleInstance();

			builder.RegisterType<AuftragRepository>()
				.AsSelf()
				.SingleInstance();

			builder.RegisterType<AuftragQuery>()
				.AsSelf()
				.SingleInstance();

			builder.RegisterType<AdressController>()
				.As<IAdressController>()
				.SingleInstance();

			builder.RegisterType<AdressRepository>()
				.AsSelf()
				.SingleInstance();
			builder.RegisterType<AdressQuery>()
				.AsSelf()
				.SingleInstance();
			builder.RegisterType<AuftragAdresseInfoQuery>()
				.AsSelf()
				.SingleInstance();
			builder.RegisterType<AuftragAdresseInfoRepository>()
				.AsSelf()
				.SingleInstance();
			
			builder.RegisterType<AnsatzController>()
				.As<IAnsatzController>()
				.SingleInstance();
			builder.RegisterType<AnsatzRepository>()
				.AsSelf()
				.SingleInstance();
			builder.RegisterType<AnsatzQuery>()
				.AsSelf()
				.SingleInstance();
			builder.RegisterType<ArtikelstammXmlParser>()
				.AsSelf()
				.SingleInstance();
			builder.RegisterType<KostenträgerMappingRepository>()
				.AsSelf()
				.SingleInstance();

			builder.RegisterType<AuftragGemarkungController>()
				.As<IAuftragGemarkungController>()
				.SingleInstance();
			builder.RegisterType<AuftragGemarkungRepository>()
				.AsSelf()
				.SingleInstance();
			builder.RegisterType<AuftragGemarkungQuery>()
				.AsSelf()
				.SingleInstance();

			builder.RegisterType<ZusätzlicheAuftragsDatenRepository>()
				.AsSelf()
				.SingleInstance();
			builder.RegisterType<ZusätzlicheDatenQuery>()
				.AsSelf()
				.SingleInstance();

			builder.RegisterType<VorgangsartQuery>()
				.AsSelf()
				.SingleInstance();
			builder.RegisterType<VorgangsartRepository>()
				.AsSelf()
				.SingleInstance();

			#endregion
			
			// Registered only as its own type, as one shared instance.
			builder.RegisterType<MainForm>().AsSelf().SingleInstance();

			#region GEObüro

			// These three are resolvable only by concrete type and are created anew on each
			// resolve.
			builder.RegisterType<BüroKurzname>();
			builder.RegisterType<BüroKurznamePasswort>();
			builder.RegisterType<GbConnectionStringBuilder>();

			// When a UDL file is given, RegisterDbConnector later registers DummyLizenzManager as
			// ILizenzManager. Autofac uses the last registration, so that one overrides this one.
			builder.RegisterType<LizenzManager>()
				.As<ILizenzManager>()
				.AsSelf()
				.SingleInstance();
			#endregion

			// Fills the constructor parameter named "geoBüroVersion" from the static
			// GEObüroMain.Version.
			builder.RegisterType<ExportToPortalSnCController>()
				.As<IAuftragsexportSNController>()
				.WithParameter((p, i) => p.Name == "geoBüroVersion", (p, i) => GEObüroMain.Version)
				.SingleInstance();

			// AuftragID is set only when an id was passed; otherwise it keeps the value it was
			// constructed with.
			builder.RegisterType<ZusätzlicheDatenController>()
				.As<IZusätzlichedatenController>()
				.SingleInstance()
				.OnActivated(p =>
				{
					if (commandLineParameter.AuftragId.HasValue)
					{
						p.Instance.AuftragID = commandLineParameter.AuftragId.Value;
					}
				});

			builder.RegisterType<VerwaltungsaktBuilder>()
				.As<IVerwaltungsaktBuilder>()
				.SingleInstance()
				.OnActivated(p =>
				{
					if (commandLineParameter.AuftragId.HasValue)
					{
						p.Instance.AuftragID = commandLineParameter.AuftragId.Value;
					}
				});
			builder.RegisterType<ÜbernahmegebührenBuilder>()
				.As<IÜbernahmegebührenBuilder>()
				.SingleInstance();
			builder.RegisterType<KostenschuldnerBuilder>()
				.As<IKostenschuldnerBuilder>()
				.SingleInstance();
			builder.RegisterType<BevollmächtigterBuilder>()
				.As<IBevollmächtigterBuilder>()
				.SingleInstance();
			builder.RegisterType<AntragstellerBuilder>()
				.As<IAntragstellerBuilder>()
				.SingleInstance();
			builder.RegisterType<UebernehmendeStelleBuilder>()
				.As<IUebernehmendeStelleBuilder>()
				.SingleInstance();
			builder.RegisterType<AusfuehrendeStelleBuilder>()
				.As<IAusfuehrendeStelleBuilder>()
				.SingleInstance();

			// Externally owned, so disposing the container leaves the global settings object
			// alone.
			builder.Register(c => GEObüroMain.GBEinstellungen)
				.As<ITechnischeDatenProgramme>()
				.ExternallyOwned();

			// Must come after the LizenzManager registration so that its ILizenzManager override
			// takes effect.
			RegisterDbConnector(builder);
			// Hands out the static WaitController instead of constructing one.
			builder.Register(c => WaitView.WaitController)
				.As<IWaitController>()
				.AsSelf();

			// Not a singleton: each resolve asks the current IDbConnector for a fresh connection,
			// and Autofac disposes it when its lifetime scope ends.
			builder.Register(c => c.Resolve<IDbConnector>()
					.CreateConnection())
				.As<IDbConnection>();

			// Exposes the already-parsed command-line object, so every consumer sees the same
			// values this module was built with.
			builder.Register(c => commandLineParameter)
				.AsSelf()
				.SingleInstance();

			builder.RegisterType<Parameter>()
				.AsSelf()
				.SingleInstance();

			#region Settings

			builder.RegisterType<DialogSettingsController>()
				.As<IDialogSettingsController>()
				.SingleInstance();

			// Per-dependency registration, so the base-path check runs on every resolve. Only a
			// Basispfad equal to the executable directory is replaced with the GEObüro
			// installation path.
			builder.RegisterType<SuperUserDokumentenManagementInfo>()
				.As<IDokumentenManagementInfo>()
				.OnActivating(c =>
				{
					//Setze den Basispfad von GB-Einstellungen, da sonst der AuftragsexportSN.exe Pfad verwendet wird
					if (GEObüroMain.GBEinstellungen.Basispfad == AppDomain.CurrentDomain.BaseDirectory)
					{
						GEObüroMain.GBEinstellungen.Basispfad = GEObüroRegistry.GetGEObüroProgrammPfad();
					}
				});

			// dokumentemanagement muss während der exportes, immer referenzeinträge schreiben können
			builder.RegisterType<DokumentenManagement>()
				.WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(IUserCommunicator),
					(p, c) =>
					{
						// Because IUserCommunicator is per dependency, switching
						// ThrowExceptionForError on here affects only the communicator handed to
						// DokumentenManagement.
						IUserCommunicator u = c.Resolve<IUserCommunicator>();
						u.ThrowExceptionForError = true;
						return u;
					}))
				.AsSelf()
				.As<IDokumentenManagement>();
			
			// Open generic, so any IServiceCreator<T> is closed to ServiceCreator<T> on demand.
			builder.RegisterGeneric(typeof(ServiceCreator<>))
				.As(typeof(IServiceCreator<>));

			builder.Register(ctx =>
				{
					// Resolving the info object runs its OnActivating base-path adjustment before
					// TempPfad is read.
					IDokumentenManagementInfo info = ctx.Resolve<IDokumentenManagementInfo>();
					return new TextFileLogger(info.TempPfad, "Auftragsexport SN Dokumente Export", true);
				})
				.AsSelf()
				.SingleInstance();

			// The executable's configuration file is opened once and shared.
			builder.Register(ctx => ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None))
				.AsSelf()
				.SingleInstance();

			#endregion
			
			builder.RegisterType<GEObüroIntegrationController>()
				.As<IGEObüroIntegrationController>()
				.SingleInstance();
			builder.RegisterType<ZusammenfassungGenerator>()
				.AsSelf()
				.SingleInstance();


			builder.RegisterType<AlkisKennzeichenBuilder>()
				.AsSelf()
				.SingleInstance();
			// Both file services are per dependency, so each consumer gets its own instance.
			builder.RegisterType<ShowDirectoryService>()
				.AsSelf();
			builder.RegisterType<SaveFileService>()
				.AsSelf();
			
			builder.RegisterType<ApplicationExitService>()
				.As<IApplicationExitService>()
				.SingleInstance();
			builder.RegisterType<AuftragsexportSNExternesProgrammManager>()
				.As<IAuftragsexportSNExternesProgrammService>()
				.SingleInstance();
			// Has no As clause, so it can be resolved only by its concrete type.
			builder.RegisterType<GEObüroExterneProgrammeManager>()
				.SingleInstance();
			builder.RegisterType<ApplicationStartup>()
				.AsSelf()
				.SingleInstance();
		}

		/// <summary>
		/// Decides the database connector from whether a UDL file was passed.
		/// </summary>
		private void RegisterDbConnector(ContainerBuilder builder)
		{
			// wenn die UDLFile Datei vorhanden ist, wird diese verwendet um den SN-Export zu starten.
			if (commandLineParameter.UdlFile != null)
			{
				// Replaces the ILizenzManager registered earlier in Load, so GBDB receives this
				// manager below.
				builder.RegisterType<DummyLizenzManager>()
					.As<ILizenzManager>()
					.AsSelf()
					.SingleInstance();

				// GBDB is used as a process-wide singleton: the factory creates one only if none
				// exists yet and then returns the static Instance, which the constructor is
				// expected to fill.
				builder.Register<IDbConnector>(c =>
					{
						if (GBDB.Instance == null)
						{
							new GBDB();
						}

						return GBDB.Instance;
					})
					.As<IDbConnector>()
					.AsSelf()
					.OnActivating(c =>
					{
						// die UDL-Datei enthält alle verbindungsdaten (Host, Port, Datenbank, User, Password...)
						GBDB.UDLFile = c.Context.Resolve<Parameter>().UdlFilePath;
						// The UDL path and the licence manager are set before
						// InitConnectionStringForEf is called. The licence manager is resolved
						// through the container, so it is the DummyLizenzManager. Externally owned
						// means the container never disposes GBDB.
						GBDB.LizenzManager = c.Context.Resolve<ILizenzManager>();
						GBDB.InitConnectionStringForEf(null);
					})
					.SingleInstance()
					.ExternallyOwned();
			}
			else
			{
				// Without a UDL file, DummyDbConnector serves both IDbConnector and the
				// per-resolve IDbConnection registration.
				builder.RegisterType<DummyDbConnector>()
					.As<IDbConnector>()
					.AsSelf()
					.SingleInstance();
			}
		}
	}
}
