/*
 * Declares closing a view by name, returning bool?, and a ViewClosed event with a string argument.
 */
using System;

namespace VELVORA.Core.Contracts.Views
{
    public interface IViewService
    {
        event Action<string> ViewClosed;

        bool? CloseView(string name);
    }
}
