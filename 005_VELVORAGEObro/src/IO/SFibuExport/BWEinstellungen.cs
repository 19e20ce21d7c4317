using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.ML;
using System.ComponentModel;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>Die BW Einstellungen für diesen Datenübermittlungsweg.</summary>
    public class BWEinstellungen : BaseEinstellungen, IBWEinstellungen
    {
        #region  Felder

        /// <summary>
        /// These string fields start as null, so each getter can tell "never set" from "set to
        /// empty" and fill only the former from the installation.
        /// </summary>
        private string dbs;
        private string datenArt;
        private string datenTrägerNummer;
        private string ags;
        private string ortskennziffer;
        private string erfassungsArt;
        private bool sap;
        private bool abgabeartWählen;
        private bool haushaltsstelle;

        #endregion

        #region  Propertys

        /// <summary>Ruft die DBS Nummer ab, mit der die Daten übergeben werden sollen oder legt diese fest.</summary>
        [ml_DisplayName(4535, "DBS")]
        [ml_Description(4536, "Angabe der 3-stelligen DBS-Nummer (Stapelanfangskennsatz Spalte 7-9)")]
        public string Dbs
        {
            get
            {
                // Reads the installation parameter "DBS" only while the field is still null; once
                // read, the result is kept even if it is empty.
                evtlConvert(ref dbs, "DBS");
                return dbs;
            }

            set
            {
                // Assigning null makes the next get read the installation value again.
                dbs = value;
            }
        }

        /// <summary>Ruft die zu übergebende Datenart ab oder legt diese fest.</summary>
        [ml_Category(4537, "BW")]
        [ml_Description(4538, "Angabe der 3-stelligen Datenart (Stapelanfangskennsatz Spalte 11-13)")]
        [ml_DisplayName(4539, "Datenart")]
        public string DatenArt
        {
            get
            {
                // Same lazy fill as Dbs, from the installation key "DATENART"; an explicitly
                // assigned empty string is returned as is.
                evtlConvert(ref datenArt, "DATENART");
                return datenArt;
            }

            set
            {
                datenArt = value;
            }
        }

        /// <summary>Ruft die BW DM Nummer ab, mit der diese Daten übergeben werden, oder legt diese fest.</summary>
        [ml_DisplayName(4540, "Datenträgernummer")]
        [ml_Description(4541, "Angabe der 6-stelligen Datenträgernummer (Stapelanfangskennsatz Spalte 28-33)")]
        public string DatenTrägerNummer
        {
            get
            {
                // Filled from "DTRNR" on first read if unset; no length check is made here,
                // although the description names six digits.
                evtlConvert(ref datenTrägerNummer, "DTRNR");
                return datenTrägerNummer;
            }

            set
            {
                datenTrägerNummer = value;
            }
        }

        /// <summary>Ruft den AGS ab, welcher mit den zu übergebenden Daten übermittelt wird oder legt diesen fest.</summary>
        [ml_DisplayName(4542, "AGS")]
        [ml_Description(4543, "Angabe des 6-stelligen allgemeinen Gemeindeschlüssels der Stadtverwaltungen.")]
        public string Ags
        {
            get
            {
                // Filled from "AGS" on first read if unset; the six-digit length named in the
                // description is not enforced by this property.
                evtlConvert(ref ags, "AGS");
                return ags;
            }

            set
            {
                ags = value;
            }
        }

        /// <summary>Ruft die Ortskennziffer ab, die in den Daten übermittelt werden soll oder legt diese fest.</summary>
        [ml_DisplayName(4544, "Ortskennziffer")]
        [ml_Description(4545, "Angabe der 4-stelligen Ortskennziffer.")]
        public string Ortskennziffer
        {
            get
            {
                // Filled from "ORTSKENN" on first read if unset.
                evtlConvert(ref ortskennziffer, "ORTSKENN");
                return ortskennziffer;
            }

            set
            {
                ortskennziffer = value;
            }
        }

        /// <summary>Ruft die Erfassungsart in diesem Übergabeweg ab oder legt diese fest.</summary>
        [ml_DisplayName(4546, "Erfassungsart")]
        [ml_Description(4547, "Angabe der 6-stelligen Erfassungsart.")]
        public string ErfassungsArt
        {
            get
            {
                // Filled from "ERFASSUNGSART" on first read if unset.
                evtlConvert(ref erfassungsArt, "ERFASSUNGSART");
                return erfassungsArt;
            }

            set
            {
                erfassungsArt = value;
            }
        }

        /// <summary>Ermittelt/bestimmt, ob zu übergebende Rechnungen, deren Buchungszeicken mit 5.2444, 5.2473, 5.1994 oder
        /// 5.1995 beginnt gesondert behandelt werden sollen.</summary>
        [ml_DisplayName(4548, "SAP")]
        [TypeConverter(typeof(JaNeinConverter))]
        [ml_Description(4549, "Wenn aktiviert, werden alle Rechnungen, die ein Buchungszeichen besitzen, welches mit 5.2444, 5.2473, 5.1994 oder 5.1995 beginnt, gesondert behandelt.")]
        [DefaultValue(false)]
        public bool SAP
        {
            get
            {
                // Plain flag with no installation fallback; false unless set.
                return sap;
            }

            set
            {
                sap = value;
            }
        }

        /// <summary>Ruft ab oder legt fest, wenn aktiviert, dass beim Vergeben eines Buchungszeichens die Abgabeart nicht automatisch aus der Auftragsart bestimmt wird, sondern manuell gewählt werden kann.</summary>
        [ml_DisplayName(4447, "Abgabeart wählen")]
        [TypeConverter(typeof(JaNeinConverter))]
        [ml_Description(4448, "Wenn aktiviert, wird beim Vergeben eines Buchungszeichens die Abgabeart nicht automatisch aus der Auftragsart bestimmt, sondern es kann manuell gewählt werden.")]
        [DefaultValue(false)]
        public bool AbgabeartWählen
        {
            get
            {
                return abgabeartWählen;
            }

            set
            {
                abgabeartWählen = value;
            }
        }


        /// <summary>Ruft ab oder legt fest, wenn aktiviert, dass an Stelle des Betreff das Haushaltsstelle im BW-Format 5000 Feld 9 ausgegeben wird.</summary>
        [ml_DisplayName(4550, "Haushaltsstelle ausgeben")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        [ml_Description(4551, "Wenn aktiviert, wird im Feld 9 nicht der Betreff aus dem Auftrag, sondern die Haushaltsstelle (Name des Debitorenkontos oder Feld Finanzpositon der Auftragsart) ausgegeben")]
        public bool Haushaltsstelle
        {
            get
            {
                // Plain flag; when true, field 9 of the BW 5000 record carries the Haushaltsstelle
                // instead of the Betreff.
                return haushaltsstelle;
            }

            set
            {
                haushaltsstelle = value;
            }
        }
        #endregion
    }
}
