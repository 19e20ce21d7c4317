/*
 * Builds the task list query with SqlKata, selecting all task columns plus the Bearbeiter's colour
 * as BenutzerFarbe, optionally limited to the selected firm and to one user. The SQL is compiled
 * again on each read of Select, which also replaces Parameters, so Select has to be read before
 * Parameters.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using SqlKata;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Aufgaben.Dal
{
    public class AufgabenQuery : ISelectQuery, IIdSupporting
    {
        private readonly IFirmaSelection firma;
        /// <summary>
        /// Invoked on each Select read; a null delegate or a null result adds no user filter.
        /// </summary>
        private readonly Func<int?> userId;

        public AufgabenQuery(IFirmaSelection firma, Func<int?> userId)
        {
            this.userId = userId;
            this.firma = firma;
        }

        public IEnumerable<object> Parameters { get; private set; }


        public string Select
        {
            get
            {
                var query = CreateQuery();
                AddWhereFirma(query);
                AddWhereBenutzer(query);
                // Parameters takes the bindings of this compilation, in the order of the
                // placeholders in RawSql.
                var compiled = query.Compile(true);
                Parameters = compiled.Bindings;

                return compiled.RawSql;
            }
        }

        private Query CreateQuery()
        {
            return new Query()
                .Select("GBAufgabe.*")
                .Select("GBBenutzer.Farbe AS BenutzerFarbe")
                .From("GBAufgabe")
                .LeftJoin("GBAufgabenGruppe", "GBAufgabenGruppe.ID", "#AufgabenGruppe")
                .LeftJoin("GBBenutzer", "GBBenutzer.ID", "#Benutzer#Bearbeiter");
        }

        private void AddWhereFirma(Query query)
        {
            if (firma.FirmaId.HasValue)
            {
                // The nested where keeps the OR inside parentheses, matching rows of the chosen
                // firm or rows with no firm, and this is ANDed with the user filter.
                query.Where((q) => q.Where("GBAufgabe.#Firma", firma.FirmaId).OrWhereNull("GBAufgabe.#Firma"));
            }
        }

        private void AddWhereBenutzer(Query query)
        {
            var userId = this.userId?.Invoke();
            if (userId.HasValue)
            {
                // Filtering on the left-joined GBBenutzer.ID drops tasks without a Bearbeiter,
                // because their joined ID is NULL.
                query.Where("GBBenutzer.ID", userId);
            }
        }

        public string TableSelect { get { return "SELECT * FROM GBAufgabe"; } }

        public object Id { get; set; }
    }
}
