/*
 * Splits a formatted address string into recipient, account and bank code for filling empty
 * transfer fields. The recipient is normalized to the allowed character set.
 */
using VELVORA.GEObüro.GeldTransfer.IO;

namespace VELVORA.GEObüro.GeldTransfer.Data
{
	class KontoInfo : IKontoInfo
	{
		public string Konto { get; private set; }
		public string Blz { get; private set; }
		public string Empfänger { get; private set; }

		public KontoInfo(IGeldTransferInfo info, int adressId, GeldTransferHelper helper)
		{
			string adresse = info.GetAdresse(adressId, "%1N<TRENN>%a<TRENN>%z");
			string[] adr = adresse.Split(new string[] { "<TRENN>" }, System.StringSplitOptions.None);
			Empfänger = helper.Normalize(adr[0]);
			Konto = adr[1];
			Blz = string.Empty;
			// Only the first space-separated word of the third part is used as the bank code. If
			// that word is empty, `Blz` stays an empty string.
			string[] teile = adr[2].Split(' ');
			if (teile.Length > 0)
			{
				string blz = teile[0].Trim();
				if (!string.IsNullOrEmpty(blz))
				{
					Blz = blz;
				}
			}
		}
	}
}
