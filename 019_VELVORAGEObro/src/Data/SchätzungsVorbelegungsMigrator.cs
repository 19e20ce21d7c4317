/*
 * Upgrades a stored Schätzungsvorbelegung by splitting its hours into inside and outside columns
 * in the first table of Vorbelegungen. A null object, or one with null Vorbelegungen, is returned
 * unchanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using VELVORA.GEObüro.Windows.Forms.Controls.GBAuftragsart;

namespace VELVORA.GEObüro.Data
{
    internal class SchätzungsVorbelegungsMigrator
    {
        private readonly Schätzungsvorbelegung vorbelegung;

        public SchätzungsVorbelegungsMigrator(Schätzungsvorbelegung vorbelegung)
        {
            this.vorbelegung = vorbelegung;
        }

        public Schätzungsvorbelegung Migrate()
        {
            if (vorbelegung?.Vorbelegungen != null)
            {
                var tbl = vorbelegung.Vorbelegungen.Tables[0];
                // The StundenInnen check makes repeated runs harmless. Existing Stunden values
                // become StundenInnen, and the new StundenAussen column starts as DBNull for
                // existing rows.
                if (!tbl.Columns.Contains("StundenInnen"))
                {
                    tbl.Columns["Stunden"].ColumnName = "StundenInnen";
                    tbl.Columns.Add("StundenAussen", typeof(double));
                }
            }

            return vorbelegung;
        }
    }
}
