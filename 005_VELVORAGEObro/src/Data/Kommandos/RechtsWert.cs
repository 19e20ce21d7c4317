/*
 * Looks up the Rechtswert column of the GBAuftrag row whose ID is the current AuftragsID. It
 * appends that value to the text returned by the base Kommando. It returns the base text unchanged
 * when no row is found.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;


namespace VELVORA.GEObüro.Data.Kommandos
{
    public class RechtsWert : Kommando
    {
        private readonly IDbConnector connector;

        public RechtsWert(IDbConnector connector) : base("RECHTSWERT")
        {
            this.connector = connector;
        }

        public override string GetWerte()
        {
            // The base text is the prefix, and the column value is appended to it rather than
            // replacing it.
            string ergebnis = base.GetWerte();

            string query =
            @$"
            select Rechtswert
            from GBAuftrag
            where GBAuftrag.ID={AuftragsID}
";

            string columnName = "Rechtswert";
            using (var conn = this.connector.CreateConnection())
            {
                using (var command = this.connector.CreateCommand(query, conn))
                {
                    using (var r = command.ExecuteReader())
                    {
                        // Only the first row is read, because the ID filter matches at most one
                        // order.
                        if (r.Read())
                        {
                            var value = r[columnName];
                            // A database NULL arrives as DBNull, which passes this check but gives
                            // an empty string, so nothing visible is appended.
                            if (value != null)
                                ergebnis += value.ToString();
                        }
                        r.Close();
                    }
                }

            }
            return ergebnis;
        }

    }
}
