/*
 * Reads location and name strings from the database: the office address named in the settings, the
 * place belonging to an Auftrag, and an Auftrag's display name. The office address id comes from
 * IGEObüroEinstellungen.Büroadresse and is used only when it holds an int. GetOrtFrom chooses
 * between the office's Ort for auftragsID 0 and a Gemarkung linked to the Auftrag, then trims the
 * result. Every query runs as a single scalar read through the shared IDbConnector.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using System.Linq;

namespace VELVORA.GEObüro.Data.Models
{
    public class GeoMapDatenRepository : IGeoMapDatenRepository
    {
        private readonly IAdressDataManager adressDataManager;
        private readonly IDbConnector connector;
        private readonly IGEObüroEinstellungen einstellungen;

        public GeoMapDatenRepository(IDbConnector connector, IAdressDataManager adressDataManager, IGEObüroEinstellungen einstellungen)
        {
            this.einstellungen = einstellungen;
            this.adressDataManager = adressDataManager;
            this.connector = connector;
        }

        /// <summary>
        /// Yields null when Büroadresse does not hold an int.
        /// </summary>
        private int? GetBüroAdressId() => einstellungen.Büroadresse as int?;

        public string GetLageFromBüroAdresse()
        {
            int? id = GetBüroAdressId();
            // A null id compares false here, so both a missing id and a negative id return null.
            if (id > -1)
            {
                return GetAdresseFrom(id.Value);
            }
            return null;
        }

        private string GetAdresseFrom(int id)
        {
            // The street column name comes from the address data manager. The Ort is appended
            // after a comma only when it is not null, so an address without an Ort yields just the
            // street.
            var sql = $"select {adressDataManager.Strasse}+isnull(', '+ort,'') from gbadresse where id={id}";
            return connector.ExecuteScalar<string>(sql);
        }

        public string GetOrtFrom(int auftragsID)
        {
            var sql = auftragsID == 0 ? GetSelectForBüroOrt() : GetSelectForGemeinde(auftragsID);
            return KorrigiereOrtForNiedersachsen(connector.ExecuteScalar<string>(sql));
        }

        public string GetNameFrom(int auftragsId)
        {
            // Appends "+Abschnitt" when Abschnitt is set, e.g. Nummer "123" with Abschnitt 2 gives
            // "123+2"; otherwise Nummer alone.
            var sql = $@"select GBAuftrag.Nummer+isnull('+'+cast(GBAuftrag.Abschnitt as varchar),'') as Name from GBAuftrag where ID={auftragsId}";
            return connector.ExecuteScalar<string>(sql);
        }

        /// <summary>
        /// Keeps only the text before the first comma and strips "Flecken" and "Stadt ", e.g.
        /// "Stadt Neuheim, Kreis A" becomes "Neuheim"; null or empty input passes through
        /// unchanged.
        /// </summary>
        private static string KorrigiereOrtForNiedersachsen(string ort)
        {
            if (ort?.Length > 0)
                ort = ort.Split(",".ToCharArray(), 2)[0]
                    .Replace("Flecken", string.Empty)
                    .Replace("Stadt ", string.Empty);
            return ort;
        }

        private string GetSelectForGemeinde(int auftragsID)
        {
            // Prefers the GemarkungsGemeinde name and falls back to the Gemarkung name when no
            // Gemeinde is linked; top 1 picks a single row when several Gemarkungen belong to the
            // Auftrag.
            return $@"
				select top 1 coalesce(GBGemarkungsGemeinde.Name, GBGemarkung.Name) Name
				from GBAuftragGemarkung 
				join GBGemarkung ON GBGemarkung.ID=GBAuftragGemarkung.#Gemarkung
				left join GBGemarkungsGemeinde ON GBGemarkungsGemeinde.ID=GBGemarkung.#GemarkungsGemeinde
				where #Auftrag={auftragsID}";
        }

        /// <summary>
        /// A missing office address id becomes -1, so the query looks up ID -1 instead of failing.
        /// </summary>
        private string GetSelectForBüroOrt() => "select ort from GBAdresse where ID=" + GetBüroAdressId().GetValueOrDefault(-1).ToString();
    }
}
