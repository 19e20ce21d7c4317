/*
 * Hands out the split object (BaseAufteilung) for a calculation according to the static
 * AufteilungsArt. It returns one shared total split for Gesamtsumme, a per-calculation split
 * cached by Ident for Einzeln, or nothing. Every split it creates gets the manager's single
 * AnteilsDifferenzVerteiler. GetSerializableAufteilung and SetSerializedAufteilung read stored
 * splits out and put them back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using System.Xml.Serialization;
using VELVORA.GEObüro.Abrechnungsmodule.Data;


namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class AufteilungsManager
	{
		[TypeConverter(typeof(GenericEnumConverter))]
		public enum AUFTEILUNGSART
		{
			[ml_Description(242, "Keine")] Keine,
			[ml_Description(8725, "Einzeln")] Einzeln,
			[ml_Description(8726, "Gesamtsumme")] Gesamtsumme,
			[ml_Description(8727, "Undefiniert")] Undefiniert,
		}

		BaseAufteilung gesamtAufteilung = null;
		public BaseAufteilung GesamtAufteilung
		{
			get
			{
				// Created lazily as an AnteilsAufteilung; unlike per-calculation splits it is not
				// refreshed here.
				if(gesamtAufteilung == null)
				{
					gesamtAufteilung = createAufteilung(typeof(AnteilsAufteilung));
				}

				return gesamtAufteilung;
			}
			set { gesamtAufteilung = value; }
		}

		public BaseAufteilung this[AufteilungsBerechnung berechnung]
		{
			get
			{
				BaseAufteilung aufteilung = null;
				// Keine and Undefiniert match no case, so the indexer returns null for them.
				switch(AufteilungsArt)
				{
				case AUFTEILUNGSART.Einzeln:
					aufteilung = getEinzelneAufteilung(berechnung);
					break;
				case AUFTEILUNGSART.Gesamtsumme:
					aufteilung = GesamtAufteilung;
					break;
				}

				// Berechnung and Verteiler are reassigned on every access, so on the shared total
				// split the last caller's calculation wins.
				if(aufteilung != null)
				{
					aufteilung.Berechnung = berechnung;
					aufteilung.Verteiler = verteiler;
				}

				return aufteilung;
			}
		}

		Dictionary<Guid, BaseAufteilung> aufteilungen = new Dictionary<Guid, BaseAufteilung>();
		AnteilsDifferenzVerteiler verteiler = new AnteilsDifferenzVerteiler();

		/// <summary>
		/// Static, so it applies to every manager instance; BaseAufteilung overwrites it whenever
		/// KtIDs or DefaultAufteilungsArt is set.
		/// </summary>
		public static AUFTEILUNGSART AufteilungsArt = AUFTEILUNGSART.Gesamtsumme;

		public BaseAufteilung GetSerializableAufteilung(AufteilungsBerechnung berechnung)
		{
			BaseAufteilung aufteilung = null;

			if(berechnung is GesamtAufteilungsBerechnung)
			{
				// Reads the field, not the property, so this is null if the total split was never
				// requested.
				aufteilung = gesamtAufteilung;
			}
			else if(aufteilungen.ContainsKey(berechnung.Ident))
			{
				aufteilung = aufteilungen[berechnung.Ident];
                // A split whose shares are all equal to 1 is returned as null and so is not handed
                // out for storage.
                if (aufteilung != null && aufteilung.HasGleicheAnteile(1))
                {
					aufteilung = null;
				}
			}

			return aufteilung; 
		}

		public void SetSerializedAufteilung(AufteilungsBerechnung berechnung, BaseAufteilung aufteilung)
		{
			if(berechnung is GesamtAufteilungsBerechnung)
			{
				gesamtAufteilung = aufteilung;
			}
			else if (aufteilung != null)
			{
                if (aufteilungen.ContainsKey(berechnung.Ident))
				{
					aufteilungen[berechnung.Ident] = aufteilung;
				}
				else
				{
					aufteilungen.Add(berechnung.Ident, aufteilung);
				}
			}
		}

		private BaseAufteilung getEinzelneAufteilung(AufteilungsBerechnung berechnung) 
		{
			BaseAufteilung aufteilung;
			if(aufteilungen.ContainsKey(berechnung.Ident))
			{
				aufteilung = aufteilungen[berechnung.Ident];
			}
			else
			{
				// New splits are built from the calculation's AufteilungsType and refreshed before
				// caching, so later lookups by Ident reuse them.
				aufteilung = createAufteilung(berechnung.AufteilungsType);
				aufteilung.RefreshAnteile();

				aufteilungen.Add(berechnung.Ident, aufteilung);
			}
			
			return aufteilung;
		}

		public void Reset()
		{
			aufteilungen.Clear();
			GesamtAufteilung = null;
		}

		public void ResetVerteilung()
		{
			verteiler.Reset();
		}

		private BaseAufteilung createAufteilung(Type aufteilungsType)
		{
			// The type needs a parameterless constructor and must derive from BaseAufteilung,
			// otherwise this throws.
			BaseAufteilung aufteilung = (BaseAufteilung)Activator.CreateInstance(aufteilungsType);
			aufteilung.Verteiler = verteiler;

			return aufteilung;
		}
	}
}
