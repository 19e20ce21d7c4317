/*
 * Holds export settings: a fiscal year that starts at the current year, a flag for including
 * invoices without sales tax, and a submission-file number. The number is marked XmlIgnore and is
 * not kept in a field. It is read from and written to a stored parameter.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class SapGarmezaEinstellungen : BaseEinstellungen, ISapGarmezaEinstellungen
    {
        #region Members

        /// <summary>
        /// Set from the local clock when the object is created.
        /// </summary>
        private int haushaltsjahr = DateTime.Now.Year;
        private int nummerAbgabe;

        #endregion Members

        #region Properties

        [ml_DisplayName(4929, "Haushaltsjahr")]
        [ml_Description(4930, "Gibt das Haushaltsjahr an.")]
        public int Haushaltsjahr
        {
            get { return haushaltsjahr; }
            set { haushaltsjahr = value; }
        }

        [DisplayName("Übernahme von umsatzsteuerfreien Leistungen")]
        [Description("Steuert, ob umsatzsteuerfreie Leistungen (Rechnungen) in die Schnittstellendatei übergeben werden. ")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool InklusiveRechnungenOhneUmsatzsteuer { get; set; }

        [ml_DisplayName(8754, "Abgabe-Nummer")]
        [ml_Description(8755, "Gibt die Nummer der nächsten Abgabe-Datei.")]
        [TypeConverter(typeof(NummerAbgabeConverter))]
        [XmlIgnore]
        public int NummerAbgabe
        {
            get
            {
                // The parameter is read again on every get, so the field only caches the last
                // read. Values below 1 are raised to 1; for example, 0 gives 1.
                nummerAbgabe = Math.Max(1, Parameter.ReadIntParameter("SapRgNummerAbgabe", false));
                return nummerAbgabe;
            }

            set
            {
                // The write runs in its own transaction. On any exception it is rolled back and
                // the exception is rethrown to the caller.
                GBDB.Instance.BeginTransaction();
                try
                {
                    Parameter.WriteStringParameter("SapRgNummerAbgabe", value.ToString());
                    GBDB.Instance.CommitTransaction();
                }
                catch
                {
                    GBDB.Instance.RollbackTransaction();
                    throw;
                }
            }
        }

        #endregion Properties
    }
}
