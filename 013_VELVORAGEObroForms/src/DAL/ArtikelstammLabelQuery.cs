using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
    /// <summary>
    /// The select of a favourites list; Id is its label, null the list without a label.
    /// </summary>
    public interface IArtikelstammLabelQuery : ISelectQuery, IIdSupporting
    {
    }

    /// <summary>
    /// Selects the articles of one favourites list in their stored order, with the invoice module
    /// and GUID of each article; only articles of licensed invoice modules are listed.
    /// </summary>
    public class ArtikelstammLabelQuery : IArtikelstammLabelQuery
    {
        private readonly IEnumerable<string> lizensierteKlassennamen;

        public ArtikelstammLabelQuery(IEnumerable<string> lizensierteKlassennamen)
        {
            this.lizensierteKlassennamen = lizensierteKlassennamen;
        }

        public object Id { get; set; }

        /// <summary>
        /// The label id (when there is one), then the class names, in the order of their ?.
        /// </summary>
        public IEnumerable<object> Parameters => (Id is int labelId ? new object[] { labelId } : new object[0]).Concat(lizensierteKlassennamen);

        public string Select => $@"
SELECT l.*, a.#Rechnungsmodul, a.GUID
FROM GBArtikelstammArtikelLabel l
JOIN GBArtikelstamm a ON a.ID = l.#Artikelstamm
JOIN GBRechnungsmodul r ON r.ID = a.#Rechnungsmodul
WHERE {(Id is int ? "l.#ArtikelLabel = ?" : "l.#ArtikelLabel IS NULL")}
AND r._Klassenname IN ({(lizensierteKlassennamen.Any() ? string.Join(",", lizensierteKlassennamen.Select(_ => "?")) : "NULL")})
ORDER BY l.Sort";

        public string TableSelect => "SELECT * FROM GBArtikelstammArtikelLabel";
    }
}
