/*
 * Works out an estimated value for the order given by AuftragsID and appends it to the base
 * Kommando text. A fixed price (Festpreis) is used when it is set. Otherwise the value is the
 * ancillary costs (Nebenkosten) plus the summed rate-times-duration of the order's GBSchätzung
 * rows.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;


namespace VELVORA.GEObüro.Data.Kommandos
{
    public class Schaetzwert : Kommando
    {
        private readonly IDbConnector connector;

        public Schaetzwert(IDbConnector connector) : base("SCHÄTZWERT")
        {
            this.connector = connector;
        }

        public override string GetWerte()
        {
            string ergebnis = base.GetWerte();

            // Example with Festpreis NULL, Nebenkosten 100 and estimates 80×3 and 60×2 gives
            // 100+240+120 = 460. With no estimate rows the SUM is NULL, so the result is NULL and
            // nothing visible is appended.
            string query =
            @$"
            select isnull(Festpreis, isnull(Nebenkosten,0)+sum(GBSchätzung.Stundensatz*GBSchätzung.Dauer)) as Schätzwert
            from GBAuftrag
            left join GBSchätzung on GBSchätzung.#Auftrag=GBAuftrag.ID
            where GBAuftrag.ID={AuftragsID}
            group by Festpreis,Nebenkosten
";

            string columnName = "Schätzwert";
            using (var conn = this.connector.CreateConnection())
            {
                using (var command = this.connector.CreateCommand(query, conn))
                {
                    using (var r = command.ExecuteReader())
                    {
                        // Grouping on the single order's own columns yields one row, so this loop
                        // normally appends once.
                        while (r.Read())
                        {
                            var value = r[columnName];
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
