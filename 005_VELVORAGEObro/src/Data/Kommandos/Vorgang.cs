/*
 * Formats one process (GBVorgang) of the current order into text using a printf-like pattern. The
 * parameters are an optional process-type short name, the format string and an offset. The query
 * sorts the order's processes by date, ascending or descending depending on the offset's sign, and
 * the reader is advanced to the chosen row. Each %-code in the format is then replaced from that
 * row by AddToResult, and all other characters are copied as they are.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.Data.OleDb;
using System.Text;


namespace VELVORA.GEObüro.Data.Kommandos
{
    public class Vorgang : Kommando
    {
        /// <summary>
        /// The column positions 0–9 are fixed and are read by index in AddToResult: datum, ende,
        /// frist, korrespondenznr, bemerkung, #adresse, betrag, bezahlt, Buchungszeichen, Kurzname.
        /// Betrag sums the booking types between 0 and 200, and Bezahlt sums the negated amounts of
        /// type −1.
        /// </summary>
        private string query = @"select datum,ende,gbvorgang.frist,korrespondenznr,bemerkung,#adresse,betrag,bezahlt,Buchungszeichen,GBBenutzer.Kurzname from gbvorgang join gbvorgangsart on #vorgangsart=gbvorgangsart.ID left join GBBenutzer on #Benutzer#Bearbeiter=GBBenutzer.ID left join (select #vorgang, convert (money, t.Summe) Betrag, convert (money, t.gezahlt) Bezahlt , Buchungszeichen from gbrechnung join (select #rechnung, sum(case when #Buchungsart between 0 and 200 then betrag else 0 end) Summe, sum(case when #Buchungsart=-1 then -betrag else 0 end) gezahlt from gbbuchung group by #rechnung) t on gbrechnung.ID=t.#rechnung) a on GBVorgang.ID=a.#Vorgang";
        private readonly Core.Contracts.Data.IDbConnector connector;
        private string queryOhneVorgangsart;
        private string queryMitVorgangsart;

        public Vorgang(Core.Contracts.Data.IDbConnector connector) : base("VORGANG")
        {
            this.connector = connector;
            // The ? placeholders are positional (OLE DB), so the order in which parameters are
            // added must match their order in the query.
            queryOhneVorgangsart = query + " where  gbvorgang.#auftrag=?";
            queryMitVorgangsart = query + " where  gbvorgang.#auftrag=? and gbvorgangsart.kurzname=?";
        }

        public override string GetWerte()
        {
            StringBuilder result = new StringBuilder();
            result.Append(base.GetWerte());

            String art = Parameter.Length > 0 ? Parameter[0] : "";
            String format = Parameter.Length > 1 ? Parameter[1] : "";
            // A third parameter that is not numeric makes Convert.ToInt32 throw.
            int offset = Parameter.Length > 2 ? Convert.ToInt32(Parameter[2]) : 0;

            // A negative offset reverses the date order, so it counts back from the latest
            // process.
            String orderby = " order by  datum" + (offset < 0 ? " desc" : "");

            // With or without a process type the date ordering is appended, so the row picked by the
            // offset follows the process date order.
            String _query = (art.Length > 0 ? queryMitVorgangsart : queryOhneVorgangsart) + orderby;
            using (var connection = connector.CreateConnection())
            {
                using (var command = connector.CreateCommand(_query, connection))
                {
                    // Parameter anhängen
                    if (art.Length > 0)
                    {
                        command.Parameters.Add(connector.CreateParameter(AuftragsID));
                        command.Parameters.Add(connector.CreateParameter(art));

                    }
                    else
                    {
                        command.Parameters.Add(connector.CreateParameter(AuftragsID));
                    }

                    using (var r = command.ExecuteReader())
                    {
                        if (r.Read())
                        {
                            // wenn der Offset > 0 ist gehen wir x Datensätze vor
                            offset = Math.Abs(offset);
                            // The pre-decrement sets how many extra rows are skipped. Offset 0 or
                            // 1 keeps the first row, and 3 (or −3) reads two more rows to reach
                            // the third.
                            while (--offset > 0)
                            {
                                if (!r.Read())
                                {
                                    r.Close();
                                    // This early return drops the base text, and returns "0" when
                                    // the format uses %a, matching that code's NULL default.
                                    return format.IndexOf("%a") >= 0 ? "0" : "";
                                }
                            }

                            // A '%' marks the next character as a code, so "%%" gives a literal
                            // percent sign. A lone '%' at the end of the format is dropped.
                            bool escaped = false;
                            foreach (var c in format)
                            {
                                if (escaped)
                                {
                                    AddToResult(result, r, c);
                                    escaped = false;
                                }
                                else
                                {
                                    if (c == '%')
                                        escaped = true;
                                    else
                                        result.Append(c);
                                }
                            }
                        }
                    }
                }

            }
            return result.ToString();
        }

        /// <summary>
        /// Codes are matched case-insensitively: s datum, e ende, f frist, k korrespondenznr, b
        /// bemerkung, a #adresse, r betrag, z bezahlt, n Buchungszeichen, u Kurzname. The date
        /// codes use the short date format of the current culture.
        /// </summary>
        private void AddToResult(StringBuilder result, OleDbDataReader r, char c)
        {
            switch (Char.ToLower(c))
            {
                case '%':
                    result.Append(c);
                    return;

                case 'a':
                    result.Append(!r.IsDBNull(5) ? r.GetInt32(5).ToString() : "0");
                    return;

                case 'b':
                    if (!r.IsDBNull(4)) result.Append(r.GetString(4).ToString());
                    return;

                case 'e':
                    if (!r.IsDBNull(1)) result.Append(r.GetDateTime(1).ToShortDateString());
                    return;

                case 'f':
                    if (!r.IsDBNull(2)) result.Append(r.GetDateTime(2).ToShortDateString());
                    return;

                case 'k':
                    if (!r.IsDBNull(3)) result.Append(r.GetInt64(3).ToString());
                    return;

                case 'n':
                    // There is no DBNull check here, but appending a DBNull adds an empty string.
                    result.Append(r[8]);
                    return;

                case 'r':
                    result.Append(VELVORA.GEObüro.Data.RTF.Symbols.Objekt.MoneyFormat(r.GetValue(6)));
                    return;

                case 's':
                    if (!r.IsDBNull(0)) result.Append(r.GetDateTime(0).ToShortDateString());
                    return;

                case 'u':
                    result.Append(r[9]);
                    return;

                case 'z':
                    result.Append(VELVORA.GEObüro.Data.RTF.Symbols.Objekt.MoneyFormat(r.GetValue(7)));
                    return;

                default:
                    // An unrecognised code throws, with a localised message that includes the
                    // offending character.
                    throw new Exception(string.Format(MultiLang.ml.ml_string(97, "unbekanntes Format %{0}"), c));

            }
        }
    }
}
