/*
 * Provides a controller that loads the detail rows of Vor-Ort-Termine for a set of Vorgang IDs,
 * and an executor that decides which grid cell actions run. The executor blocks the status
 * columns. It turns the Ende column into closing Vorgänge through the view model's command and
 * hands every other field and table to the main form.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.VorOrtTermin.Contracts;
using VELVORA.GEObüro.VorOrtTermin.DAL;
using VELVORA.GEObüro.Windows.Forms;
using System;

namespace VELVORA.GEObüro.VorOrtTermin.BL
{
    public class GrenztermineDetailsController : ItemController<VELVORA.GEObüro.DAL.GrenztermineDetailsItem, IGrenztermineDetailsItem, int>
    {
        #region Properties
        public GrenztermineDetailsRepository GrenztermineDetailsRepository { get { return (GrenztermineDetailsRepository)((ItemRepository<IGrenztermineDetailsItem>)Repository).Repository; } }
        #endregion Properties

        #region Construction
        public GrenztermineDetailsController(ItemRepository<IGrenztermineDetailsItem> repository) 
            :base(repository)
        {
        }
        #endregion Construction

        public void Load(int[] vorgangsIds)
        {
            // Delegates to the repository with the IDs, such as those from
            // GrenztermineController.GetVorgangsIds.
            GrenztermineDetailsRepository.Load(vorgangsIds);
        }
    }

    public class GrenzterminExecutor : IExecutor
    {
        private readonly ViewModel.GrenztermineViewModel viewModel;

        public GrenzterminExecutor(Forms.GrenztermineControl grenztermineControl, ViewModel.GrenztermineViewModel viewModel)
        {
            this.viewModel = viewModel;
            EnableReadOnlyGrenztermineStatusColumn();

            void EnableReadOnlyGrenztermineStatusColumn()
            {
                // The previous CanExecuteByValue is captured before it is replaced, so the new
                // delegate calls the old one, not itself, for every column other than Ende.
                Func<string, object, bool> defaultCanExecuteByValue = grenztermineControl.AutoGridColumnInitializer.AutoGridColumnManager.CanExecuteByValue;
                grenztermineControl.AutoGridColumnInitializer.AutoGridColumnManager.CanExecuteByValue = (string name, object value) =>
                {
                    // Ende is actionable only while its cell is empty, so a Termin that already
                    // has an end value cannot be closed again from the grid.
                    if (name == "Ende") { return value == null; }
                    return defaultCanExecuteByValue(name, value);
                };
            }
        }

        public bool ExecuteOnDoubleClick => GEObüroMain.gbform.ExecuteOnDoubleClick;

        public bool CanExecute(string fieldName)
        {
            // At field-name level Ende is always allowed; the per-value check set up in the
            // constructor narrows it to empty cells.
            switch (fieldName)
            {
                case "Status":
                case "BeteiligteStatus":
                    return false;
                case "Ende":
                    return true;
                default:
                    return GEObüroMain.gbform.CanExecute(fieldName);
            }
        }

        public void Execute(string tableName, object id)
        {
            // The two status tables do nothing; Ende ignores the id and runs the close command
            // with a null parameter.
            if (tableName == "GBGrenztermineStatus") return;
            if (tableName == "GBGrenztermineBeteiligteStatus") return;
            else if (tableName == "Ende")
            {
                viewModel.SchließeVorgängeCommand.Execute(null);
                return;
            }
            else
            {
                GEObüroMain.gbform.Execute(tableName, id);
            }
        }
    }
}
