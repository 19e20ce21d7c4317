/*
 * Writes time-clock entries for employees into GBStechuhr, and edits or deletes them. AddStatus
 * reads the server's current Central European time and the employee's work start. It then either
 * inserts at server time or, when the time must be moved, goes through Add with a computed time.
 * Both paths end by storing a SHA-1 hash of the entry's Uhrzeit in _sha1. Add, Change and Delete
 * work on single rows by ID.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.Data.OleDb;

namespace VELVORA.Zeiterfassung
{
    public class ZeiterfassungsManager
    {
        /// <summary>
        /// Used only to turn the stored work start into hours and minutes through its Text, Stunde
        /// and Minute members.
        /// </summary>
        private GBTimeTextBox timeTextBox = new GBTimeTextBox();
        public ZeiterfassungsManager()
        {
        }

        public void AddStatus(int mitarbeiterID, STATUS status)
        {
            AddStatus(mitarbeiterID, status, null);
        }

        public void AddStatus(int mitarbeiterID, STATUS status, string info)
        {
            bool update = false;
            // Stays MaxValue when the employee row is missing; then neither adjustment below
            // applies and a plain insert at server time follows.
            DateTime uhrzeit = DateTime.MaxValue;
            // Ermittle die Arbeitszeitbeginn vom Mitarbeiter
            DateTime arbeitszeitBeginn = DateTime.MinValue;
            object arbeitszeitBeginnOb = DBNull.Value;
            string sqlArbeitszeitbeginn = "SELECT Arbeitszeitbeginn, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') as Datum from GBMitarbeiter WHERE ID=" +
                mitarbeiterID.ToString();
            using (OleDbCommand cmdArbeitszeitbeginn = GBDB.Instance.CreateCommand(sqlArbeitszeitbeginn))
            using (OleDbDataReader reader = cmdArbeitszeitbeginn.ExecuteReader())
            {
                if (reader.Read())
                {
                    arbeitszeitBeginnOb = reader[0];
                    uhrzeit = (DateTime)reader[1];
                }
            }

            // The start time only matters for Anwesend and only when it is stored as a float;
            // otherwise arbeitszeitBeginn stays MinValue and the later check does not fire for a
            // real time.
            if (status == STATUS.Anwesend && arbeitszeitBeginnOb is float)
            {
                timeTextBox.Text = arbeitszeitBeginnOb;
                arbeitszeitBeginn = new DateTime(uhrzeit.Year, uhrzeit.Month, uhrzeit.Day, timeTextBox.Stunde, timeTextBox.Minute, 0);
            }

            // suche letzte eintrag vom Mitarbeiter
            string sql = "SELECT max(Uhrzeit) from GBStechuhr WHERE #Mitarbeiter=" + mitarbeiterID.ToString();

            var data = GBDB.Instance.CreateCommand(sql).ExecuteScalar();
            // If the last entry is at or after the current time, the new entry reuses that
            // timestamp, so it is not earlier than the last one.
            if (data is DateTime && (DateTime)data >= uhrzeit)
            {
                uhrzeit = (DateTime)data; // alter wert in DataBase
                update = true; // Wert in Database updaten
            }

            // Example: work start 8:00, clock-in at 7:45; 7:45 <= 8:00, so the entry is written
            // for 8:00 with manuell false.
            if (uhrzeit <= arbeitszeitBeginn)
            {
                uhrzeit = arbeitszeitBeginn;
                update = true; // Wert in Database updaten
            }

            if (!update)
            {
                // _sha1 is set to 0 here and replaced right after, once the new ID is known; the
                // trailing SELECT returns that ID.
                string sqlInsert = "INSERT INTO GBStechuhr (#Mitarbeiter,Uhrzeit,manuell,Status,Info,_sha1) " +
                  "VALUES (?, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'), 0, ?, ?, 0 ); SELECT coalesce(Scope_Identity(),@@IDENTITY);";
                OleDbCommand cmdInsert = GBDB.Instance.CreateCommand(sqlInsert);
                // OleDb uses positional ? markers, so the Add order must match the column order in
                // the statement.
                cmdInsert.Parameters.Add(GBDB.Instance.CreateParameter(mitarbeiterID));
                cmdInsert.Parameters.Add(GBDB.Instance.CreateParameter((int)status));
                cmdInsert.Parameters.Add(GBDB.Instance.CreateParameter(info));

                // ermittle wert und mache eintrag
                int id = Convert.ToInt32(cmdInsert.ExecuteScalar());
                string sha1sql = "update GBStechuhr set _sha1 = HashBytes('SHA1',convert(varchar, GBStechuhr.Uhrzeit)) WHERE ID=" + id.ToString();
                GBDB.Instance.CreateCommand(sha1sql).ExecuteNonQuery();
            }
            else
            {
                // eintrag in der Database setzen
                int id = Add(mitarbeiterID, uhrzeit, status, info, false);
                // Same hash step as the insert branch, so each AddStatus entry ends with _sha1 set
                // from its Uhrzeit.
                string sha1sql = "update GBStechuhr set _sha1 = HashBytes('SHA1',convert(varchar, GBStechuhr.Uhrzeit)) WHERE ID=" + id.ToString();
                GBDB.Instance.CreateCommand(sha1sql).ExecuteNonQuery();
            }
        }



        public int Add(int mitarbeiterID, DateTime uhrzeit, STATUS status, string info)
        {
            return Add(mitarbeiterID, uhrzeit, status, info, true);
        }

        public int Add(int mitarbeiterID, DateTime uhrzeit, STATUS status, string info, bool manuell)
        {
            // Unlike the AddStatus insert, the time comes from the caller and _sha1 is not set
            // here.
            string sqlInsert = "INSERT INTO GBStechuhr(#mitarbeiter,Uhrzeit,Status,Info,manuell) VALUES( ?, ?, ?,?, ? ); SELECT coalesce(Scope_Identity(),@@IDENTITY);";
            OleDbCommand cmd = GBDB.Instance.CreateCommand(sqlInsert);
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(mitarbeiterID));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(uhrzeit));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter((int)status));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(info));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(manuell));
            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        public void Change(int id, int mitarbeiterID, DateTime uhrzeit, STATUS status, string info)
        {
            // Every edit is flagged manuell and stamped with the server time in _geändert_am;
            // _sha1 is left as it was.
            string sqlUpdate = "UPDATE GBStechuhr SET #mitarbeiter=?, Uhrzeit=?, Status=?,Info=?, manuell=1, _geändert_am=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') WHERE ID = " + id.ToString();
            OleDbCommand cmd = GBDB.Instance.CreateCommand(sqlUpdate);
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(mitarbeiterID));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(uhrzeit));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter((int)status));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(info));
            cmd.ExecuteNonQuery();
        }
        public void Delete(int id)
        {
            string sqlUpdate = "DELETE GBStechuhr WHERE ID =" + id.ToString();
            GBDB.Instance.CreateCommand(sqlUpdate).ExecuteNonQuery();
        }

        public Info GetInfo(int mitarbeiterID)
        {
            return new Info(mitarbeiterID);
        }
    }
}
