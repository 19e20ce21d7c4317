/*
 * Caches a Konfiguration and creates a new one through the supplied factory once the cache has
 * expired. Each fresh instance gets a handler for its Invalidated event that moves the expiry to
 * the present, so the next read creates a new instance. Reset extends the lifetime by the
 * configured minutes; for example, with 5 minutes, a configuration loaded at 10:00 is reused until
 * 10:05.
 */
using System;
using static VELVORA.GEObüro.Parameter;

namespace VELVORA.GEObüro.Data
{
    public class KonfigurationsLoader
    {
        private VELVORA.GEObüro.Parameter.Konfiguration konfiguration;
        private readonly Func<VELVORA.GEObüro.Parameter.Konfiguration> konfigurationCreator;
        private DateTime timeOutDate;
        private readonly int timeOutMinutes;

        public Konfiguration Konfiguration
        {
            get
            {
                // Expiry is checked only when the property is read; the comparison uses local
                // time.
                if (this.konfiguration == null || this.timeOutDate <= DateTime.Now)
                {
                    this.konfiguration = konfigurationCreator();
                    this.konfiguration.Invalidated += (sender, e) => this.Invalidate();
                    Reset();
                }
                return this.konfiguration;
            }
        }

        public KonfigurationsLoader(Func<Konfiguration> konfigurationCreator, int timeOutMinutes)
        {
            this.konfigurationCreator = konfigurationCreator;
            this.timeOutMinutes = timeOutMinutes;
        }

        public void Reset()
        {
            this.timeOutDate = DateTime.Now.AddMinutes(timeOutMinutes);
        }

        private void Invalidate()
        {
            this.timeOutDate = DateTime.Now;
        }


    }
}
