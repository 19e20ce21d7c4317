/*
 * Plain data holder for one phonebook hit. Telefonbuch.GetItem fills each property with one native
 * field read, and a property stays null when its field could not be read. The property names match
 * the columns of Telefonbuch.CreateDataTable, which adds only Telefon and Fax.
 */
namespace VELVORA.GEObüro.IO
{
    public class TelefonbuchItem
    {
        public string Nachnahme { get; set; }

        public string Vorname { get; set; }

        public string Namenszusatz { get; set; }

        public string Beruf { get; set; }

        public string Verbindungswort2 { get; set; }

        public string Nachnahme2 { get; set; }

        public string Vorname2 { get; set; }

        public string Namenszusatz2 { get; set; }

        public string Beruf2 { get; set; }

        public string Verbindungswort3 { get; set; }

        public string Nachnahme3 { get; set; }

        public string Vorname3 { get; set; }

        public string Namenszusatz3 { get; set; }

        public string Beruf3 { get; set; }

        public string WeitererText { get; set; }

        public string Straße { get; set; }

        public string HausNummer { get; set; }

        public string Postleitzahl { get; set; }

        public string Ort { get; set; }

        public string Vorwahl { get; set; }

        public string Rufnummer { get; set; }

        public string Email { get; set; }

        public string Homepage { get; set; }
    }
}
