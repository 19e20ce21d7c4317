/*
 * Builds one semicolon-separated recipient string from the addresses whose Auswahl is set.
 */
using VELVORA.GEObüro.Contracts.Data;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.DAL
{
	public class MailAddressHelper
	{
		public string GetTextFrom(IEnumerable<IMailAddress> adressMails)
		{
			var allMails = from adressMail in adressMails
						   where adressMail.Auswahl
						   select adressMail.Mail;

			var mails = allMails.Distinct();
			// Distinct drops only exact, case-sensitive duplicates, and Trim strips separators at
			// either end. Selected "a", "b", "a" give "a;b"; no selection gives "".
			var adr = string.Join(";", mails).Trim(';');
			return adr;
		}
	}
}
