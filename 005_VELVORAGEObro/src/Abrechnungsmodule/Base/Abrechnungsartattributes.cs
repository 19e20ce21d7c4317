/*
 * Attributes that tie billing calculation classes and their properties to an article GUID and an
 * optional format GUID. When no format GUID is given, the format GUID falls back to the article
 * GUID. AbrechnungsartAttributes reads these attributes by reflection and writes GUID and
 * FormatGUID onto an AbrechnungsartBerechnung.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using System;
using System.Reflection;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
	public class InitArtikelAttribute : Attribute
	{
		public readonly string ArtikelGuid;
		/// <summary>
		/// The guid string is parsed at once, so a null or malformed value throws when the
		/// attribute is read. With no format string, FormatGuid equals GUID.
		/// </summary>
		public InitArtikelAttribute(string guid, string formatGuid = null)
		{
			ArtikelGuid = guid;
			GUID = new Guid(guid);
			Guid? formatGuid2 = ConvertToGuid(formatGuid);

			FormatGuid = AbrechnungsartAttributes.GetFormatGuid(GUID, formatGuid2);
		}

		private Guid? ConvertToGuid(string guidString)
		{
			if (string.IsNullOrEmpty(guidString))
				return null;
			return new Guid(guidString);
		}

		public Guid FormatGuid
		{
			get;
		}
		public Guid GUID
		{
			get;
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class OrderArtikelAttribute : VELVORA.Core.SortOrderAttribute
	{
		public OrderArtikelAttribute(int sortOrder) : base(sortOrder)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class CreateArtikelAttribute : InitArtikelAttribute
	{
		/// <summary>
		/// Kept as the raw string and never parsed. Because the base is called without a format,
		/// FormatGuid equals GUID.
		/// </summary>
		public readonly string CreateArtikelGuid;
		public CreateArtikelAttribute(string artikelGuid, string createArtikelGuid) : base(artikelGuid)
		{
			CreateArtikelGuid = createArtikelGuid;
		}
	}

	public class AbrechnungsartAttributes
	{
		public static InitArtikelAttribute[] GetInitArtikelAttributes(PropertyInfo info) => info.GetCustomAttributes(typeof(InitArtikelAttribute), true) as InitArtikelAttribute[];
		/// <summary>
		/// Looks at class-level attributes, including inherited ones, and returns the first match,
		/// or null when there is none.
		/// </summary>
		public static InitArtikelAttribute GetInitArtikel(AbrechnungsartBerechnung berechnung)
		{
			System.Type berechnungType = berechnung.GetType();
			object[] customAttributes = berechnungType.GetCustomAttributes(typeof(InitArtikelAttribute), true);
			if (customAttributes == null || customAttributes.Length == 0)
				return null;

			return (InitArtikelAttribute)customAttributes[0];
		}
		public static void AssignGuids(AbrechnungsartBerechnung berechnung, InitArtikelAttribute initArtikel, Guid? defaultGuid = null, Guid? defaultFormatGuid = null)
		{
			// Order of precedence: the attribute's GUID, then defaultGuid, then the existing GUID
			// left unchanged. Example: no attribute, defaultGuid null and existing G gives G.
			berechnung.GUID = initArtikel?.GUID ?? defaultGuid ?? (berechnung.GUID == Guid.Empty ? Guid.Empty : berechnung.GUID);
			// When an attribute is present, its FormatGuid is never null, so defaultFormatGuid
			// applies only without an attribute; with neither, the new GUID is used.
			berechnung.FormatGUID = GetFormatGuid(berechnung.GUID, initArtikel?.FormatGuid ?? defaultFormatGuid);
		}
		public static Guid GetFormatGuid(Guid artikelGuid, Guid? formatGuid) => formatGuid ?? artikelGuid;

		/// <summary>
		/// Weist der Abrechnungsart die in InitArtikel-Guids angegebenen GUIDs zu (falls vorhanden).
		/// </summary>
		/// <param name="defaultGuid"></param>
		public static void InitArtikel(AbrechnungsartBerechnung berechnung, Guid? defaultGuid, Guid? defaultFormatGuid)
		{
			InitArtikelAttribute initArtikel = GetInitArtikel(berechnung);
			AssignGuids(berechnung, initArtikel, defaultGuid, defaultFormatGuid);
		}

		public static void SetBerechnung(PropertyInfo info, AbrechnungsartBerechnung berechnung, AbrechnungsartBerechnung setBerechnung)
		{
			info.SetValue(berechnung, setBerechnung, null);
		}
		/// <summary>
		/// Returns null when the property value is null or is not an AbrechnungsartBerechnung.
		/// </summary>
		public static AbrechnungsartBerechnung GetBerechnung(PropertyInfo info, AbrechnungsartBerechnung berechnung)
		{
			return info.GetValue(berechnung, null) as AbrechnungsartBerechnung;
		}
	}
}
