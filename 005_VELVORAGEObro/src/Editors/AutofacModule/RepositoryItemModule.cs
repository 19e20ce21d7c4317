/*
 * Autofac module that registers the grid editor items, their behaviors and the settings they read.
 * A settings store named Combobox-Tabellen feeds a settings controller of the same name, which
 * GBRepositoryItemFactory receives when it is built. RepositoryItem is resolved by name:
 * GBAuftragsübersichtAnsicht gets a plain lookup, while GBArtikelstamm and every name in
 * farbenTabellenNamen get a search lookup with glyph. An unnamed resolve gets a plain search
 * lookup.
 */
using Autofac;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.Settings;
using VELVORA.GEObüro.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Editors.AutofacModule
{
    public class RepositoryItemModule : Module
    {
        private readonly List<string> farbenTabellenNamen;
        private const string repositoryItemSettingsName = "Combobox-Tabellen";

        public RepositoryItemModule(IEnumerable<string> farbenTabellenNamen)
        {
            // ToList copies the caller's names, so the seven fixed names are added only to this
            // module's own list, and null starts from an empty list. A name that the caller passes
            // and that is also in the fixed set is registered twice, with the same type each time.
            this.farbenTabellenNamen = farbenTabellenNamen?.ToList() ?? new List<string>();

            AddDefaultIconRepositories();
        }

        private void AddDefaultIconRepositories()
        {
            farbenTabellenNamen.Add("GBDokument");
            farbenTabellenNamen.Add("GBDruckStatus");
            farbenTabellenNamen.Add("GBBenutzer");
            farbenTabellenNamen.Add("GBVorgangsStatus");
            farbenTabellenNamen.Add("GBGrenztermineStatus");
            farbenTabellenNamen.Add("GBGrenztermineBeteiligteStatus");
            farbenTabellenNamen.Add("GBZeiterfassungStatus");
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<GEObueroModel>();

            builder.RegisterType<DefaultRepositoryItemBehaviors>()
                .AsSelf()
                .As<IRepositoryItemBehaviors>()
                .SingleInstance();

            builder.RegisterType<AuftragRepositoryBehaviors>()
                .AsSelf()
                .Named<IRepositoryItemBehaviors>("GBAuftrag")
                .SingleInstance();

            builder.Register(
                (c, p) =>
                {
                    // The context handed to a registration lambda must not be kept after the
                    // lambda returns; resolving IComponentContext from it yields one that the
                    // singleton factory may hold.
                    var resolve = c.Resolve<IComponentContext>();
                    var settingsController = c.ResolveNamed<ISettingsController>(repositoryItemSettingsName);
                    return new GBRepositoryItemFactory(resolve, settingsController);
                })
                .As<IRepositoryItemFactory>()
                .SingleInstance();

            // One registration with three services under SingleInstance, so the named, the default
            // and the concrete resolve all share the same adapter object.
            builder.RegisterType<GEObüroRepositoryItemAdapter>()
                .Named<IRepositoryItemAdapter>("mainFormAdapter")
                .AsSelf()
                .As<IRepositoryItemAdapter>()
                .SingleInstance();

            builder.Register(
                (o, t) =>
                {
                    var dbConnector = o.Resolve<VELVORA.Core.Contracts.Data.IDbConnector>();
                    // GBForm.UserID is read once, when this singleton is first resolved, so the
                    // store stays bound to that user for the container's lifetime.
                    var detailSettingsStore = new DetailSettingsStore(repositoryItemSettingsName, dbConnector, GBForm.UserID);
                    
                    return detailSettingsStore;
                })
                .Named<ISettingsStore>(repositoryItemSettingsName)
                .SingleInstance();

            builder.Register(
                (o, t) =>
                {
                    var settingsStore = o.ResolveNamed<ISettingsStore>(repositoryItemSettingsName);
                    var userCommunicator = o.Resolve<System.Lazy<VELVORA.Core.Contracts.IUserCommunicator>>();
                    var waitController = o.Resolve<VELVORA.Core.Contracts.Controller.IWaitController>();
                    return new SettingsController(settingsStore, waitController, (ISettingsContainerConverter)null, userCommunicator);
                })
                .SingleInstance()
                .Named<ISettingsController>(repositoryItemSettingsName);


            builder.RegisterType<RepositoryItemSearchLookUpEdit>().As<RepositoryItem>();
            builder.RegisterType<RepositoryItemLookUpEdit>().Named<RepositoryItem>("GBAuftragsübersichtAnsicht");


            builder.RegisterType<RepositoryItemSearchLookUpEditWithGlyph>()
                .Named<RepositoryItem>("GBArtikelstamm");

            foreach (var farbenTabellenName in farbenTabellenNamen)
            {
                builder.RegisterType<RepositoryItemSearchLookUpEditWithGlyph>().Named<RepositoryItem>(farbenTabellenName);
            }
        }
    }
}
