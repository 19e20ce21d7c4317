/*
 * Declares a wait-display controller: Show with a caption, a description and an optional splash
 * screen that defaults to null, Hide, IsShown, and parameterless ShowForm and CloseForm events.
 */
using System;

namespace VELVORA.Core.Contracts.Controller
{
    public interface IWaitController : IControllerBase
    {
        event Action ShowForm;
        event Action CloseForm;

        string Caption { get; set; }
        string Description { get; set; }
        bool IsShown { get; }
        void Show(string caption, string description, ISplashScreen splashScreen = null);
        void Hide();
    }
}
