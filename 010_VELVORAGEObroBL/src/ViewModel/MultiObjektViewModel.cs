/*
 * View model for a selection of several objects identified by an id array. It also reports whether
 * project, summary or detail rows are meant. Loading and deleting both require a non-empty id
 * array. When a foreign-key column name is given, a helper is wired to the controller with this
 * view model as its id source.
 */
#region

using Autofac.Features.AttributeFilters;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using PropertyChanged;
using System;

#endregion

namespace VELVORA.GEObüro.BL.ViewModel;

[AddINotifyPropertyChangedInterface]
public class MultiObjektViewModel : DataRowViewModel<int[]>, IMultiObjektViewModel, IIdSelections
{
    public bool IsProjektAnsichtActive { get; set; }
    public bool IsZusammenfassungsAnsichtActive { get; set; }
    public SelectionType? ForceSelectionMode { get; set; }

    /// <summary>
    /// A forced mode wins. Otherwise project beats summary, and with neither flag set the mode is
    /// detail.
    /// </summary>
    public SelectionType SelectionMode => ForceSelectionMode ?? GetSelectionType();

    public int[] Ids => CurrentId;
    public string FkColumnName { get; }

    public MultiObjektViewModel(
        IDataRowItemController<int[]> controller,
        Lazy<IUserCommunicator> userCommunicator,
        IGBZugriffsrecht zugriffsrecht,
        string fkColumnName = null)
        : base(controller, userCommunicator, zugriffsrecht)
    {
        FkColumnName = fkColumnName;
        if (fkColumnName != null)
        {
            // The Lazy defers access to this view model until the helper reads ids. The helper
            // instance itself is not stored here.
            new SetDefaultValueForColumnOnLoad(controller, fkColumnName,
                new Lazy<IIdSelections>(() => this));
        }
    }

    protected override bool CanLoad(int[] o)
    {
        // Null and empty arrays are rejected before the base check runs.
        if (o == null)
        {
            return false;
        }

        if (o.Length == 0)
        {
            return false;
        }
        return base.CanLoad(o);
    }

    private SelectionType GetSelectionType()
    {
        if (IsProjektAnsichtActive)
        {
            return SelectionType.Projekt;
        }

        return IsZusammenfassungsAnsichtActive ? SelectionType.Zusammenfassung : SelectionType.Detail;
    }

    protected override bool CanDelete(object o)
    {
        // A null CurrentId makes the lifted comparison false, so deletion needs at least one id.
        return base.CanDelete(o) && CurrentId?.Length > 0;
    }

    /// <summary>
    /// Satisfies the interface by exposing the inherited load command.
    /// </summary>
    DefaultCommand<int[]> IMultiObjektViewModel.LoadCommand => base.LoadCommand;
}
