/*
 * Keeps the focused grid row's name in the shared ZusätzlicheDatenPolicy, so the policy's
 * Standardwert rule follows the grid focus. The setter skips values equal by ordinal compare,
 * writes the policy and raises a change with the old and new value. Load resets the name to null
 * after the base load.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ViewModels;
using System;
using VELVORA.GEObüro.ZusätzlicheAuftragsDaten;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.ZusätzlicheAuftragsDatenController
{
    public class ZusätzlicheDatenViewModel : GridViewModel
    {
        private ZusätzlicheDatenPolicy policy;

        public string FocusedRowName
        {
            get => policy.FocusedRowName;
            set
            {
                if (string.Equals(FocusedRowName, value, StringComparison.Ordinal)) { return; }
                var previousValue = FocusedRowName;
                policy.FocusedRowName = value;
                OnPropertyChanged(nameof(FocusedRowName), previousValue, FocusedRowName);
            }
        }

        public ZusätzlicheDatenViewModel(ZusätzlichedatenController controller,
            ZusätzlicheDatenPolicy policy, IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator, IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController, IFirmaSelection firma = null)
            : base(controller, mergeService,
                 userCommunicator, zugriffsrecht,
                 waitController, firma)
        {

            this.policy = policy;
        }

        protected override void Load()
        {
            base.Load();
            // After a reload no row keeps Standardwert editing through an old focus until the name
            // is set again.
            FocusedRowName = null;
        }
    }
}
