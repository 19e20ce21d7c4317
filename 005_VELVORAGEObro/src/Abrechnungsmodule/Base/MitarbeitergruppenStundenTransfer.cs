/*
 * Copies staff-group hours from one DataView into another. Execute first zeroes every destination
 * row's dauer, then adds each source row's dauer to the matching destination row. A source row
 * matches the first destination row with the same group Typ that shares its internal or external
 * billing flag. Source rows without a match are dropped.
 */
using System.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    internal class MitarbeitergruppenStundenTransfer
    {
        private readonly DataView dvStundenDest;
        private readonly DataView dvStundenSrc;

        public MitarbeitergruppenStundenTransfer(DataView dvStundenSrc, DataView dvStundenDest)
        {
            this.dvStundenDest = dvStundenDest;
            this.dvStundenSrc = dvStundenSrc;
        }

        /// <summary>
        /// True as soon as one row has a non-zero Dauer; the column must hold float values for the
        /// cast to work.
        /// </summary>
        public static bool ExistStunden(DataView dvStunden)
        {
            foreach (DataRowView rv in dvStunden)
            {
                if ((float)rv["Dauer"] != 0)
                {
                    return true;
                }
            }
            return false;
        }

        public void Execute()
        {
            // Clearing first leaves the destination with source sums only, and several source rows
            // that map to one destination row add up there.
            ClearDauer();
            TransferDauer();
        }

        private void TransferDauer()
        {
            foreach (DataRowView srcRow in dvStundenSrc)
            {
                AbrechnungsmodulKonfiguration.Mitarbeitergruppe srcMg = srcRow["_Mitarbeitergruppe"] as AbrechnungsmodulKonfiguration.Mitarbeitergruppe;
                float dauer = (float)srcRow["dauer"];
                DataRowView destRow = FindRow(srcMg);
                if (destRow != null)
                {
                    destRow["dauer"] = (float)destRow["dauer"] + dauer; 
                }
            }
        }

        private void ClearDauer()
        {
            foreach (DataRowView rv in dvStundenDest)
            {
                rv["dauer"] = 0f;
            }
        }

        private DataRowView FindRow(AbrechnungsmodulKonfiguration.Mitarbeitergruppe gruppe)
        {
            foreach (DataRowView rv in dvStundenDest)
            {
                AbrechnungsmodulKonfiguration.Mitarbeitergruppe destGruppe = (AbrechnungsmodulKonfiguration.Mitarbeitergruppe)rv["_Mitarbeitergruppe"];
                if (gruppe.Typ == destGruppe.Typ)
                {
                    if ((gruppe.InnenAbgerechnet && destGruppe.InnenAbgerechnet) || (gruppe.AußenAbgerechnet && destGruppe.AußenAbgerechnet))
                    {
                        return rv;
                    }
                }
            }
            return null;
        }
    }
}
