using System.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Models
{
    /// <summary>
    /// One stored setting of a control (a row of GBBenutzereinstellungenDetails).
    /// </summary>
    public class BenutzerEinstellungenDetails : DataRowItem, ISettingsContainer
    {
        public BenutzerEinstellungenDetails(DataRow row) : base(row) { }

        public string Identifier { get => GetValue<string>(); set => SetValue(value); }
        public string Name { get => GetValue<string>(); set => SetValue(value); }
        public string Control { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Kept as text; DataType names the type of the value set.
        /// </summary>
        public object Data
        {
            get => GetValue<string>();
            set
            {
                SetValue(value?.ToString());
                SetValue("DataType", value?.GetType().FullName ?? typeof(string).FullName);
            }
        }
    }
}
