/*
 * Caches a Konfiguration built by the supplied factory for timeOutMinutes. The getter calls the
 * factory again when nothing is cached or the deadline has passed, subscribes to the new
 * instance's Invalidated event and restarts the deadline; Invalidate sets the deadline to now, so
 * the next read rebuilds. With a timeout of 5, a read at time t serves the same instance until t
 * plus 5 minutes.
 */
using System;


namespace VELVORA.Core.Xml
{
    class KonfigurationsLoader
    {
        private Konfiguration konfiguration;
        private readonly Func<Konfiguration> konfigurationCreator;
        private DateTime timeOutDate;
        private readonly int timeOutMinutes;

        public Konfiguration Konfiguration
        {
            get
            {
                if (konfiguration == null || timeOutDate <= DateTime.Now)
                {
                    konfiguration = konfigurationCreator();
                    konfiguration.Invalidated += (sender, e) => Invalidate();

                    Reset();
                }

                return konfiguration;
            }
        }

        public KonfigurationsLoader(Func<Konfiguration> konfigurationCreator, int timeOutMinutes)
        {
            this.konfigurationCreator = konfigurationCreator;
            this.timeOutMinutes = timeOutMinutes;
        }

        public void Reset()
        {
            timeOutDate = DateTime.Now.AddMinutes(timeOutMinutes);
        }

        private void Invalidate()
        {
            timeOutDate = DateTime.Now; //Invalidate
        }
    }
}
