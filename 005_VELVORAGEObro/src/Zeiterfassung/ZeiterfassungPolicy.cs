using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Zeiterfassung
{
    /// <summary>
    /// Of a recorded clock entry only the time and the info can be changed; a new entry can be
    /// filled in except for the flag "manuell", which the entry gets by being changed.
    /// </summary>
    public class ZeiterfassungPolicy : IPolicy
    {
        public bool IsEditable(object value, string name, bool isNewRow)
        {
            if (isNewRow)
            {
                return name != "manuell";
            }

            return name == "Uhrzeit" || name == "Info";
        }

        public bool IsDeletable(object value) => true;

        public bool AllowAdd() => true;
    }
}
