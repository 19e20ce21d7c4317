/*
 * Declares the three-way split mode and the shape shared by items that carry share lists and their
 * source data row.
 */
using System.Collections.Generic;
using System.Data;

namespace VELVORA.AuftragsexportSN.Model.PortalSn
{
    public enum Aufteilungsart { Gesamt, Einzeln, Keine }

    public interface IBaseItem
    {
        List<Anteil> Anteile { get; set; }
        List<Anteil> HauptleistungAnteile { get; set; }
        /// <summary>
        /// Holds the System.Data row the item was read from.
        /// </summary>
        DataRow Row { get; set; }
    }
}
