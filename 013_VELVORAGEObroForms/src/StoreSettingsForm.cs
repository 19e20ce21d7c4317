/*
 * Base form that lazily builds a SettingsController for the current user, keyed by the form's
 * identifying name. Normally it uses the binary store together with a control-based item generator
 * and a hashtable converter. When UseDetailSettings is true, it uses the detail settings store and
 * passes null for the generator and converter. In design mode no lazy objects are created and the
 * settings properties return null.
 */
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms
{
    using VELVORA.Core.Contracts;
    using VELVORA.Core.Contracts.Data;
    using VELVORA.Core.Forms.Settings;
    using VELVORA.GEObüro.Contracts;
    using VELVORA.GEObüro.Data.Models;
    using VELVORA.GEObüro.Forms.Settings;
    using VELVORA.GEObüro.Settings;

    public class StoreSettingsForm : VELVORAForm, IDetailSettingsStoreProvider, ISettingsControllerProvider
    {
        private Lazy<DetailSettingsStore> lazyDetailSettingsStore;
        private Lazy<ISettingItemGenerator> settingsGenerator;
        private Lazy<ISettingsContainerConverter> settingsContainerConverter;
        private Lazy<BinarySettingsStore> lazyBinarySettingsStore;
        private readonly IDbConnector dbConnector;
        private readonly IGEObüroParameter parameter;

        protected bool UseDetailSettings { get; set; }

        public StoreSettingsForm(string name, IDbConnector dbConnector, IGEObüroParameter parameter)
        {
            Name = name;
            // The name is made unique before FormName.IdentName is used as the settings key inside
            // the lazy store factories.
            FormName.TryMakeFormNameUnique(this);

            this.parameter = parameter;
            this.dbConnector = dbConnector;

            // In the designer the Lazy fields stay null, so every accessor must check DesignMode
            // before touching them.
            if (Designer.DesignMode) return;
            InitLazy();
        }

        [DefaultValue(null)]
        [Browsable(false)]
        public override ISettingsController SettingsController
        {
            get
            {
                if (Designer.DesignMode) return null;
                // Created on first read and cached in the base property. Assigning null makes the
                // next read build a new controller.
                if (base.SettingsController == null)
                    base.SettingsController = CreateSettingsController();
                return base.SettingsController;
            }
            set
            {
                if (Designer.DesignMode) return;
                base.SettingsController = value;
            }
        }

        private SettingsController CreateSettingsController()
        {
            ISettingItemGenerator generator = GetGenerator();
            ISettingsStore store = GetStore();
            ISettingsContainerConverter converter = GetSettingsContainerConverter();
            Lazy<IUserCommunicator> lazyUserCommunicator = CoreFactory.CreateUserCommunicatorLazy(this);
            return new SettingsController(generator, store, VELVORA.Core.Forms.Views.WaitView.WaitController, converter, lazyUserCommunicator);
        }

        protected virtual ISettingsStore GetStore()
        {
            // UseDetailSettings is read only when the controller is created. Changing it after the
            // first SettingsController access does not affect the cached controller.
            return UseDetailSettings ? DetailSettingsStore : (ISettingsStore)lazyBinarySettingsStore.Value;
        }

        protected virtual ISettingItemGenerator GetGenerator()
        {
            // Detail mode passes no generator, so the SettingsController receives null here.
            return UseDetailSettings ? null : settingsGenerator.Value;
        }

        protected virtual ISettingsContainerConverter GetSettingsContainerConverter()
        {
            return UseDetailSettings ? null : settingsContainerConverter.Value;
        }

        public DetailSettingsStore DetailSettingsStore
        {
            get
            {
                if (Designer.DesignMode) return null;
                return lazyDetailSettingsStore.Value;
            }
        }

        private void InitLazy()
        {
            settingsGenerator = new Lazy<ISettingItemGenerator>(() =>
            {
                return new ControlSettingItemGenerator(this);
            });
            settingsContainerConverter = new Lazy<ISettingsContainerConverter>(() =>
            {
                return new HashtableContainerConverter();
            });
            lazyBinarySettingsStore = new Lazy<BinarySettingsStore>(() =>
            {
                // Loads the binary settings per user through parameter.UserID, only on the first
                // access to Value.
                var settings = new BenutzerEinstellungen(dbConnector, parameter.UserID);
                return new BinarySettingsStore(FormName.IdentName(this), settings);
            });
            lazyDetailSettingsStore = new Lazy<DetailSettingsStore>(() =>
            {
                // The detail store uses the same name key and user ID, but talks to the database
                // connector directly.
                return new DetailSettingsStore(FormName.IdentName(this), dbConnector, parameter.UserID);
            });
        }
    }
}
