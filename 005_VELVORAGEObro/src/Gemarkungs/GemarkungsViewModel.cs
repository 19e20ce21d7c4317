/*
 * Gives the view the Gemarkung list's two commands and its selected row, and hooks into saving so
 * that edits can be pushed to sub-sections. Both commands call the GemarkungsController passed to
 * the constructor. On save, if exactly one Auftrag is selected and it has sections, the controller
 * merges first, using a yes/no/cancel question. Cancelling skips the base save, while yes or no
 * both go on to it.
 */
using System;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Gemarkungs
{
    public class GemarkungsViewModel : MultiObjektViewModel
    {
        DefaultCommand visualizeCommand;
        DefaultCommand ggImportCommand;
        object selectedRow;

        public DefaultCommand VisualizeCommand
        {
            get { return visualizeCommand; }
            set
            {
                // Each setter returns early on an equal value, so no change notification fires,
                // and otherwise passes both the old and the new value to OnPropertyChanged.
                if (Equals(visualizeCommand, value))
                {
                    return;
                }

                var oldObject = VisualizeCommand;
                visualizeCommand = value;
                var newObject = VisualizeCommand;
                OnPropertyChanged(nameof(VisualizeCommand), oldObject, newObject);
            }
        }

        public DefaultCommand GGImportCommand
        {
            get { return ggImportCommand; }
            set
            {
                if (Equals(ggImportCommand, value))
                {
                    return;
                }

                var oldObject = GGImportCommand;
                ggImportCommand = value;
                var newObject = GGImportCommand;
                OnPropertyChanged(nameof(GGImportCommand), oldObject, newObject);
            }
        }

        public object SelectedRow
        {
            get { return selectedRow; }
            set
            {
                if (Equals(selectedRow, value))
                {
                    return;
                }

                var oldObject = SelectedRow;
                selectedRow = value;
                var newObject = SelectedRow;
                OnPropertyChanged(nameof(SelectedRow), oldObject, newObject);
            }
        }

        public GemarkungsController GemarkungsController => (GemarkungsController)Controller;

        public GemarkungsViewModel(GemarkungsController controller, Lazy<IUserCommunicator> userCommunicator, IGBZugriffsrecht zugriffsrecht, string fkColumnName) : base(controller, userCommunicator, zugriffsrecht, fkColumnName)
        {
            // The lambda reads SelectedRow when the command runs, not when it is created.
            VisualizeCommand = new DefaultCommand(_ => controller.Visualize(SelectedRow));
            GGImportCommand = new DefaultCommand(_ => controller.ImportGGDataFromClipboard());
        }

        protected override void SaveController(object o)
        {
            // With none or several Auftrag ids selected, the merge is skipped and only the base
            // save runs.
            if (IsOnlyOneAuftragSelected())
            {
                var auftragId = Ids[0];
                if (ExistsAbschnitteFor(auftragId))
                {
                    try
                    {
                        MergeChangesToAbschnitte(auftragId);
                    }
                    catch (CancelException)
                    {
                        // Returning here skips base.SaveController, so a cancelled question saves
                        // nothing at all.
                        return;
                    }
                }
            }

            // Reached when there is nothing to merge, or after the user answered yes or no.
            base.SaveController(o);
        }

        bool IsOnlyOneAuftragSelected()
        {
            return Ids.Length == 1;
        }

        bool ExistsAbschnitteFor(int auftragId)
        {
            return GemarkungsController.ExistsAbschnitteFor(auftragId);
        }

        void MergeChangesToAbschnitte(int auftragId)
        {
            GemarkungsController.MergeChangesToAbschnitte(auftragId, AskUserForMergeChanges);
        }

        bool? AskUserForMergeChanges()
        {
            // A null answer means cancel; the repository then throws CancelException, which
            // SaveController catches.
            return userCommunicator.Value.QuestionCancel("Flurstücksänderungen", "Sollen identische Flurstücksdaten auch in den untergeordneten Abschnitten geändert werden?", true, null);
        }
    }
}
