/*
 * Builds SQL that lists each pair of Auftrag and Adresse from the order-address query, narrowed by
 * address conditions and a raw filter expression from the caller. Each read of Select compiles the
 * query again and stores its bindings in Parameters, so Parameters matches the SQL from the last
 * Select read. Selection mode and ids come from the lazily created id selections.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.AuftragAdresse.Dal;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using SqlKata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VELVORA.GEObüro.Adresse.Auftrag
{
    /// <summary>
    /// Zum Selektieren der Adressen die in den Aufträgen, herausgefiltert durch übergebene Expression, vorhanden sind.
    /// </summary>
    public class MasterAdresseAuftragFilteredByAdresseQuery : ISelectQuery, INotifyPropertyChanged
    {
        private readonly GBAuftragAdresseQueryFactory auftragAdresseQueryBuilder;
        private readonly AdresseQueryBuilder adresseQueryBuilder;
        /// <summary>
        /// This is invoked on every Select read, so the filter text is fetched fresh each time and
        /// passed unchanged to WhereRaw.
        /// </summary>
        private readonly Func<string> GetAuftragFilterExpression;
        private readonly Lazy<IIdSelections> idSelections;
        private IEnumerable<object> parameters;

        public event PropertyChangedEventHandler PropertyChanged;

        public MasterAdresseAuftragFilteredByAdresseQuery(GBAuftragAdresseQueryFactory auftragAdresseQueryBuilder, AdresseQueryBuilder adresseQueryBuilder, Func<string> GetAuftragFilterExpression, Lazy<IIdSelections> idSelections)
        {
            this.idSelections = idSelections;
            this.auftragAdresseQueryBuilder = auftragAdresseQueryBuilder;
            this.GetAuftragFilterExpression = GetAuftragFilterExpression;
            this.adresseQueryBuilder = adresseQueryBuilder;
        }

        public SelectionType SelectionMode => idSelections.Value.SelectionMode;

        /// <summary>
        /// Yields null when no id selections were passed to the constructor.
        /// </summary>
        public int[] Ids => idSelections?.Value.Ids;

        public IEnumerable<object> Parameters
        {
            get => parameters;
            private set
            {
                // Equals compares with the type's own equality, or by reference, and skips the
                // event when nothing changed.
                if (Equals(parameters, value))
                    return;
                parameters = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Parameters)));
            }
        }

        public string Select => GetSelect();

        public string TableSelect => null;

        private string GetSelect()
        {
            //Fülle alle Adressen des jeweiligen Auftrags
            Action<Query> asd = q => {
                adresseQueryBuilder.AddWhere(q);
                var where = GetAuftragFilterExpression.Invoke();
                q.WhereRaw(where);
            };

            var ade = auftragAdresseQueryBuilder.CreateQuery(asd);

            //Adressquery für die Where Bedingungen in den Adressfeldern, wie z.B: für alphabetische Index (anhand der Bezeichnung filtern)
            adresseQueryBuilder.AddWhereRecursive(ade);

            // Grouping by order and address merges duplicate pairs from the inner query g, and MAX
            // keeps one Vertreter per pair.
            var result = new Query()
                .Select("#Auftrag", "#Adresse")
                .SelectRaw("MAX([#Adresse#Vertreter]) AS [#Adresse#Vertreter]")
                .From(ade, "g")
                .GroupBy("#Auftrag", "#Adresse")
                .Compile();

            // Set before the SQL is returned, so the bindings match this SQL text.
            Parameters = result.Bindings;

            return result.RawSql;
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
