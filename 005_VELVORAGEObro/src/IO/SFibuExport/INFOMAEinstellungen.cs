using System.ComponentModel;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>
    /// Diese Klasse enthält die Parameter für das INFOMA-Format.
    /// </summary>
    public class INFOMAEinstellungen : BaseEinstellungen, IINFOMAEinstellungen
    {
        private string abgabenArt;
        /// <summary>
        /// Feld Nr. 1 «Extern-ID»
        /// </summary>
        [ml_DisplayName(1530, "Abgabeart")]
        [ml_Description(4991, "Feld Nr. 1 «Extern-ID»")]
        public string AbgabenArt
        {
            get
            {
                // evtlConvert runs on every read with the field passed by ref and the key
                // "ABGABENART", so the stored value can be replaced on first access rather than
                // when it is set.
                evtlConvert(ref abgabenArt, "ABGABENART");
                return abgabenArt;
            }
            set
            {
                this.abgabenArt = value;
            }
        }

        private string dateiNr;
        /// <summary>
        /// steuert den variablen Teil des Dateinamens für die erzeugte Importdatei.
        /// </summary>
        [ml_DisplayName(4971, "Dateinummer")]
        [ml_Description(4972, "steuert den variablen Teil des Dateinamens für die erzeugte Importdatei.")]
        public string DateiNr
        {
            get
            {
                // The field is passed by ref with the key "DATEINR", so reading the property may
                // rewrite the stored file number.
                evtlConvert(ref dateiNr, "DATEINR");
                return dateiNr;
            }
            set
            {
                this.dateiNr = value;
            }
        }

        private string dateiEndung;
        /// <summary>
        /// steuert den variablen Teil des Dateinamens für die erzeugte Importdatei.
        /// </summary>
        [ml_DisplayName(4992, "Dateiendung")]
        [ml_Description(4972, "steuert den variablen Teil des Dateinamens für die erzeugte Importdatei.")]
        public string DateiEndung
        {
            get
            {
                // The key "DATEIENDUNG" is used for the extension; the read may update the backing
                // field in place.
                evtlConvert(ref dateiEndung, "DATEIENDUNG");
                return dateiEndung;
            }
            set
            {
                this.dateiEndung = value;
            }
        }

        private string haushaltsjahr;
        /// <summary>
        /// Feld Nr. 69 «Haushaltsjahr»; 4-stellig
        /// </summary>
        [ml_DisplayName(4929, "Haushaltsjahr")]
        [ml_Description(4993, "Feld Nr. 69 «Haushaltsjahr»; 4-stellig")]
        public string Haushaltsjahr
        {
            get
            {
                // The key "HAUSHALTSJAHR" is used here; the value stays a string, so the four
                // digits are not checked in this class.
                evtlConvert(ref haushaltsjahr, "HAUSHALTSJAHR");
                return haushaltsjahr;
            }
            set
            {
                this.haushaltsjahr = value;
            }
        }

        #region AnredeConfig
        /// <summary>
        /// Starts as an empty collection, but the setter accepts any value, so null is possible
        /// after assignment.
        /// </summary>
        AnredeCollection anredeCollection = new AnredeCollection();
        /// <summary>
        /// Zuordnung der Anrede zu den Anredeschlüsseln
        /// </summary>
        [ml_Description(4446, "Zuordnung der Anrede zu den Anredeschlüsseln")]
        public AnredeCollection Anreden
        {
            get
            {
                return anredeCollection;
            }
            set
            {
                this.anredeCollection = value;
            }
        }
        /// <summary>
        /// Explicit interface implementation: each call builds a new list copy, so adding to the
        /// returned list does not change the configured salutations.
        /// </summary>
        IList<IAnrede> IINFOMAEinstellungen.Anreden
        {
            get
            {
                return Anreden.Cast<IAnrede>().ToList();
            }
        }
        #endregion

        /// <summary>
        /// Stellt ein, dass Im Feld 9 die Nummer der Abgabeart ausgegeben wird. 
        /// Diese wird in GEObüro im Dialog 'Abgabeart', Tabellenspalte 'Nummer' hinterlegt
        /// </summary>
        [ml_DisplayName(4994, "Abgabeartnummer aus Auftragsart ausgeben")]
        [ml_Description(4995, "Stellt ein, dass Im Feld 9 die Nummer der Abgabeart ausgegeben wird. Diese wird in GEObüro im Dialog 'Abgabeart', Tabellenspalte 'Nummer' hinterlegt")]
        [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
        [DefaultValue(false)]
        public bool AbgabeartAusgabe { get; set; }

        private string veranlagungsjahr;
        /// <summary>
        /// Feld Nr. 96 «Veranlagungsjahr»; 4-stellig
        /// </summary>
        [ml_DisplayName(4963, "Veranlagungsjahr")]
        [ml_Description(4996, "Feld Nr. 96 «Veranlagungsjahr»; 4-stellig")]
        public string Veranlagungsjahr
        {
            get
            {
                // Unlike the other year and number fields, this getter does not call evtlConvert,
                // so the stored value is returned unchanged.
                return veranlagungsjahr;
            }
            set
            {
                this.veranlagungsjahr = value;
            }
        }
    }
}
