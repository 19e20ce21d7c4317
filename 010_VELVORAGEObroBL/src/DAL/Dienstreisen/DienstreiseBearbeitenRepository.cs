/*
 * Loads and edits one business-trip record through the inherited row-item repository and answers
 * the lookups its editing needs. OnLoaded runs after the base load and seeds column defaults, so
 * new rows start with version 1 and a trip type found by name. Each other method runs one scalar
 * query on the connector. Together they cover vehicle flags and the linked instrument, same-day
 * clash checks for an employee, vehicle or instrument, and display names. The clash checks take
 * the id of the trip being edited and leave it out of the count, so a saved trip never clashes
 * with itself.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Dienstreisen;
using System;

namespace VELVORA.GEObüro.DAL.Dienstreisen
{
    public class DienstreiseBearbeitenRepository : DataRowItemRepository<DienstreiseItem, IDienstreiseItem>
    {
        public DienstreiseBearbeitenRepository(IDbConnector connector, DienstreiseBearbeitenQuery query) : base(connector, query)
        {
        }

        /// <summary>
        /// base.OnLoaded must run first so that dataTable is filled and its columns exist before
        /// defaults are set on them.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            dataTable.Columns["Version"].DefaultValue = 1;
            // The lookup runs once per load, so every row added afterwards gets the same trip type
            // until the next load.
            dataTable.Columns["#Reiseart"].DefaultValue = GetDefaultReiseartId();
        }

        private int? GetDefaultReiseartId()
        {
            var sql = @"SELECT ID FROM GBReiseart WHERE Name like '%Vermessung%'";
            return connector.ExecuteScalar<int?>(sql);
        }

        public bool IsFahrzeugPrivat(int fahrzeugId)
        {
            var sql = $@"SELECT [privat] FROM GBKraftfahrzeug WHERE id = {fahrzeugId}";
            var value = connector.ExecuteScalar<bool?>(sql);
            // When the query yields null, for example for an unknown vehicle id or a NULL flag,
            // the vehicle counts as not private.
            return value ?? false;
        }

        public bool IsFahrzeugBegründungNötig(int fahrzeugId)
        {
            var sql = $@"SELECT [Begründung_nötig] FROM GBKraftfahrzeug WHERE id = {fahrzeugId}";
            return connector.ExecuteScalar<bool>(sql);
        }

        public int? GetInstrumentFromFahrzeug(int fahrzeugId)
        {
            var sql = $@"SELECT [#Instrument] FROM GBKraftfahrzeug WHERE id = {fahrzeugId}";
            return connector.ExecuteScalar<int?>(sql);
        }

        /// <summary>
        /// This returns true when the employee is on at least one other trip dated the same day.
        /// Example: employee 7 is on trips 12 and 15, both on the same date. Checking for trip 15
        /// counts only trip 12, giving 1 &gt; 0, so the result is true.
        /// </summary>
        public bool HasMitarbeiterDienstreisenAmTag(int mitarbeiterId, DateTime datum, int exceptDienstreiseId)
        {
            var sql = $@"
SELECT COUNT(#Mitarbeiter)
FROM GBDienstreiseMitarbeiter
inner join GBDienstreise
	on GBDienstreise.ID = GBDienstreiseMitarbeiter.#Dienstreise
where  [#Mitarbeiter] = {mitarbeiterId}
	AND GBDienstreise.Datum = '{datum.ToIso8601()}'
	AND GBDienstreise.ID != {exceptDienstreiseId}
;	
";
            return connector.ExecuteScalar<int>(sql) > 0;
        }

        /// <summary>
        /// Only the trip's own vehicle column is checked, so the same vehicle on two trips of one
        /// date counts as a clash.
        /// </summary>
        public bool HasFahrzeugDienstreisenAmTag(int fahrzeugId, DateTime datum, int exceptDienstreiseId)
        {
            var sql = $@"
SELECT COUNT(GBDienstreise.ID)
FROM GBDienstreise
where [#Kraftfahrzeug] = {fahrzeugId}
	AND Datum = '{datum.ToIso8601()}'
	AND GBDienstreise.ID != {exceptDienstreiseId}
;
";
            return connector.ExecuteScalar<int>(sql) > 0;
        }

        public bool HasInstrumentDienstreisenAmTag(int instrumentId, DateTime datum, int exceptDienstreiseId)
        {
            var sql = $@"
SELECT COUNT(GBDienstreise.ID)
FROM GBDienstreise
where [#Instrument] = {instrumentId}
	AND Datum = '{datum.ToIso8601()}'
	AND GBDienstreise.ID != {exceptDienstreiseId}
;
";
            return connector.ExecuteScalar<int>(sql) > 0;
        }

        public string GetMitarbeiterName(int mitarbeiterId)
        {
            var sql = $@"SELECT Name FROM GBMitarbeiter WHERE id = {mitarbeiterId}";
            return connector.ExecuteScalar<string>(sql);
        }

        public string GetFahrzeugName(int fahrzeugId)
        {
            var sql = $@"SELECT Name FROM GBKraftfahrzeug WHERE id = {fahrzeugId}";
            return connector.ExecuteScalar<string>(sql);
        }

        public string GetInstrumentName(int instrumentId)
        {
            var sql = $@"SELECT Name FROM GBInstrument WHERE id = {instrumentId}";
            return connector.ExecuteScalar<string>(sql);
        }
    }
}
