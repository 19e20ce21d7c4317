/*
 * Exposes one transfer row as an `ISepaItem` for file creation. Every property reads the wrapped
 * `DataRow` live, so later edits to the row are visible.
 */
using VELVORA.GEObüro.GeldTransfer.IO;
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.GeldTransfer.Data
{
	[DataContract]
	class SepaItem : ISepaItem
	{
		[XmlIgnore]
		public DataRow Row { get; private set; }

		public SepaItem(DataRow row)
		{
			Row = row;
		}

		public string MandatsReferenznummer => Row["#Adresse"].ToString();
		public string Name => Row["Empfänger"].ToString();
		public string IBAN => Row["Konto"].ToString().ToUpper();
		public string BIC => Row["BLZ"].ToString().ToUpper();
		/// <summary>
		/// These direct casts throw `InvalidCastException` when the column holds DBNull.
		/// </summary>
		public decimal Betrag => (decimal)Row["Betrag"];
		public DateTime Fällig => (DateTime)Row["Fällig"];
		public string Verwendungszweck => Row["Verwendungszweck"].ToString();
		
		public DateTime? SepaSignature
		{
			get
			{
				// The nullable properties return null instead of throwing when the column does not
				// hold a value of the expected type.
				if (Row["SepaSignature"] is DateTime) return (DateTime)Row["SepaSignature"];
				return default(DateTime?);
			}
		}
		public string SequenceType => Row["SequenceType"].ToString();

		public bool? B2B
		{
			get
			{
				if (Row["B2B"] is bool) return (bool)Row["B2B"];
				return default(bool?);
			}
		}

		public DateTime? AusführungsTermin
		{
			get
			{
				if (Row["AusführungsTermin"] is DateTime) return (DateTime)Row["AusführungsTermin"];
				return default(DateTime?);
			}
		}
	}
}
