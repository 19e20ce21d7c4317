/*
 * Returns the person responsible for the order given by AuftragsID, appended to the base Kommando
 * text. A single query reads both the employee's short name and a formatted name from the
 * employee's linked address. The first parameter then chooses which of the two columns is used.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.Data.OleDb;


namespace VELVORA.GEObüro.Data.Kommandos
{
    public class Verantwortlich : Kommando
    {
        private readonly Core.Contracts.Data.IDbConnector connector;

        public Verantwortlich(Core.Contracts.Data.IDbConnector connector) : base("VERANTWORTLICH")
        {
            this.connector = connector;
        }

        public override string GetWerte()
        {
            string ergebnis = base.GetWerte();
            // The address data manager supplies an SQL expression that is placed directly into the
            // select list.
            var adm = new VELVORA.GEObüro.Data.AdressDataManager();
            string query =
            @$"
            select GBMitarbeiter.Name as Verantwortlichk, {adm.FirmaOderPersonOhneLF} as Verantwortlich
            from GBAuftrag
            left join GBMitarbeiter on GBAuftrag.[#Mitarbeiter#verantwortlich] = GBMitarbeiter.ID
            left join GBAdresse on GBMitarbeiter.#Adresse=GBAdresse.ID
            where GBAuftrag.ID={AuftragsID}
";
            string columnName = "Verantwortlich";
            // A parameter of "k" or "K" switches to the employee name column. Any other value, or
            // no parameter, uses the address-based name.
            if (Parameter.Length > 0 && Parameter[0].ToLower() == "k")
                columnName = "Verantwortlichk";

            using (var conn = this.connector.CreateConnection())
            {
                using (var command = this.connector.CreateCommand(query, conn))
                {
                    using (var r = command.ExecuteReader())
                    {
                        // Because of the left joins, an order with no responsible employee still
                        // returns a row. Its columns are NULL, so only the base text is returned.
                        if (r.Read())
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
