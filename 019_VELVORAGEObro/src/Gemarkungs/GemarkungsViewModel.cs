/*
 * Extends the multi-object view model with two commands that pass work to the controller, one to
 * visualize the selected row and one to import data from the clipboard; the selected row and both
 * commands are notifying properties the view can bind to.
 */
namespace VELVORA.GEObüro.Gemarkungs;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.BL.ViewModel;
using System;

public class GemarkungsViewModel : MultiObjektViewModel
{
    public GemarkungsController GemarkungsController => (GemarkungsController)this.Controller;
    /// <summary>
    /// The setter returns early when the value is equal, so no change notification fires; otherwise
    /// it passes the old and new values along.
    /// </summary>
    public DefaultCommand VisualizeCommand { get => _VisualizeCommand; set { if (Equals(_VisualizeCommand, value)) { return; } var oldValue = VisualizeCommand; _VisualizeCommand = value; OnPropertyChanged(nameof(VisualizeCommand), oldValue, value); } }
    private DefaultCommand _VisualizeCommand;

    public DefaultCommand GGImportCommand { get => _GGImportCommand; set { if (Equals(_GGImportCommand, value)) { return; } var oldValue = GGImportCommand; _GGImportCommand = value; OnPropertyChanged(nameof(GGImportCommand), oldValue, value); } }
    private DefaultCommand _GGImportCommand;

    public object SelectedRow { get => _SelectedRow; set { if (Equals(_SelectedRow, value)) { return; } var oldValue = SelectedRow; _SelectedRow = value; OnPropertyChanged(nameof(SelectedRow), oldValue, value); } }
    private object _SelectedRow;

    public GemarkungsViewModel(GemarkungsController controller, Lazy<VELVORA.Core.Contracts.IUserCommunicator> userCommunicator, VELVORA.GEObüro.Contracts.IGBZugriffsrecht zugriffsrecht, string fkColumnName) : base(controller, userCommunicator, zugriffsrecht, fkColumnName)
    {
        // SelectedRow is read when the command runs, not here, so it uses the current selection,
        // which may be null.
        VisualizeCommand = new DefaultCommand((_) => { controller.Visualize(SelectedRow); });
        GGImportCommand = new DefaultCommand((_) => { controller.ImportGGDataFromClipboard(); });
    }
}
