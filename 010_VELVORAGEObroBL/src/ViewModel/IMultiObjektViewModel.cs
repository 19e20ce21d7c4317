using VELVORA.Core.Commands;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.BL.ViewModel
{
    /// <summary>
    /// Adds two independently settable view flags and a load command to the id selection members
    /// from IIdSelections.
    /// </summary>
    public interface IMultiObjektViewModel : IIdSelections
    {
        /// <summary>
        /// Gibt an, ob die Projektansicht aktiv ist.
        /// </summary>
        bool IsProjektAnsichtActive { set; get; }

        /// <summary>
        /// Gibt an, ob die Zusammenfassungsansicht aktiv ist.
        /// </summary>
        bool IsZusammenfassungsAnsichtActive { set; get; }

        /// <summary>
        /// Takes the object ids as an int array, so callers pass the ids to load as the command
        /// parameter.
        /// </summary>
        DefaultCommand<int[]> LoadCommand { get; }
    }
}
