/*
 * Adapts a data row to the Verwaltungsakt fields of the portal export, where the column for each
 * field is not fixed but named in a Parameter setting. Each value getter returns null when its
 * setting is blank and otherwise re-reads that column from the row. The Bestandskraft date comes
 * out as yyyy-MM-dd text. Each bool field has a Specified flag, which the constructor sets from
 * whether the configured column holds a value in this row. The flags can then be changed
 * independently of the values, and each change raises a notification.
 */
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.Core.Data;
using VELVORA.PortalSnExport.Model.PortalSn;
using PortalSNExport.Model.PortalSn;
using System;
using System.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Models.PortalSNModels
{
	public class angabenVerwaltungsaktTypeRowItem : DataRowItem, IangabenVerwaltungsaktTypeRowItem
	{
		private readonly Parameter parameter;
		private bool verzichtAufRechtsbehelfFieldSpecified;
		private bool rechtsbehelfEingelegtFieldSpecified;
		private bool offenlegungFieldSpecified;
		private bool keinVerwaltungsaktFieldSpecified;

		public angabenVerwaltungsaktTypeRowItem(DataRow row, Parameter parameter) : base(row)
		{
			this.parameter = parameter;

			// These checks use DataRow's string indexer, which throws ArgumentException when a
			// configured column name is not in the row's table, so construction fails for a
			// misnamed setting.
			verzichtAufRechtsbehelfFieldSpecified = IsDefined(this.parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf);
			rechtsbehelfEingelegtFieldSpecified = IsDefined(this.parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt);
			offenlegungFieldSpecified = IsDefined(this.parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung);
			keinVerwaltungsaktFieldSpecified = IsDefined(this.parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt);
		}

		public string bestandskraftVerwaltungsakt
		{
			get
			{
				if (string.IsNullOrWhiteSpace(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt))
				{
					return null;
				}

				// The setting value is used as the column name; a result without a value (HasValue
				// false) gives null rather than a date.
				var value = GetValue<DateTime?>(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt);

				if (!value.HasValue)
				{
					return null;
				}

				// Custom format: four-digit year, then two-digit month and day, joined by dashes,
				// so the culture's short date pattern does not apply.
				return value.Value.ToString("yyyy-MM-dd");
			}
		}

		public bool? verzichtAufRechtsbehelf
		{
			get
			{
				if (string.IsNullOrWhiteSpace(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf))
				{
					return null;
				}

				return GetValue<bool?>(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf);
			}
		}

		/// <summary>
		/// Returns the flag captured at construction or set since, not a check of the current
		/// value; the value may be null while this still reads true.
		/// </summary>
		public bool verzichtAufRechtsbehelfSpecified
		{
			get => verzichtAufRechtsbehelfFieldSpecified;
			set
			{
				if (verzichtAufRechtsbehelfFieldSpecified == value)
				{
					return;
				}

				verzichtAufRechtsbehelfFieldSpecified = value;
				OnPropertyChanged(nameof(verzichtAufRechtsbehelfSpecified));
			}
		}

		public bool? rechtsbehelfEingelegt
		{
			get
			{
				if (string.IsNullOrWhiteSpace(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt))
				{
					return null;
				}

				return GetValue<bool?>(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt);
			}
		}

		public bool rechtsbehelfEingelegtSpecified
		{
			get => rechtsbehelfEingelegtFieldSpecified;
			set
			{
				if (rechtsbehelfEingelegtFieldSpecified == value)
				{
					return;
				}

				rechtsbehelfEingelegtFieldSpecified = value;
				OnPropertyChanged(nameof(rechtsbehelfEingelegtSpecified));
			}
		}

		public bool? offenlegung
		{
			get
			{
				if (string.IsNullOrWhiteSpace(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung))
				{
					return null;
				}

				return GetValue<bool?>(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung);
			}
		}

		public bool offenlegungSpecified
		{
			get => offenlegungFieldSpecified;
			set
			{
				if (offenlegungFieldSpecified == value)
				{
					return;
				}

				offenlegungFieldSpecified = value;
				OnPropertyChanged(nameof(offenlegungSpecified));
			}
		}

		public bool? keinVerwaltungakt
		{
			get
			{
				if (string.IsNullOrWhiteSpace(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt))
				{
					return null;
				}

				return GetValue<bool?>(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt);
			}
		}

		public bool keinVerwaltungaktSpecified
		{
			get => keinVerwaltungsaktFieldSpecified;
			set
			{
				if (keinVerwaltungsaktFieldSpecified == value)
				{
					return;
				}

				keinVerwaltungsaktFieldSpecified = value;
				OnPropertyChanged(nameof(keinVerwaltungaktSpecified));
			}
		}

		/// <summary>
		/// True only for a non-blank column name whose cell in this row is neither null nor DBNull.
		/// </summary>
		private bool IsDefined(string columnName)
		{
			if (string.IsNullOrWhiteSpace(columnName))
			{
				return false;
			}

			if (Row[columnName] == null)
			{
				return false;
			}

			if (Row[columnName] == DBNull.Value)
			{
				return false;
			}

			return true;
		}
	}
}
