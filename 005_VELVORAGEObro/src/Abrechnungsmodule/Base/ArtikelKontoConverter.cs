/*
 * Converts revenue-account Guids to display labels and back for a property grid. The account list
 * is read from the database on first use and cached per converter instance. Guid.Empty is inserted
 * first with an empty label so that "no account" can be chosen. The standard values are the Guids
 * themselves, and ConvertTo supplies their labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System.Globalization;



namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class ArtikelKontoConverter : TypeConverter
	{
		private Dictionary<Guid, string> liste;
		private Dictionary<Guid, string> Liste
		{
			get
			{
				if (liste == null)
					liste = GetErlöskonten();
				return liste;
			}
		}
		
		/// <summary>
		/// The label is the account number followed by a space and the revenue account name, or
		/// just the name when there is no number. Dictionary.Add throws if the query returns a Guid
		/// twice.
		/// </summary>
		private Dictionary<Guid, string> GetErlöskonten()
		{
			Dictionary<Guid, string> retValue = new Dictionary<Guid, string>();
			DataTable dt = new DataTable();
			string sql = @"
				select Guid
					, isnull(ltrim(str(Kontonummer)) + ' ','') + gberlöskonto.Name as Name
				from gberlöskonto 
				left join gbkonto 
					on gbkonto.id = gberlöskonto.#konto 
				order by isnull(ltrim(str(Kontonummer)) + ' ','') + gberlöskonto.Name";
			using (var da = GBDB.Instance.CreateDataAdapter(sql))
				da.Fill(dt);
			retValue.Add(Guid.Empty, "");
			foreach (DataRow row in dt.Rows)
				retValue.Add((Guid)row["Guid"], (string)row["Name"]);
			return retValue;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
				return true;
			return base.CanConvertTo(context, destinationType);
		}
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is Guid)
				return Liste[(Guid)value];
			return base.ConvertTo(context, culture, value, destinationType);
		}
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				var sVal = value.ToString();
				Guid key;
				if (Liste.TryGetKey(sVal, out key))
					return key;
				// An unmatched label yields null rather than a Guid.
				return null;
			}
			return base.ConvertFrom(context, culture, value);
		}
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(Liste.Keys);
		}
	}
}
