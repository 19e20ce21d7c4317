/*
 * Extends IViewModel with id handling: a settable CurrentId typed as object, New, Delete, reject
 * and next or previous navigation commands, a HasErrors flag, NoLoading, and an
 * OnSaveChangesBeforeLoad callback taking CancelEventArgs.
 */
using System;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Controller;

namespace VELVORA.Core.BL
{
    public interface IIdViewModel : IViewModel
    {
        object CurrentId { get; set; }
        IDefaultCommand DeleteCommand { get; }
        bool HasErrors { get; }
        IDefaultCommand NewCommand { get; }
        bool NoLoading { get; set; }
        Action<System.ComponentModel.CancelEventArgs> OnSaveChangesBeforeLoad { get; set; }
        IDefaultCommand RejectChangesCommand { get; }
        IDefaultCommand NextNavigationCommand { get; }
        IDefaultCommand PrevNavigationCommand { get; }
    }
}
