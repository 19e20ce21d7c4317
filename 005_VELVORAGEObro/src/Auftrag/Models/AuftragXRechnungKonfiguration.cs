/*
 * Exposes the XRechnung settings stored in an order's data row as typed properties for a property
 * grid. Each property reads and writes one column of the wrapped row through GetValue and
 * SetValue. The column name is either the name of a member of the statically imported
 * XRechnungKonfiguration, taken with nameof, or a literal string. Setters first compare against
 * the current row value, and only on a real change do they write and raise PropertyChanged under
 * the property's own name. The attributes set the grid category, caption and position, and
 * enum-typed properties are read back from integer columns.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using s2industries.ZUGFeRD;
using Enums = VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using System;
using System.ComponentModel;
using System.Data;
using static VELVORA.InstanceSettings.XRechnungKonfiguration;

namespace VELVORA.GEObüro.Auftrag.Models
{
	[TypeConverter(typeof(ExtendedPropertyConverter))]
	public class AuftragXRechnungKonfiguration : DataRowItem
	{
		/// <summary>
		/// Shared category names keep the spelling identical across all attributes of the same
		/// group.
		/// </summary>
		private const string Rechnungsreferenzen = "Rechnungsreferenzen";
		private const string Rechnungsdaten = "Rechnungsdaten";
		private const string Lieferinformation = "Lieferinformation";

		[Category(Rechnungsreferenzen)]
		[DisplayName("Projektnummer (BT-11)")]
		[PropertyOrder( 0 )]
		public string? Projektnummer
		{
			// nameof yields only the member's name, here "XRechnungProjektnummer", which is the
			// column read; the member's value plays no part.
			get => GetValue<string>(nameof(XRechnungProjektnummer));
			set
			{
				// Ordinal comparison treats null and an empty string as different, so changing a
				// null value to "" counts as a change and is written.
				if (string.Equals(Projektnummer, value, StringComparison.Ordinal))
					return;

				SetValue(nameof(XRechnungProjektnummer), value);
				// The event carries the property name, not the column name, so the bound grid row
				// finds the right property.
				OnPropertyChanged(nameof(Projektnummer));
			}
		}

		[Category(Rechnungsreferenzen)]
		[DisplayName("Projektname (BT-11)")]
		[PropertyOrder( 1 )]
		public string? Projektname
		{
			get => GetValue<string>(nameof(XRechnungProjektname));
			set
			{
				if (string.Equals(Projektname, value, StringComparison.Ordinal))
					return;

				SetValue(nameof(XRechnungProjektname), value);
				OnPropertyChanged(nameof(Projektname));
			}
		}

		[Category(Rechnungsreferenzen)]
		[DisplayName("Vertragsnummer (BT-12)")]
		[PropertyOrder( 2 )]
		public string? Vertragsnummer
		{
			get => GetValue<string>(nameof(XRechnungVertragsnummer));
			set
			{
				if (string.Equals(Vertragsnummer, value, StringComparison.Ordinal))
					return;

				SetValue(nameof(XRechnungVertragsnummer), value);
				OnPropertyChanged(nameof(Vertragsnummer));
			}
		}

		[Category(Rechnungsreferenzen)]
		[DisplayName("Auftragsnummer (BT-14)")]
		[PropertyOrder( 2 )]
		public string? Auftragsnummer
		{
			get => GetValue<string>(nameof(XRechnungAuftragsnummer));
			set
			{
				if (string.Equals(Auftragsnummer, value, StringComparison.Ordinal))
					return;

				SetValue(nameof(XRechnungAuftragsnummer), value);
				OnPropertyChanged(nameof(Auftragsnummer));
			}
		}

		[Category(Rechnungsdaten)]
		[DisplayName("Bemerkungsart (BT-21)")]
		[PropertyOrder( 5 )]
		public XRechnungBemerkungsart? Bemerkungsart
		{
			get
			{
				// The column name is the enum type's name, XRechnungBemerkungsart. A missing value
				// gives null, and any stored integer is cast without checking that the enum
				// defines it, e.g. 99 returns (XRechnungBemerkungsart)99.
				var nullableInt = GetValue<int?>(nameof(Enums.XRechnungBemerkungsart));
				if (!nullableInt.HasValue) return null;
				return (Enums.XRechnungBemerkungsart)nullableInt.Value;
			}
			set
			{
				// Nullable comparison is true when both are null or both hold the same member.
				if (this.Bemerkungsart == value)
					return;

				// The nullable enum is passed to SetValue as it is, whereas the delivery
				// properties below convert to int first.
				SetValue(nameof(Enums.XRechnungBemerkungsart), value);
				OnPropertyChanged(nameof(Bemerkungsart));
			}
		}

		[Category(Rechnungsdaten)]
		[DisplayName("Bemerkung (BT-22)")]
		[PropertyOrder( 5 )]
		public string? Bemerkung
		{
			get => GetValue<string>(nameof(XRechnungBemerkung));
			set
			{
				if (string.Equals(this.Bemerkung, value, StringComparison.Ordinal))
					return;

				SetValue(nameof(XRechnungBemerkung), value);
				OnPropertyChanged(nameof(Bemerkung));
			}
		}

		[Category(Rechnungsreferenzen)]
		[DisplayName("Geschäftsnummer (BT-18)")]
		[PropertyOrder( 4 )]
		public string? Geschäftsnummer
		{
			// Getter and setter must use the same literal column name.
			get => GetValue<string>("XRechnungGeschäftsnummer");
			set
			{
				if (string.Equals(Geschäftsnummer, value, StringComparison.Ordinal))
					return;

				SetValue("XRechnungGeschäftsnummer", value);
				OnPropertyChanged(nameof(Geschäftsnummer));
			}
		}

		[Category(Rechnungsreferenzen)]
		[DisplayName("Bestellnummer (BT-13)")]
		[PropertyOrder( 3 )]
		public string? Bestellnummer
		{
			get => GetValue<string>(nameof(XRechnungBestellnummer));
			set
			{
				if (string.Equals(Bestellnummer, value, StringComparison.Ordinal))
					return;

				SetValue(nameof(XRechnungBestellnummer), value);
				OnPropertyChanged(nameof(Bestellnummer));
			}
		}

		[Category(Rechnungsreferenzen)]
		[DisplayName("Vergabenummer (BT-17)")]
		[PropertyOrder( 6 )]
		public string? Vergabenummer
		{
			get => GetValue<string>(nameof(XRechnungVergabenummer));
			set
			{
				if (string.Equals(Vergabenummer, value, StringComparison.Ordinal))
					return;

				SetValue(nameof(XRechnungVergabenummer), value);
				OnPropertyChanged(nameof(Vergabenummer));
			}
		}

		[Category(Lieferinformation)]
		[DisplayName("Name (BT-70)")]
		[PropertyOrder( 20 )]
		public string? LieferinfoName
		{
			get => GetValue<string>(nameof(XRechnungLieferName));
			set
			{
				if (string.Equals(LieferinfoName, value, StringComparison.Ordinal))
					return;

				SetValue(nameof(XRechnungLieferName), value);
				OnPropertyChanged(nameof(LieferinfoName));
			}
		}

		[Category(Lieferinformation)]
		[DisplayName("Ortskennung ID (BT-71)")]
		[PropertyOrder( 21 )]
		public string? LieferinfoKennungOrtID
		{
			get => GetValue<string>(nameof(XRechnungLieferKennungID));
			set
			{
				if (string.Equals(LieferinfoKennungOrtID, value, StringComparison.Ordinal))
					return;

				SetValue(nameof(XRechnungLieferKennungID), value);
				OnPropertyChanged(nameof(LieferinfoKennungOrtID));
			}
		}

		[Category(Lieferinformation)]
		[DisplayName("Ortskennung (BT-71)")]
		[PropertyOrder( 22 )]
		public GlobalIDSchemeIdentifiers? LieferinfoKennungOrt
		{
			get
			{
				// Null gives null; otherwise the integer is cast, so a stored 3 returns
				// (GlobalIDSchemeIdentifiers)3 whether or not that member is defined.
				int? value = GetValue<int?>(nameof(XRechnungLieferKennung));
				if (value != null)
					return (GlobalIDSchemeIdentifiers)value;
				return null;
			}
			set
			{
				if (value == LieferinfoKennungOrt)
					return;

				// Unwraps to int before writing, so the row receives a plain integer or null.
				SetValue(nameof(XRechnungLieferKennung), value == null ? null : (int)value.Value);

				OnPropertyChanged(nameof(LieferinfoKennungOrt));
			}
		}

		[Category(Lieferinformation)]
		[DisplayName("Straße + Hausnummer (BT-75)")]
		[PropertyOrder( 23 )]
		public string? LieferinfoStraßeHausnummer
		{
			// This literal column name and those of both address lines must match exactly between
			// getter and setter.
			get => GetValue<string>("XRechnungLieferStraßeHausnummer");
			set
			{
				if (string.Equals(LieferinfoStraßeHausnummer, value, StringComparison.Ordinal))
					return;

				SetValue("XRechnungLieferStraßeHausnummer", value);
				OnPropertyChanged(nameof(LieferinfoStraßeHausnummer));
			}
		}

		[Category(Lieferinformation)]
		[DisplayName("Adresszusatz1 (BT-76)")]
		[PropertyOrder( 24 )]
		public string? LieferinfoAdressZusatz1
		{
			get => GetValue<string>("XRechnungLieferinfoAdressZusatz1");
			set
			{
				if (string.Equals(LieferinfoAdressZusatz1, value, StringComparison.Ordinal))
					return;

				SetValue("XRechnungLieferinfoAdressZusatz1", value);
				OnPropertyChanged(nameof(LieferinfoAdressZusatz1));
			}
		}

		[Category(Lieferinformation)]
		[DisplayName("Adresszusatz2 (BT-165)")]
		[PropertyOrder( 25 )]
		public string? LieferinfoAdressZusatz2
		{
			get => GetValue<string>("XRechnungLieferinfoAdressZusatz2");
			set
			{
				if (string.Equals(LieferinfoAdressZusatz2, value, StringComparison.Ordinal))
					return;

				SetValue("XRechnungLieferinfoAdressZusatz2", value);
				OnPropertyChanged(nameof(LieferinfoAdressZusatz2));
			}
		}

		[Category(Lieferinformation)]
		[DisplayName("Plz (BT-78)")]
		[PropertyOrder( 26 )]
		public string? LieferinfoPlz
		{
			get => GetValue<string>(nameof(XRechnungLieferinfoPlz));
			set
			{
				if (string.Equals(LieferinfoPlz, value, StringComparison.Ordinal))
					return;

				SetValue(nameof(XRechnungLieferinfoPlz), value);
				OnPropertyChanged(nameof(LieferinfoPlz));
			}
		}

		[Category(Lieferinformation)]
		[DisplayName("Ort (BT-77)")]
		[PropertyOrder( 27 )]
		public string? LieferinfoOrt
		{
			get => GetValue<string>(nameof(XRechnungLieferinfoOrt));
			set
			{
				if (string.Equals(LieferinfoOrt, value, StringComparison.Ordinal))
					return;

				SetValue(nameof(XRechnungLieferinfoOrt), value);
				OnPropertyChanged(nameof(LieferinfoOrt));
			}
		}

		[Category(Lieferinformation)]
		[DisplayName("Land (BT-80)")]
		[PropertyOrder( 28 )]
		public CountryCodes? LieferinfoLand
		{
			get
			{
				// Same integer-backed pattern as LieferinfoKennungOrt, read from
				// XRechnungLieferinfoLand.
				int? value = GetValue<int?>(nameof(XRechnungLieferinfoLand));
				if (value != null)
					return (CountryCodes)value;
				return null;
			}
			set
			{
				if (value == LieferinfoLand)
					return;

				// The conditional keeps null as null, and only a non-null code is cast to int.
				SetValue(nameof(XRechnungLieferinfoLand), value == null ? null : (int)value);

				OnPropertyChanged(nameof(LieferinfoLand));
			}
		}

		/// <summary>
		/// The wrapped row is what BindAuftragXRechnungKonfiguration compares through Row to decide
		/// whether to build a new wrapper.
		/// </summary>
		public AuftragXRechnungKonfiguration(DataRow row) : base(row)
		{
		}
	}
}
