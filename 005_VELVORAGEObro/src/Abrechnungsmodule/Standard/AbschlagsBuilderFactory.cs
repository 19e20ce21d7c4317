/*
 * Maps each ANRECHNUNGAUSGABE setting to the builder that turns advance payments into child
 * entries. Each builder is built from the berechnung passed to the constructor.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	#region Using Directives

	using System;
	using System.Collections.Generic;

	using static Parameter;

	#endregion Using Directives

	class AbschlagsBuilderFactory
	{
		private readonly Dictionary<GEObüroEinstellungen.ANRECHNUNGAUSGABE, Lazy<IAbschlagsBuilder>> builderCache = new Dictionary<GEObüroEinstellungen.ANRECHNUNGAUSGABE, Lazy<IAbschlagsBuilder>>();

		public AbschlagsBuilderFactory(VorschussAbschlagBerechnung berechnung)
		{
			this.builderCache.Add(GEObüroEinstellungen.ANRECHNUNGAUSGABE.Einzeln, new Lazy<IAbschlagsBuilder>(() => new AbschlagsEinzelBuilder(berechnung)));
			this.builderCache.Add(GEObüroEinstellungen.ANRECHNUNGAUSGABE.Einzeln_rekursiv, new Lazy<IAbschlagsBuilder>(() => new AbschlagEinzelnRekursivBuilder(berechnung)));
			this.builderCache.Add(GEObüroEinstellungen.ANRECHNUNGAUSGABE.Zusammengefasst, new Lazy<IAbschlagsBuilder>(() => new AbschlagsZusammenfassungBuilder(berechnung)));
		}

		public IAbschlagsBuilder GetBuilderBy(GEObüroEinstellungen.ANRECHNUNGAUSGABE ausgabe)
		{
			// Each builder is created on the first request for its setting, and that same instance
			// is returned afterwards. A setting not registered in the constructor makes the
			// dictionary throw KeyNotFoundException.
			return this.builderCache[ausgabe].Value;
		}
	}
}
