/*
 * Adds import conflict handling to the article repository. The constructor builds an
 * ArtikelKonfliktResolver and then the update and insert conflict managers over this repository.
 * The two internal helpers tell those managers whether a Kurzname occurs more than once in a
 * module and whether the stored article wants updating. Each save clears the choice the resolver
 * has remembered.
 */
using System.Data.OleDb;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Artikelstamm.Conditions;
using VELVORA.GEObüro.Artikelstamm.Konflikte;

namespace VELVORA.GEObüro.Artikelstamm.Models
{
    using Autofac;

    public class ConflictResolvingArtikelstammRepository : ArtikelstammRepository
    {
        #region Felder

        private readonly ArtikelKonfliktResolver artikelKonfliktResolver;
        private readonly ArtikelstammCondition condition;
        private readonly IComponentContext context;

        #endregion

        public ConflictResolvingArtikelstammRepository(IDbConnector connector, ArtikelstammCondition condition,
            IArtikelKonfliktCommunicator artikelKonfliktCommunicator, RechnungsmoduleRepository rechnungsmoduleRepository,
            IComponentContext context)
            : base(connector, condition)
        {
            this.context = context;
            this.condition = condition;
            artikelKonfliktResolver = new ArtikelKonfliktResolver(artikelKonfliktCommunicator, rechnungsmoduleRepository);
            // Resetting VorgehenMerken on each save makes the conflict choice apply to one save
            // only.
            Saving += (sender, e) => artikelKonfliktResolver.VorgehenMerken = false;
            // Loads again after the base constructor's Load, now that the resolver exists.
            Load();

            var updateKonfliktManager = new ArtikelUpdateKonfliktManager(this, artikelKonfliktResolver, this.context);
            new ArtikelInsertKonfliktManager(this, updateKonfliktManager);
        }

        #region Methoden

        internal bool ExistsDuplicateArtikel(IArtikel artikel)
        {
            // Counts rows in the table, the article's own row included once it is attached, so a
            // true duplicate means more than one.
            return GetArtikelFor(artikel.Kurzname, artikel.RechnungsmodulId).Count() > 1;
        }

        /// <summary>
        /// True only when the Kurzname/module pair occurs more than once and the first stored row
        /// (Unchanged or Modified, not Added) has Aktualisieren set. The bool cast throws if that
        /// column is DBNull.
        /// </summary>
        internal bool ShouldUpdateExisting(Artikel artikel)
        {
            var shouldUpdateExisting = false;
            if (ExistsDuplicateArtikel(artikel))
            {
                var existing = GetArtikelFor(artikel.Kurzname, artikel.RechnungsmodulId)
                          .FirstOrDefault(o => o.RowState == System.Data.DataRowState.Unchanged
                                               || o.RowState == System.Data.DataRowState.Modified);
                shouldUpdateExisting = existing != null && (bool) existing["Aktualisieren"];
            }
            return shouldUpdateExisting;
        }
        #endregion
    }
}
