/*
 * Caches a Konfiguration built by the supplied factory and rebuilds it on the first access after
 * the timeout has passed. Each new instance's Invalidated event moves the timeout to now, forcing
 * a rebuild on the next access. With timeOutMinutes 10, an access at 9:00 keeps the instance until
 * 9:10, and Reset pushes that limit to ten minutes after its call.
 */
using System;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Parameter;

namespace VELVORA.GEObüro.Forms
{
	public class KonfigurationsLoader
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
			// Abgelaufen
			timeOutDate = DateTime.Now;
		}
	}
}
