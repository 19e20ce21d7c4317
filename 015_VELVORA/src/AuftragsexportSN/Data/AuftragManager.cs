/*
 * Picks an order's approval number: the order's own value, or the configured default when that is
 * null, empty or whitespace, or null if no parameter object was given.
 */
using VELVORA.AuftragsexportSNExport.Config;

namespace VELVORA.AuftragsexportSN.Data
{
	public class AuftragManager
	{
		private readonly Parameter parameter;

		public AuftragManager(Parameter parameter)
		{
			this.parameter = parameter;
		}

		public string GetZulassungsnummer(string auftragZulassungsnummer)
		{
			if (string.IsNullOrWhiteSpace(auftragZulassungsnummer))
			{
				return parameter?.StandardZulassungsnummer;
			}
			else
			{
				return auftragZulassungsnummer;
			}
		}
	}
}
