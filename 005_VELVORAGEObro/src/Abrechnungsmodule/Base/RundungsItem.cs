/*
 * Holds one time entry's rounding inputs: date, duration, employee, billing group, side and head
 * count. RundungsItemFactory fills it from a DataRow. The defaults are -1 for the IDs, one person,
 * the outside side and RUND_HALB.
 */
using System;
using System.Linq;
using System.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public class RundungsItem:ICloneable
    {
        public float Dauer;
        /// <summary>
        /// MemberwiseClone makes a shallow copy; all fields are value types, so copies are
        /// independent.
        /// </summary>
        public object Clone() { return MemberwiseClone(); }
        public DateTime Datum = DateTime.MinValue;
        public int MitarbeiterID = -1;
        public int MitarbeitergruppenID = -1;
        public bool Aussen = true;
        public int MitarbeiterAnzahl = 1;
        public StundenRundungsEngine.RUNDUNGSART Rundungsart = StundenRundungsEngine.RUNDUNGSART.RUND_HALB;
    }

    class RundungsItemFactory
    {
        /// <summary>
        /// With trupp, MitarbeiterAnzahl counts the rows whose _Master is this row; without it (the default) each row
        /// counts as one person.
        /// </summary>
        public RundungsItem CreateRundungsItem(DataRow row, bool auftragsstunden, bool trupp = false)
        {
            // Takes the planned or the actual duration depending on auftragsstunden; an int in
            // abrechnen_als overrides the employee's group, and otherwise the plain group column
            // is used.
            return new RundungsItem() { 
                Datum = (DateTime)row["Datum"],
                Dauer = auftragsstunden ? (float)row["Soll#Dauer"] : (float)row["_Ist#Dauer"],
                MitarbeitergruppenID = row["#Mitarbeitergruppe#abrechnen_als"] is int ? (int)row["#Mitarbeitergruppe#abrechnen_als"] : (int)row["#Mitarbeitergruppe"],
                MitarbeiterID = (int)row["#Mitarbeiter"],
                Aussen = (bool)row["Aussen"],
                MitarbeiterAnzahl = trupp ? row.Table.Select("_Master = " + row["ID"].ToString()).Length : 1
            };
        }
    }
}
