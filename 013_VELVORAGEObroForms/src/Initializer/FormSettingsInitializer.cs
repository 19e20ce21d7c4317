/*
 * Connects an XtraForm to a settings controller. It registers the form's setting items under a
 * guid, restores the settings when the form is shown and saves them when it closes. The controller
 * is either passed in, or built on first Init from a DetailSettingsStore created for the settings
 * name, connector and user.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.Settings;

namespace VELVORA.GEObüro.Forms.Initializer
{
	public class FormSettingsInitializer : IFormSettingsInitializer
	{
		private DetailSettingsStore store;

		private string guid;

		public ISettingsController SettingsController { get; set; }

		public FormSettingsInitializer(XtraForm form, string settingsName, string guid, IDbConnector connector, int userId)
			: this(settingsName, guid, connector, userId)
		{
			Assign(form);
		}

		public FormSettingsInitializer(XtraForm form, string guid, IDbConnector connector, int userId)
			: this(FormName.IdentName(form.Name), guid, connector, userId)
		{
			Assign(form);
		}

		public FormSettingsInitializer(string settingsName, string guid, IDbConnector connector, int userId)
		{

			this.guid = guid;
			this.store = new DetailSettingsStore(settingsName, connector, userId);
		}

		public void Assign(XtraForm form)
		{
			// Clears the items registered earlier, so that assigning again does not pile up old
			// form items; on the first call the controller is still null and this does nothing.
			SettingsController?.SettingItemProvider?.ClearSettingItems();
			Init(form);
		}

		/// <summary>
		/// With a supplied controller no store is created, which is fine because Init only uses the
		/// store when the controller is null.
		/// </summary>
		public FormSettingsInitializer(XtraForm form, string guid, ISettingsController controller)
		{
			SettingsController = controller;
			this.guid = guid;
			Init(form);
		}

		private void Init(XtraForm form)
		{
			// The controller is built only once; later Assign calls reuse it and its store.
			if (SettingsController == null)
			{
				DetailSettingsStore store = this.store;
				var creatCom = CoreFactory.CreateUserCommunicatorLazy(form);

                SettingsController = new SettingsController(store, WaitView.WaitController, converter: null, creatCom);
            }
			SettingItemExtensions.Add(SettingsController.SettingItemProvider, form, guid);

			// Each Init adds a new Shown and FormClosing handler, so a form passed through Init
			// twice restores and saves twice.
			form.Shown += delegate
			{
				SettingsController.Restore(null, true);
			};
			form.FormClosing += delegate
			{
				SettingsController.MakePersistent();
			};
		}
	}
}
