/*
 * Serves Nebenkosten items to the grid view model through the shared ItemController base, backed
 * by one NebenkostenEingebenRepository that it also keeps for its own lookups. It looks up the
 * Abrechnungsart and price for a Nebenkostenart. It also applies a default date and AuftragID to
 * the repository, waiting for the repository's Loaded event when they cannot be applied yet.
 */
using System;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts.Nebenkosten;
using VELVORA.GEObüro.DAL.Nebenkosten;

namespace VELVORA.GEObüro.BL.Nebenkosten
{
    public class NebenkostenEingebenController : ItemController<NebenkostenItem, INebenkostenItem, int>
    {
        private readonly NebenkostenEingebenRepository repository;

        public NebenkostenEingebenController(
            NebenkostenEingebenRepository repository,
            NebenkostenEingebenVerifier verifier,
            Lazy<IReportGenerator> reportGenerator)
            : base(repository, -1, null, reportGenerator)
        {
            this.repository = repository;
            Verifier = verifier;
        }

        public (int? AbrechnungsartID, decimal? Preis) GetAbrechnungsartIdUndPreisFrom(int? nebenkostenartId)
        {
            // A null Nebenkostenart yields (null, null) without querying the repository.
            if (!nebenkostenartId.HasValue) return (null, null);

            var nebenkostenArtDetails = repository.GetAbrechnungsartIdUndPreisFrom(nebenkostenartId.Value);

            return (nebenkostenArtDetails.AbrechnungsartID, nebenkostenArtDetails.Preis);
        }

        public void SetDefaultValues(DateTime date, int auftragID)
            => TrySetDefaultValuesOrDelayUntilRepositoryLoaded(date, auftragID);

        private void TrySetDefaultValuesOrDelayUntilRepositoryLoaded(DateTime date, int auftragID)
        {
            // A true result means the defaults were applied; otherwise they are tried again once
            // when Loaded fires.
            if(repository.SetDefaultValues(date, auftragID)) return;

            void Repository_Loaded(object sender, EventArgs e)
            {
                // Unsubscribing first makes the handler run only once; the result of the retry is
                // not checked.
                repository.Loaded -= Repository_Loaded;
                repository.SetDefaultValues(date, auftragID);
            }

            repository.Loaded -= Repository_Loaded;
            repository.Loaded += Repository_Loaded;
        }
    }
}
