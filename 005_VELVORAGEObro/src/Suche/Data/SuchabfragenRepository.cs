using System.Collections.Generic;
using System.Linq;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Suche.Data
{
    /// <summary>
    /// The saved search queries of one search object, as the search window stores them (under the
    /// name of the search object the query was made for), sorted by name.
    /// </summary>
    public static class SuchabfragenRepository
    {
        /// <summary>
        /// The search objects whose queries are asked for; each stands for the search object of
        /// its name.
        /// </summary>
        public enum AbfrageTyp
        {
            Auftrag
        }

        public static List<SuchAbfrage> GetSuchAbfragen(AbfrageTyp typ)
        {
            string suchObjekt = typ.ToString();
            return SuchabfragenContainer.GetSuchAbfragenContainerFromDatabase().GespeicherteAbfragen
                .Cast<SuchAbfrage>()
                .Where(abfrage => abfrage.AbfrageTyp == suchObjekt)
                .OrderBy(abfrage => abfrage.AbfrageName)
                .ToList();
        }
    }
}
