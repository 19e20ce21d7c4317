/*
 * Wraps one mail address row read-only, apart from Auswahl. Auswahl lives in a field, not in the
 * row, so ticking it changes no column. The constructor seeds it from the DruckAuswahl column.
 */
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.GEObüro.DAL
{
	public class MailAddress : DataRowItem, VELVORA.GEObüro.Contracts.Data.IMailAddress
	{
		private bool auswahl;

		public bool Auswahl
		{
			get => this.auswahl;
			set
			{
				if (this.auswahl == value)
					return;
				this.auswahl = value; 
				this.OnPropertyChanged("Auswahl");
			}
		}

		public int AdresseId            => GetValue<int>("#Adresse");
		public string Mail              => GetValue<string>("Mail");
		public string Hinweis           => GetValue<string>("Hinweis");
		public int? Adresstyp           => GetValue<int?>("#Adresstyp");
		public int? AuftragId           => GetValue<int?>("#Auftrag");
		public int? DrucklisteId        => GetValue<int?>("#Druckliste");
		public bool DruckAuswahl        => GetValue<bool>("DruckAuswahl");

		public MailAddress(DataRow dataRow) : base(dataRow)
		{
			// The field starts false, so this raises PropertyChanged only when DruckAuswahl is
			// true.
			Auswahl = DruckAuswahl;
		}
	}
}
