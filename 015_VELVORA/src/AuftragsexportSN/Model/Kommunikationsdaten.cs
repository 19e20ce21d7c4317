/*
 * Plain holder for contact data, with each kind stored as a string array: e-mail addresses, phone
 * numbers, websites and fax numbers.
 */
using VELVORA.AuftragsexportSN.Contracts;

namespace VELVORA.AuftragsexportSN.Model
{
    internal class Kommunikationsdaten : IKommunikationsdaten
    {
        public string[] EMails { get; set; }
        public string[] Telefonnummern { get; set; }
        public string[] Webseiten { get; set; }
        public string[] FaxNummern { get; set; }
    }
}
