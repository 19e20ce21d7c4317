/*
 * Reads one Auftrag–address link from a data row: AdresseId, AdresseVertreterId, and a Kurzname
 * taken from the Adresstyp column. All are read-only and fetched from the row on each access.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Models
{
	public class AuftragAdresseInfo : DataRowItem, IAuftragAdresseInfo
	{
		public int AdresseVertreterId => GetValue<int>("AdresseVertreterId", null, nameof(AdresseVertreterId));
		public int AdresseId => GetValue<int>("AdresseId", null, nameof(AdresseId));
		public string Kurzname => GetValue<string>("Adresstyp", null, nameof(Kurzname));

		public AuftragAdresseInfo(DataRow row) : base(row) { }
	}
}
