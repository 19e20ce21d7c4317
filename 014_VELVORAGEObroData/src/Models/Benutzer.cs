/*
 * Wraps one GBBenutzer row as an IBenutzer, with every property read-only.
 */
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;

namespace VELVORA.GEObüro.Data.Models
{
    /// <summary>
    /// One row of GBBenutzer, read-only.
    /// </summary>
    public class Benutzer : DataRowItem, IBenutzer
    {
        public Benutzer(DataRow row) : base(row) { }

        /// <summary>
        /// BenutzerId reads the "ID" column, Gesperrt reads lower-case "gesperrt" and
        /// RechtegruppeId reads "#Rechtegruppe". The other properties name no column, so they read
        /// through DataRowItem's GetValue without a name.
        /// </summary>
        public int BenutzerId => GetValue<int>("ID");
        public int AnsatzNr => GetValue<int>();
        public string Kurzname => GetValue<string>();
        public string Name => GetValue<string>();
        public string Diktatzeichen => GetValue<string>();
        public string Unterschrift => GetValue<string>();
        public int Farbe => GetValue<int>();
        public bool Gesperrt => GetValue<bool>("gesperrt");
        public string Passwort => GetValue<string>();
        public int RechtegruppeId => GetValue<int>("#Rechtegruppe");
        public string TapiAddress => GetValue<string>();
    }
}
