/*
 * Supplies the SELECT for artikel rows, each joined with the class name and name of its
 * Rechnungsmodul, and lets an ICondition add the WHERE part; it gives no parameters and no table
 * select.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
    class ArtikelstammQuery : ISelectQuery
    {
        private readonly ICondition condition;

        /// <summary>
        /// The left outer join keeps artikel without a matching module; for them _Klassenname and
        /// ModulName come back null.
        /// </summary>
        private const string selectArtikel = @"
			SELECT GBArtikelstamm.[ID]
						,GBArtikelstamm.[#Rechnungsmodul]
						,GBArtikelstamm.[Kurzname]
						,GBArtikelstamm.[Name]
						,GBArtikelstamm.[Format]
						,GBArtikelstamm.[Einzelpreis]
						,GBArtikelstamm.[Einkaufspreis]
						,GBArtikelstamm.[Einheit]
						,GBArtikelstamm.[#UnitCode#ERechnungsEinheit]
						,GBArtikelstamm.[Umsatzsteuer]
						,GBArtikelstamm.[Konfig]
						,GBArtikelstamm.[Paragraph]
						,GBArtikelstamm.[GUID]
						,GBArtikelstamm.[#Erlöskonto]
						,GBArtikelstamm.[Farbe]
						,GBArtikelstamm.[_Änderungsdatum]
						,GBArtikelstamm.[_Benutzeränderung]
						,GBArtikelstamm.[Icon]
						,GBArtikelstamm.[aktualisieren]						
						,GBRechnungsmodul._Klassenname 
						,GBRechnungsmodul.Name as ModulName
			from GBArtikelstamm
			left outer join GBRechnungsmodul on GBRechnungsmodul.ID = GBArtikelstamm.#Rechnungsmodul
			";

        /// <summary>
        /// Always null, so the query carries no bound parameters.
        /// </summary>
        public IEnumerable<object> Parameters
        {
            get
            {
                return null;
            }
        }

        public string Select
        {
            get
            {
                // Built anew on each read, so a condition changed after construction shows up in
                // the next Select.
                return condition.AddWhereTo(selectArtikel);
            }
        }

        public string TableSelect
        {
            get
            {
                return null;
            }
        }

        public ArtikelstammQuery(ICondition condition)
        {
            this.condition = condition;
        }
    }
}
