/*
 * Reads single values about employees from GBMitarbeiter and related tables: target hours per day,
 * hourly cost, evaluation cutoff, display names and the full master row. Each method builds one
 * SQL text with the ID inlined and runs it through the connector; nothing is cached.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.DAL.Tagebuch
{
    public class MitarbeiterRepository
    {
        private readonly IDbConnector connector;
        private readonly IAdressDataManager adressDataManager;

        public MitarbeiterRepository(IDbConnector connector, IAdressDataManager adressDataManager)
        {
            this.adressDataManager = adressDataManager;
            this.connector = connector;
        }
        /// <summary>
        /// Prefers the Sollstunden stored in GBTagestamm for that employee and exact date-time.
        /// When that yields no value, it falls back to the employee's weekday column, so a
        /// Wednesday reads SollStd_MI.
        /// </summary>
        public float GetSollStd(int mitarbeiterId, DateTime datum)
        {
            string query = $"Select Sollstunden from GBTagestamm where #Mitarbeiter = {mitarbeiterId} AND Datum = '{datum.ToString("yyyyMMdd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)}'";
            float result;

            float? resultNullable = connector.ExecuteScalar<float?>(query);
            if (resultNullable.HasValue)
            {
                result = resultNullable.GetValueOrDefault();
                return result;
            }

            query = $"Select {GetMitarbeiterTagesSollSpaltenName(datum)} from GBMitarbeiter where ID = {mitarbeiterId}";
            return connector.ExecuteScalar<float>(query);
        }

        /// <summary>
        /// Gibt anhand des Datums den Mitarbeitersollsstunden Tagefeldnamen zurück
        /// </summary>
        private string GetMitarbeiterTagesSollSpaltenName(DateTime datum)
        {
            string spaltenName = "SollStd_";
            string dayFieldName;
            // Sunday is the only day left to the default branch and maps to SollStd_SO.
            switch (datum.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    dayFieldName = spaltenName + "MO";
                    break;
                case DayOfWeek.Tuesday:
                    dayFieldName = spaltenName + "DI";
                    break;
                case DayOfWeek.Wednesday:
                    dayFieldName = spaltenName + "MI";
                    break;
                case DayOfWeek.Thursday:
                    dayFieldName = spaltenName + "DO";
                    break;
                case DayOfWeek.Friday:
                    dayFieldName = spaltenName + "FR";
                    break;
                case DayOfWeek.Saturday:
                    dayFieldName = spaltenName + "SA";
                    break;
                default:
                    dayFieldName = spaltenName + "SO";
                    break;
            }
            return dayFieldName;
        }
        /// <summary>
        /// Hourly cost rate, used by GBTagezeileRepository.Copy to recompute _kosten.
        /// </summary>
        public decimal GetKostenProStunde(int mitarbeiterId)
        {
            string query = $"Select KostenProStd from GBMitarbeiter where ID = {mitarbeiterId}";
            return connector.ExecuteScalar<decimal>(query);
        }

        /// <summary>
        /// True when the employee's AusgewertetBis is on or after datum.
        /// </summary>
        public bool IsAusgewertet(DateTime datum, int mitarbeiterId)
        {
            string q = $"select AusgewertetBis from GBMitarbeiter where ID={mitarbeiterId}";
            return (connector.ExecuteScalar<DateTime>(q)) >= datum;
        }

        /// <summary>
        /// Returns "Nachname, Vorname", or Nachname alone when Vorname is null. When Nachname is
        /// null, the value of FirmaOhneLF, placed into the SQL text, is the fallback.
        /// </summary>
        public string GetMitarbeiterName(int id)
        {
            return connector.ExecuteScalar<string>($@"
SELECT isnull (Nachname + isnull(', ' + Vorname, ''), {adressDataManager.FirmaOhneLF})
FROM GBMitarbeiter
join GBAdresse ON GBMitarbeiter.#Adresse=GBAdresse.ID 
WHERE GBMitarbeiter.ID={id}");
        }

        public string GetAbteilungsnamen(int mitarbeiterId)
        {
            string q = $@"
select a.Name 
from gbmitarbeiter m
join GBAbteilung a on a.ID=m.#Abteilung
where m.id={mitarbeiterId}
";
            return connector.ExecuteScalar<string>(q);
        }

        public string GetMitarbeitergruppenKurzname(int mitarbeiterId)
        {
            string q = $@"
select g.Kurzname
from gbmitarbeiter m
join GBMitarbeitergruppe g on g.id = m.#Mitarbeitergruppe
where m.id={mitarbeiterId};
";
            return connector.ExecuteScalar<string>(q);
        }
        /// <summary>
        /// Returns the first row of the employee's full GBMitarbeiter record, read into a DataTable
        /// created for each call.
        /// </summary>
        public DataRow GetRow(int mitarbweiterId)
        {
            string sql = $@"SELECT * FROM GBMitarbeiter WHERE ID={mitarbweiterId};";
            using (var adapter = connector.CreateDataAdapter(sql))
            {
                DataTable result = new DataTable();
                adapter.Fill(result);
                return result.Rows[0];
            }
        }
    }
}
