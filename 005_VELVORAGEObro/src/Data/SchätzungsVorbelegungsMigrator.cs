/*
 * Upgrades a Schätzungsvorbelegung in place: the first table's Stunden column becomes
 * StundenInnen, and a double column StundenAussen is added, which stays DBNull in existing rows.
 */
using static VELVORA.GEObüro.Windows.Forms.Controls.GBAuftragsart;

namespace VELVORA.GEObüro.Data
{
    class SchätzungsVorbelegungsMigrator
    {
        readonly Schätzungsvorbelegung vorbelegung;

        public SchätzungsVorbelegungsMigrator(Schätzungsvorbelegung vorbelegung)
        {
            this.vorbelegung = vorbelegung;
        }

        public Schätzungsvorbelegung Migrate()
        {
            if (vorbelegung != null && vorbelegung.Vorbelegungen != null)
            {
                var vorbelegungenTable = vorbelegung.Vorbelegungen.Tables[0];

                // The check on StundenInnen makes a second run do nothing; a null vorbelegung or
                // Vorbelegungen is returned unchanged.
                if (!vorbelegungenTable.Columns.Contains("StundenInnen"))
                {
                    vorbelegungenTable.Columns["Stunden"].ColumnName = "StundenInnen";
                    vorbelegungenTable.Columns.Add("StundenAussen", typeof(double));
                }
            }

            return vorbelegung;
        }
    }
}
