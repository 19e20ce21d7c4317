/*
 * Stores named layouts of an ISupportXtraSerializer as byte arrays and switches between them
 * through CurrentSettings, which serializes or restores the control's layout. The name "Standard"
 * is reserved: its dictionary entry is a null placeholder, its bytes live in defaultSettings as
 * captured by SaveDefaultLayout, and SaveLayout and DeleteLayout ignore it. SelectedLayout tracks
 * the last name saved or loaded.
 */
using System.Collections.Generic;
using VELVORA.Core.Forms.Settings;
using DevExpress.Utils.Serializing;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
	internal class LayoutSettingsInitializer : ILayoutSettingsManager
	{
		private const string STR_Standard = "Standard";
		private readonly ISupportXtraSerializer serializationSupporter;
		private Dictionary<string, byte[]> layoutSettings = new Dictionary<string, byte[]>();
		private XtraSerializationHelper pivotGridSerializationHelper = new XtraSerializationHelper();
		private byte[] defaultSettings;

		public string SelectedLayout { get; private set; }

		public Dictionary<string, byte[]> LayoutSettings
		{
			get => this.layoutSettings;
			set
			{
				this.layoutSettings = value;
			}
		}

		public byte[] CurrentSettings
		{
			get { return this.pivotGridSerializationHelper.GetByteArrayFromLayout(this.serializationSupporter); }
			set { this.pivotGridSerializationHelper.RestoreLayout(this.serializationSupporter, value); }
		}

		public LayoutSettingsInitializer(ISupportXtraSerializer serializationSupporter)
		{
			this.serializationSupporter = serializationSupporter;
			AddDefaultSettingsItem();
		}

		public void SaveDefaultLayout()
		{
			this.defaultSettings = CurrentSettings;
			AddDefaultSettingsItem();
		}

		public void SaveLayout(string name)
		{
			if (IsDefaultLayout(name) == false)
			{
				SelectedLayout = name;
				// A layout already stored under the same name is overwritten.
				this.layoutSettings[name] = CurrentSettings;
			}
		}

		private bool IsDefaultLayout(string name)
		{
			return name == STR_Standard;
		}

		public void LoadDefaultLayout()
		{
			SetLayout(STR_Standard, this.defaultSettings);
		}

		public void LoadLayout(string name)
		{
			if(IsDefaultLayout(name))
			{
				LoadDefaultLayout();
			}
			else if (this.layoutSettings.ContainsKey(name))
			{
				SetLayout(name, this.layoutSettings[name]);
			}
		}

		private void SetLayout(string name, byte[] layoutSettings)
		{
			SelectedLayout = name;
			CurrentSettings = layoutSettings;
		}

		public void DeleteLayout(string name)
		{
			if (IsDefaultLayout(name) == false)
			{
				this.layoutSettings.Remove(name);
				// SelectedLayout is cleared even when the deleted name was not the selected one or
				// did not exist.
				SelectedLayout = null;
			}
		}

		private void AddDefaultSettingsItem()
		{
			// Also runs after SaveDefaultLayout, because the LayoutSettings setter may have
			// replaced the dictionary with one lacking the "Standard" key.
			if (LayoutSettings == null || LayoutSettings.ContainsKey(STR_Standard) == false)
			{
				LayoutSettings.Add(STR_Standard, null);
			}
		}
	}

}
