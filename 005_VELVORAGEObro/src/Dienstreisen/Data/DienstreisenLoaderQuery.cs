/*
 * Supplies the SQL pieces an ILoaderQuery needs to load the business-trip list from GBDienstreise:
 * display columns, joins to lookup tables, a company filter and the sort order. The filter is
 * built from the injected company selection on every read of Where.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Dienstreisen.Data
{
    internal class DienstreisenLoaderQuery : ILoaderQuery
    {
        private readonly IFirmaSelection firmaSelection;

        public string TabellenName
        {
            get { return "GBDienstreise"; }
        }

        public string IDName
        {
            get { return "GBDienstreise.ID"; }
        }

        public string SpaltenOhneID
        {
            get
            {
                // Style 104 renders Datum as dd.mm.yyyy, so Name is the date, ' mit ', the vehicle
                // name, ': ' and the Gemarkung name.
                return @"convert(char(10), Datum, 104) + ' mit ' + GBKraftfahrzeug.Name + ': ' + GBGemarkung.Name as [Name],
Datum,
GBDienstreise.Beginn as [Beginn],
GBDienstreise.Ende as [Ende],
GBKraftfahrzeug.Name as [Kraftfahrzeug],
GBGemarkung.Name as [#Gemarkung],
GBReiseart.Name as [#Reiseart],
GBDienstreise.Bemerkung as [Bemerkung] 
";
            }
        }

        public string Joins
        {
            get
            {
                // The inner join drops trips without a matching vehicle, and Where relies on this
                // join for GBKraftfahrzeug.#Firma.
                return @"
JOIN GBKraftfahrzeug ON GBKraftfahrzeug.ID = GBDienstreise.#Kraftfahrzeug
LEFT JOIN GBGemarkung ON GBGemarkung.ID=GBDienstreise.#Gemarkung
LEFT JOIN GBInstrument ON GBInstrument.ID=GBDienstreise.#Instrument
LEFT JOIN GBReiseart ON GBReiseart.ID=GBDienstreise.#Reiseart
LEFT JOIN GBBegründung ON GBBegründung.ID=GBDienstreise.#Begründung
LEFT JOIN GBAuftrag ON GBAuftrag.ID=GBDienstreise.#Auftrag
LEFT JOIN GBFachamtskennnummer ON GBFachamtskennnummer.ID=GBDienstreise.#Fachamtskennnummer
";
            }
        }

        public string Where
        {
            get
            {
                // No selected company becomes -1, which makes the first condition true and lists
                // every trip. Otherwise a trip is listed when any of its staff or its vehicle
                // belongs to the company.
                var firmaId = firmaSelection.FirmaId ?? -1;
                return string.Format(
@"({0} = -1) OR Exists(
SELECT GBDienstreiseMitarbeiter.ID 
FROM GBDienstreiseMitarbeiter 
join GBMitarbeiter on #Mitarbeiter=GBMitarbeiter.ID 
WHERE GBMitarbeiter.#Firma={1} AND #Dienstreise=GBDienstreise.ID 
) 
OR GBKraftfahrzeug.#Firma = {2}",
                    firmaId, firmaId, firmaId
               );
            }
        }

        public string Order
        {
            get { return "Datum DESC, Beginn ASC"; }
        }

        public DienstreisenLoaderQuery(IFirmaSelection firmaSelection)
        {
            this.firmaSelection = firmaSelection;
        }
    }
}
