/*
 * Runs the extra-data save by handing the repository and verifier to DefaultController. OnSaving,
 * after the base hook, has the repository add or remove table columns and then set the new order
 * of the user fields, returning false whatever the base hook returned.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Dal;
using System;

namespace VELVORA.GEObüro.ZusätzlicheAuftragsDaten
{
    public class ZusätzlichedatenController : DefaultController
    {
        public ZusätzlichedatenController(ZusätzlicheDatenRepository repository, ZusätzlicheDatenVerifier verifier, Lazy<IReportGenerator> reportGenerator = null)
            : base(repository, reportGenerator)
        {
            base.Verifier = verifier;
        }

        private ZusätzlicheDatenRepository ZusätzlichedatenRepository => (ZusätzlicheDatenRepository)Repository;

        protected override bool OnSaving()
        {
            base.OnSaving();

            ZusätzlichedatenRepository.AddOrRemoveColumnsFromTable();
            ZusätzlichedatenRepository.SetNewUserdatenOrder();
            return false;
        }
    }
}
