// Stands in for the KoStat data library (KoStat.Data): the time effort and the base of every KoStat record that a
// billing module creates.
using System;

namespace KoStat.Data
{
    /// <summary>
    /// Where the cadastral record of a survey is kept.
    /// </summary>
    public enum Art_Kataster
    {
        Automatisierte_Liegenschaftskarte,
        Automatisiertes_Liegenschaftsbuch,
        Automatisierte_Flurkarte,
        Urkataster
    }

    /// <summary>
    /// Hours of a survey by staff kind, outside (field) and inside (office).
    /// </summary>
    public interface IZeitaufwand
    {
        float Ingenieur_aussen { get; set; }
        float Messgehilfe_aussen { get; set; }
        float Techniker_aussen { get; set; }
        float ÖbVI_aussen { get; set; }
        float Ingenieur_innen { get; set; }
        float Messgehilfe_innen { get; set; }
        float Techniker_innen { get; set; }
        float ÖbVI_innen { get; set; }
        float Fodis { get; set; }
        float Übernahmeerfassung { get; set; }
    }

    public class Zeitaufwand : IZeitaufwand
    {
        public float Ingenieur_aussen { get; set; }
        public float Messgehilfe_aussen { get; set; }
        public float Techniker_aussen { get; set; }
        public float ÖbVI_aussen { get; set; }
        public float Ingenieur_innen { get; set; }
        public float Messgehilfe_innen { get; set; }
        public float Techniker_innen { get; set; }
        public float ÖbVI_innen { get; set; }
        public float Fodis { get; set; }
        public float Übernahmeerfassung { get; set; }

        public Zeitaufwand()
        {
        }

        /// <summary>
        /// Takes over the values of any time effort.
        /// </summary>
        public Zeitaufwand(IZeitaufwand zeitaufwand)
        {
            if (zeitaufwand == null)
                return;
            Ingenieur_aussen = zeitaufwand.Ingenieur_aussen;
            Messgehilfe_aussen = zeitaufwand.Messgehilfe_aussen;
            Techniker_aussen = zeitaufwand.Techniker_aussen;
            ÖbVI_aussen = zeitaufwand.ÖbVI_aussen;
            Ingenieur_innen = zeitaufwand.Ingenieur_innen;
            Messgehilfe_innen = zeitaufwand.Messgehilfe_innen;
            Techniker_innen = zeitaufwand.Techniker_innen;
            ÖbVI_innen = zeitaufwand.ÖbVI_innen;
            Fodis = zeitaufwand.Fodis;
            Übernahmeerfassung = zeitaufwand.Übernahmeerfassung;
        }
    }

    /// <summary>
    /// One KoStat record of a line item. ID names the kind of survey in the KoStat tool.
    /// </summary>
    public abstract class AbrechnungsartBaseDefault
    {
        public int ID { get; set; }

        /// <summary>
        /// The KoStat tool shows a write-protected record without letting it be changed.
        /// </summary>
        public bool Schreibschutz { get; set; }

        /// <summary>
        /// The hours of the line item, split over the records that it creates.
        /// </summary>
        public Zeitaufwand Stunden { get; set; } = new Zeitaufwand();

        /// <summary>
        /// Asks the line item for its time effort divided by the number of its records.
        /// </summary>
        public void StundenZuweisen(int anzahlDatensätze, Func<int, IZeitaufwand> zeitaufwandErstellen)
        {
            Stunden = new Zeitaufwand(zeitaufwandErstellen(anzahlDatensätze));
        }
    }
}
