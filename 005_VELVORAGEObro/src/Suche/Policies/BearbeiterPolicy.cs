using System.Linq;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Suche.Policies
{
    /// <summary>
    /// Policy for rows with Status HatBearbeiter. It opens the Bearbeiter column
    /// (#Benutzer#Bearbeiter) on top of the base columns.
    /// </summary>
    internal class BearbeiterPolicy : IPolicy
    {
        private readonly string[] columnsNames = new string[] { "#Vorgangsart#Full", "Status", "Verknüpfung", "#Benutzer#Bearbeiter" };

        /// <summary>
        /// The match is exact and case-sensitive. Neither the value nor isNewRow affects the
        /// result.
        /// </summary>
        public bool IsEditable(object value, string name, bool isNewRow)
        {
            return this.columnsNames.Contains(name);
        }

        public bool IsDeletable(object value)
        {
            return true;
        }

        public bool AllowAdd()
        {
            return true;
        }
    }
}
