/*
 * Produces a one-letter status for the order given by AuftragsID, for the process type whose short
 * name is passed as the first parameter. Up to three SQL sums over the matching GBVorgang IDs are
 * read: all rows, rows with an Ende, and rows with Ende at or before Frist. A letter is then
 * picked by comparing these sums. When the first sum is zero or missing, the result is an empty
 * string.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;


namespace VELVORA.GEObüro.Data.Kommandos
{
    public class VStatus : Kommando
    {
        public VStatus(IDbConnector connector) : base("VSTATUS")
        {
            this.connector = connector;
        }

        private readonly Core.Contracts.Data.IDbConnector connector;

        public override string GetWerte()
        {
            string ergebnis = base.GetWerte();

            // Each sum stays 0 unless its query returns an int value.
            int vorgaenge_n = 0;
            int vorgaenge_e = 0;
            int vorgaenge_f = 0;

            string query;
            string columnName;
            // Without a parameter, vorgaenge_n stays 0 and the method returns "". This guard also
            // makes Parameter[0] safe to use in the later queries.
            if (Parameter.Length > 0)
            {
                query = @$"
select SUM(GBVorgang.ID) AS Summe
FROM GBVorgang
INNER JOIN GBAuftrag ON GBVorgang.[#Auftrag] = GBAuftrag.ID AND GBAuftrag.ID={AuftragsID}
INNER JOIN GBVorgangsart ON GBVorgang.[#Vorgangsart] = GBVorgangsart.ID AND GBVorgangsart.Kurzname = ?
";
                columnName = "Summe";
                using (var conn = connector.CreateConnection())
                {
                    using (var command = connector.CreateCommand(query, conn))
                    {
                        command.Parameters.Add(connector.CreateParameter(Parameter[0]));
                        using (var r = command.ExecuteReader())
                        {
                            if (r.Read())
                            {
                                var value = r[columnName];
                                // SUM over no rows yields NULL, which arrives as DBNull rather
                                // than int, so the sum keeps its 0.
                                if (value != null && value is int)
                                    vorgaenge_n = (int)value;
                            }
                            r.Close();
                        }
                    }
                }
            }
            if (vorgaenge_n > 0)
            {
                // This query is the same as the first one, narrowed to rows whose Ende is set.
                query = $@"
select SUM(GBVorgang.ID) AS Summe
FROM GBVorgang
INNER JOIN GBAuftrag ON GBVorgang.[#Auftrag] = GBAuftrag.ID AND GBAuftrag.ID={AuftragsID}
INNER JOIN GBVorgangsart ON GBVorgang.[#Vorgangsart] = GBVorgangsart.ID AND GBVorgangsart.Kurzname = ?
where GBVORGANG.Ende IS NOT NULL
";
                columnName = "Summe";
                using (var conn = connector.CreateConnection())
                {
                    using (var command = connector.CreateCommand(query, conn))
                    {
                        command.Parameters.Add(connector.CreateParameter(Parameter[0]));
                        using (var r = command.ExecuteReader())
                        {
                            if (r.Read())
                            {
                                var value = r[columnName];
                                if (value != null && value is int)
                                    vorgaenge_e = (int)value;
                            }
                            r.Close();
                        }
                    }
                }
                // Rows with a NULL Ende or Frist fail this SQL comparison, so they are not counted
                // here.
                query = $@"
select SUM(GBVorgang.ID) AS Summe
FROM GBVorgang
INNER JOIN GBAuftrag ON GBVorgang.[#Auftrag] = GBAuftrag.ID AND GBAuftrag.ID={AuftragsID}
INNER JOIN GBVorgangsart ON GBVorgang.[#Vorgangsart] = GBVorgangsart.ID AND GBVorgangsart.Kurzname = ?
where GBVORGANG.Ende <= GBVORGANG.Frist
";
                columnName = "Summe";
                using (var conn = connector.CreateConnection())
                {
                    using (var command = connector.CreateCommand(query, conn))
                    {
                        command.Parameters.Add(connector.CreateParameter(Parameter[0]));
                        using (var r = command.ExecuteReader())
                        {
                            if (r.Read())
                            {
                                var value = r[columnName];
                                if (value != null && value is int)
                                    vorgaenge_f = (int)value;
                            }
                            r.Close();
                        }
                    }
                }
                // The letter is chosen in this order: "X" when all sums match n, "T" when f is
                // positive but differs, "E" when f is 0 and e equals n, and "1" when e is below n.
                // For example, n=10, e=10, f=0 gives "E". If no case matches, the base text is
                // kept.
                if (vorgaenge_n == vorgaenge_f) ergebnis = "X";
                else if (vorgaenge_f > 0) ergebnis = "T";
                else if (vorgaenge_n == vorgaenge_e && vorgaenge_f == 0) ergebnis = "E";
                else if (vorgaenge_n - vorgaenge_e > 0) ergebnis = "1";
            }
            else
            {
                // This clears the base text as well, so an empty result means no matching
                // processes.
                ergebnis = "";
            }

            return ergebnis;
        }
    }
}
