/*
 * Refreshes the UI by letting WinForms process pending window messages through
 * Application.DoEvents.
 */
#region

using System.Windows.Forms;
using VELVORA.Core.Contracts.Services;

#endregion

namespace VELVORA.Core.Forms.Services;

public class ApplicationService : IApplicationService
{
    public void RefreshUI()
    {
        Application.DoEvents();
    }
}
