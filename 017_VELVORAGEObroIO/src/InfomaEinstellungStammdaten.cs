/*
 * Holds serializable settings for the master-data record, edited through property descriptors that
 * give each property a display name, a description, a converter and a default. The field
 * initializers set the real start values. The DefaultValue attributes only tell designers and
 * serializers which value counts as default, so each initializer and its attribute have to agree.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.IO
{
    [TypeConverter(typeof(ExtendedPropertyConverter))]
    [Serializable]
    public class InfomaEinstellungStammdaten : IInfomaEinstellungStammdaten
    {
        private bool adressNummerAusgeben;
        /// <summary>
        /// Title output and name splitting start enabled, matching their DefaultValue(true)
        /// attributes, while adressNummerAusgeben starts false.
        /// </summary>
        private bool titelAusgeben = true;
        private bool vorUndNachNameTrennen = true;
        /// <summary>
        /// The start values "DEBITOR" and "NATIONAL" must stay in step with the DefaultValue
        /// attributes on DKBuchungsgruppe and GeschäftsBuchungsgruppe.
        /// </summary>
        private string dkbuchungsgruppe = "DEBITOR";
        private string geschäftsbuchungsgruppe = "NATIONAL";

        [LocalizedDisplayName("Adressnummer ausgeben", 1327)]
        [LocalizedDescription("Gibt an, ob im Feld 46 (Adressnummer) des Stammdatensatzes die Adressnummer ausgegeben werden soll oder nicht.", 1328)]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool AdressNummerAusgeben
        {
            get => adressNummerAusgeben;
            set => adressNummerAusgeben = value;
        }

        [LocalizedDisplayName("Aktiv", 1325)]
        [LocalizedDescription("Gibt an, ob je Rechnung eine Stammdatenübergabe erfolgen soll", 1326)]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool Aktiv { get; set; }

        [LocalizedDisplayName("Titel ausgeben", 1327)]
        [LocalizedDescription("Gibt an, ob im Feld 45(Name 3) der Titel der Kostenträgers ausgegeben werden soll oder nicht.", 1328)]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(true)]
        public bool TitelAusgeben
        {
            get => titelAusgeben;
            set => titelAusgeben = value;
        }

        [LocalizedDisplayName("Vor- und Nachname trennen", 1329)]
        [LocalizedDescription("Gibt an, ob der Vor- und Nachname in den Feldern 7 und 6 ausgegeben werden sollen. Ansonsten wird beides durch Leerzeichen getrennt in Feld 6 übergeben.", 1330)]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(true)]
        public bool VorUndNachnameTrennen
        {
            get => vorUndNachNameTrennen;
            set => vorUndNachNameTrennen = value;
        }

        [LocalizedDisplayName("Debitor-,Kreditorbuchungsgruppe", 1331)] 
        [LocalizedDescription("Steuert die Ausgabe der Debitor- bzw. Kreditorbuchungsgruppe (max. 10 Zeichen)", 1332)]
        [DefaultValue("DEBITOR")]
        public string DKBuchungsgruppe { 
            get => dkbuchungsgruppe; 
            set => dkbuchungsgruppe = value; 
        }

        [LocalizedDisplayName("Geschäftsbuchungsgruppe", 1333)]
        [LocalizedDescription("Steuert die Ausgabe der Geschäftsbuchungsgruppe (Feld 20) im Stammdatensatz(max. 10 Zeichen)", 1334)]
        [DefaultValue("NATIONAL")]
        public string GeschäftsBuchungsgruppe { 
            get => geschäftsbuchungsgruppe; 
            set => geschäftsbuchungsgruppe = value; 
        }

        [LocalizedDisplayName("Anredecode ausgeben", 1335)]
        [LocalizedDescription("Gibt an ob der Anredecode im Feld 44 des Stammdatensatzes übergeben werden soll.", 1336)]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool AnredecodeAusgeben { get; set; }

        [DisplayName("Feld 5 - Externe Kontonummer")]
        [Description("Gibt an, ob in Feld 5 des Stammdatensatzes die Externe Belegnummer ausgegeben werden soll.")]
        [DefaultValue(InfomaStammdatenFeld5.ExterneKontonummer)]
        public InfomaStammdatenFeld5 Feld5ExterneKontonummer { get; set; }
        /// <summary>
        /// Returns "Aktiv" or "Inaktiv" from the Aktiv flag only; the other settings do not change
        /// the text.
        /// </summary>
        public override string ToString()
        {
            if (!Aktiv)
                return "Inaktiv";
            else
                return "Aktiv";
        }
    }
}
