/*
 * Item controller for Mitarbeitergruppe records over a MitarbeitergruppeRepository. It keeps that
 * repository to read the count of new Stundensatz rows, and it opens GBStundensatz through the
 * injected IExecutor.
 */
using System;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.IO;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;


namespace VELVORA.GEObüro.BL
{
    public class MitarbeitergruppeController : ItemController<MitarbeitergruppeItem, IMitarbeitergruppeItem, int>
    {
        private readonly IExecutor executor;
        private readonly MitarbeitergruppeRepository repository;
        
        public MitarbeitergruppeController(Lazy<IReportGenerator> reportGenerator, MitarbeitergruppeRepository repository, IExecutor executor)   
            : base(repository)
        {
            // The Lazy is passed on as it is, so the report generator is created only when its
            // Value is first read.
            ReportGenerator = reportGenerator;
            this.repository = repository;
            this.executor = executor;
        }

        public bool HasNewMitarbeitergruppeStundensatzRows()
        {
            // True only for a positive count; zero or a negative count means no new rows.
            return repository.NewMitarbeitergruppeStundensatzRows > 0;
        }

        public void ShowStundensatz()
        {
            executor.Execute("GBStundensatz", null);
        }
    }
}
