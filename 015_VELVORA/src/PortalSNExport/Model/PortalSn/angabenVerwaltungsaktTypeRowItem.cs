/*
 * Exposes the angabenVerwaltungsakt fields of an order's additional data row, each read from the
 * column the Parameter object names. Each getter returns null when its column name is blank. The
 * four boolean fields each have a Specified flag, computed once in the constructor from the row as
 * it stands then. A flag is true only when its column is named and holds a value. The value
 * getters read the row on every call, so later changes to the row alter the values but not the
 * flags. The flag setters change a flag and raise PropertyChanged only when the value actually
 * differs.
 */
using System;
using System.Data;
using VELVORA.AuftragsexportSN;
using VELVORA.Core.Data;
using VELVORA.PortalSnExport.Model.PortalSn;

namespace PortalSNExport.Model.PortalSn
{
	public class angabenVerwaltungsaktTypeRowItem : DataRowItem, IangabenVerwaltungsaktTypeRowItem,
		IEmptyCheckProperties
	{
		private readonly Parameter parameter;

		private bool verzichtAufRechtsbehelfFieldSpecified;
		private bool rechtsbehelfEingelegtFieldSpecified;
		private bool offenlegungFieldSpecified;
		private bool keinVerwaltungsaktFieldSpecified;

		public angabenVerwaltungsaktTypeRowItem(DataRow row, Parameter parameter) : base(row)
		{
			this.parameter = parameter;
			verzichtAufRechtsbehelfFieldSpecified =
				IsDefined(this.parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf);
			rechtsbehelfEingelegtFieldSpecified =
				IsDefined(this.parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt);
			offenlegungFieldSpecified =
				IsDefined(this.parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung);
			keinVerwaltungsaktFieldSpecified =
				IsDefined(this.parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt);
		}

		/// <summary>
		/// Has no Specified flag. Returns the date formatted with the pattern yyyy-MM-dd, or null
		/// when the column name is blank or GetValue gives no date.
		/// </summary>
		public string bestandskraftVerwaltungsakt
		{
			get
			{
				if (!string.IsNullOrWhiteSpace(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt))
				{
					var tmp = GetValue<DateTime?>(
						parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt, (DataRow)null,
						"bestandskraftVerwaltungsakt");
					return tmp?.ToString("yyyy-MM-dd");
				}

				return null;
			}
		}

		/// <summary>
		/// Starts as the constructor's IsDefined result and changes afterwards only through this
		/// setter.
		/// </summary>
		public bool verzichtAufRechtsbehelfSpecified
		{
			get { return this.verzichtAufRechtsbehelfFieldSpecified; }
			set
			{
				// Returning early on an equal value keeps PropertyChanged from firing when nothing
				// changed; the other three setters follow the same rule.
				if (this.verzichtAufRechtsbehelfFieldSpecified == value) return;
				this.verzichtAufRechtsbehelfFieldSpecified = value;
				this.OnPropertyChanged("verzichtAufRechtsbehelfSpecified");
			}
		}

		/// <summary>
		/// Null when no column is configured. Otherwise the value comes from GetValue on each call,
		/// independent of verzichtAufRechtsbehelfSpecified.
		/// </summary>
		public bool? verzichtAufRechtsbehelf
		{
			get
			{
				if (string.IsNullOrWhiteSpace(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf))
				{
					return null;
				}

				return GetValue<bool?>(
					parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf, (DataRow)null, "verzichtAufRechtsbehelf");
			}
		}

		public bool rechtsbehelfEingelegtSpecified
		{
			get { return this.rechtsbehelfEingelegtFieldSpecified; }
			set
			{
				if (this.rechtsbehelfEingelegtFieldSpecified == value) return;
				this.rechtsbehelfEingelegtFieldSpecified = value;
				this.OnPropertyChanged("rechtsbehelfEingelegtSpecified");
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

				return GetValue<bool?>(
					parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt, (DataRow)null, "rechtsbehelfEingelegt");
			}
		}

		public bool offenlegungSpecified
		{
			get { return this.offenlegungFieldSpecified; }
			set
			{
				if (this.offenlegungFieldSpecified == value) return;
				this.offenlegungFieldSpecified = value;
				this.OnPropertyChanged("offenlegungSpecified");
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

				return GetValue<bool?>(
					parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung, (DataRow)null, "offenlegung");
			}
		}

		public bool keinVerwaltungaktSpecified
		{
			get { return this.keinVerwaltungsaktFieldSpecified; }
			set
			{
				if (this.keinVerwaltungsaktFieldSpecified == value) return;
				this.keinVerwaltungsaktFieldSpecified = value;
				this.OnPropertyChanged("keinVerwaltungaktSpecified");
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

				return GetValue<bool?>(
					parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt, (DataRow)null, "keinVerwaltungakt");
			}
		}

		/// <summary>
		/// True only for a non-blank name whose cell is neither null nor DBNull. A blank name gives
		/// false without touching the row.
		/// </summary>
		private bool IsDefined(string columnName)
		{
			if (string.IsNullOrWhiteSpace(columnName)) return false;
			// A non-blank name that is not a column of the row is not caught here and fails on the
			// row indexer.
			if (Row[columnName] == null) return false;
			if (Row[columnName] == DBNull.Value) return false;
			return true;
		}
	}
}
