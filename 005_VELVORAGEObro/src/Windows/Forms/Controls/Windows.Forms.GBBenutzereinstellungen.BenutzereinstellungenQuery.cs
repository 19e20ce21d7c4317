/*
 * Supplies the SQL for user settings records and carries an optional user Id filter. Select joins
 * each record to its non-gesperrt employee row and its user row. TableSelect reads only the base
 * columns and always returns #Benutzer as NULL. ToSqlId turns the Id into an integer literal, or
 * NULL, for both queries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class BenutzereinstellungenQuery : ISelectQuery, IIdSupporting
    {
        public IEnumerable<object> Parameters => null;

        /// <summary>
        /// #Benutzer values -2 and -1 come back as NULL. NOLOCK reads without taking shared locks,
        /// and the employee join keeps only rows where gesperrt is null.
        /// </summary>
        public string Select => @"
Select
	e.ID,
	CASE WHEN e.#Benutzer = -2 OR e.#Benutzer = -1 THEN NULL ELSE e.#Benutzer END #Benutzer,
	e.Name,
	e.AutoSave,
	m.#Abteilung,
	m.#Mitarbeitergruppe,
	m.#Firma,
	m.#Adresse#Niederlassung,
	b.#Rechtegruppe
from GBBenutzereinstellungen e  WITH (NOLOCK)
left join GBMitarbeiter m WITH (NOLOCK) on m.#Benutzer=e.#Benutzer AND m.gesperrt IS NULL
left join GBBenutzer b WITH (NOLOCK) on b.ID=e.#Benutzer
" + (Id == null ? string.Empty : $@" WHERE e.#Benutzer = {ToSqlId(Id)}") + ";";


public string TableSelect => @"
SELECT
	ID,
	NULL #Benutzer,
	Name,
	AutoSave
FROM GBBenutzereinstellungen ";

        public object Id { get; set; }

        /// <summary>
        /// Parses the id using the invariant culture and integer style only: 42 or "42" gives "42",
        /// while "12.5", "abc" and null give "NULL", so no other text reaches the SQL.
        /// </summary>
        internal static string ToSqlId(object id)
        {
            return long.TryParse(Convert.ToString(id, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out var benutzerId)
                ? benutzerId.ToString(CultureInfo.InvariantCulture)
                : "NULL";
        }
    }
}
