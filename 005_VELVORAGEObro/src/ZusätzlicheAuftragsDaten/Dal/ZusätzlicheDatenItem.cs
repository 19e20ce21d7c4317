/*
 * Wraps one DataRow that describes an extra table column: name, data type, length, nullability,
 * default value and whether it came from the database. It exposes these for data binding. Setters
 * do nothing when the value is unchanged; otherwise they store it and raise property-changed. The
 * default value is returned converted by DatentypConverter according to the current Datentyp.
 */
using System.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Dal
{
	public class ZusätzlicheDatenItem : DataRowItem, IZusätzlicheDatenItem
	{
		private DatentypConverter datentypConverter;

		public string Name
		{
			get 
			{
				// The name is trimmed and spaces become underscores, e.g. " Bau jahr " becomes
				// "Bau_jahr". Because the setter compares against this normalized form, setting
				// "Bau jahr" when the row already holds "Bau jahr" still writes and raises a
				// change.
				return GetValue<string>()?.Trim().Replace(" ", "_");
			}
			set
			{
				if (string.Equals(Name, value, System.StringComparison.Ordinal))
				{
					return;
				}

				SetValue(value);
				OnPropertyChanged();
			}
		}
		public string Datentyp
		{
			get
			{
				return GetValue<string>();
			}
			set
			{
				if (string.Equals(Datentyp, value, System.StringComparison.Ordinal))
				{
					return;
				}

				SetValue(value);
				// Standardwert is converted according to Datentyp, so a type change also notifies
				// listeners of Standardwert.
				OnPropertyChanged("Standardwert");
				OnPropertyChanged();
			}
		}
		public string Länge
		{
			get
			{
				return GetValue<string>();
			}
			set
			{
				if (string.Equals(Länge, value, System.StringComparison.Ordinal))
				{
					return;
				}

				SetValue(value);
				OnPropertyChanged();
			}
		}
		public string IsNullable
		{
			get
			{
				// The column holds a bit, so it is read as bool and given as "True" or "False".
				return GetValue<bool?>()?.ToString();
			}
			set
			{
				// The comparison is against "True" or "False" with ordinal case. A value such as
				// "true" therefore counts as a change.
				if (string.Equals(IsNullable, value, System.StringComparison.Ordinal))
				{
					return;
				}

				SetValue(value);
				OnPropertyChanged();
			}
		}
		public object Standardwert
		{
			get
			{
				var value = GetValue<object>();

				return ConvertToDotNetType(value);
			}
			set
			{
				// The converted current value is compared with the incoming one via object.Equals,
				// so equal boxed values of the same type are skipped.
				if (object.Equals(Standardwert, value))
				{
					return;
				}

				SetValue(value);
				OnPropertyChanged();
			}
		}
		public bool IsFromDB
		{
			get
			{
				return GetValue<bool>();
			}
		}

		private object ConvertToDotNetType(object value)
		{
			return datentypConverter.ConvertTo(Datentyp, value);
		}
		public ZusätzlicheDatenItem(DataRow row, DatentypConverter datentypConverter) : base(row)
		{
			this.datentypConverter = datentypConverter;
		}
	}
}
