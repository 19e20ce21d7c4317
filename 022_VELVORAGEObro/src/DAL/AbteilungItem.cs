/*
 * Wraps a department row with a read-only Id taken from column ID and a Name that writes back to
 * the row; Name raises a change notification only when the new string differs ordinally from the
 * current one.
 */
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL {
    public class AbteilungItem : DataRowItem, IAbteilungItem {
        public int Id => GetValue<int>("ID");

        public string Name {
            get => GetValue<string>("Name");
            set {
                if (string.Equals(Name, value)) {
                    return;
                }

                SetValue("Name", value);

                OnPropertyChanged(nameof(Name));
            }
        }

        public AbteilungItem(DataRow row) : base(row) {
        }
    }
}
