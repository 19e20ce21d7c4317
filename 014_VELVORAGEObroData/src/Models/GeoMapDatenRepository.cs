/*
 * Builds place and name text for a map view. The office address comes from the Büroadresse setting
 * and is combined with the street expression from the address manager. For an order, the text is a
 * Gemeinde or Gemarkung name, or the office's ort when the order ID is 0. Place names are
 * shortened before they are returned.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.DAL;
using System;

namespace VELVORA.GEObüro.Data.Models
{
    public class GeoMapDatenRepository : IGeoMapDatenRepository
    {
        private readonly IAdressDataManager adressDataManager;
        private readonly IDbConnector connector;
        private readonly IGEObüroEinstellungen einstellungen;

        public GeoMapDatenRepository(IDbConnector connector, IAdressDataManager adressDataManager,IGEObüroEinstellungen einstellungen)
        {
            this.einstellungen = einstellungen;
            this.adressDataManager = adressDataManager;
            this.connector = connector;
        }

        int? GetBüroAdressId()
        {
            // Only a value boxed as int is used; any other type of setting gives null.
            return this.einstellungen.Büroadresse as int?;
        }

        public string GetLageFromBüroAdresse()
        {
            int? id = GetBüroAdressId();
            // A missing ID becomes -1, so only IDs of 0 or more are looked up.
            if (id.GetValueOrDefault(-1) > -1)
            {
                return GetAdresseFrom(id.Value);
            }
            return null;
        }

        private string GetAdresseFrom(int id)
        {
            // adressDataManager.Strasse is inserted as a column expression; isnull drops the ", "
            // separator when ort is NULL, so the result is just the street part.
            var sql = string.Format("select {0}+isnull(', '+ort,'') from gbadresse where id={1}", adressDataManager.Strasse, id);
            return connector.ExecuteScalar<string>(sql);
        }

        public string GetOrtFrom(int auftragsID)
        {
            // Order ID 0 means the office ort; any other ID looks up the order's Gemeinde.
            var sql = (auftragsID == 0 ? GetSelectForBüroOrt() : GetSelectForGemeinde(auftragsID));
            return KorrigiereOrtForNiedersachsen(connector.ExecuteScalar<string>(sql));
        }

        public string GetNameFrom(int auftragsId)
        {
            // For example, Nummer "123" with Abschnitt 2 gives "123+2", and a NULL Abschnitt gives
            // just "123".
            var sql = string.Format("select GBAuftrag.Nummer+isnull('+'+cast(GBAuftrag.Abschnitt as varchar),'') as Name from GBAuftrag where ID={0}", auftragsId);
            return connector.ExecuteScalar<string>(sql);
        }

        private static string KorrigiereOrtForNiedersachsen(string ort)
        {
            if (ort != null && ort.Length > 0)
            {
                // Keeps the text before the first comma and removes "Flecken" and "Stadt ", for
                // example "Stadt Hameln, Kreis X" becomes "Hameln"; null or empty input is
                // returned unchanged.
                ort = ort.Split(",".ToCharArray(), 2)[0].Replace("Flecken", string.Empty).Replace("Stadt ", string.Empty);
            }
            return ort;
        }

        private string GetSelectForGemeinde(int auftragsID)
        {
            // The left join with coalesce prefers the Gemeinde name and falls back to the
            // Gemarkung name when no Gemeinde is linked.
            return string.Format(@"
				select top 1 coalesce(GBGemarkungsGemeinde.Name, GBGemarkung.Name) Name
				from GBAuftragGemarkung 
				join GBGemarkung ON GBGemarkung.ID=GBAuftragGemarkung.#Gemarkung
				left join GBGemarkungsGemeinde ON GBGemarkungsGemeinde.ID=GBGemarkung.#GemarkungsGemeinde
				where #Auftrag={0}", auftragsID);
        }

        private string GetSelectForBüroOrt()
        {
            // A missing office setting becomes ID -1 in the query.
            return @"select ort from GBAdresse where ID=" + GetBüroAdressId().GetValueOrDefault(-1).ToString();
        }
    }
}
