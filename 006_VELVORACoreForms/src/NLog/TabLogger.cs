using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using VELVORA.Core.Extensions;
using VELVORA.Core.NLog;
using NLog;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.NLog;

/// <summary>
/// Reports the selected tab's text as an OpenSubPage analytics event whenever the wrapped control
/// changes selection. Each instance watches one control, and the other two control fields stay
/// null.
/// </summary>
public class TabLogger
{
    public TabLogger(Logger logger, TabbedControlGroup tabbedControlGroup, Func<string> groupName, Func<bool> noLog = null)
    {
        this.groupName = groupName;
        this.tabbedControlGroup = tabbedControlGroup;
        this.logger = logger;
        this.noLog = noLog;

        tabbedControlGroup.SelectedPageChanged += (_, __) => Log();
    }

    public TabLogger(Logger logger, TabControl tabControl, Func<string> groupName, Func<bool> noLog = null)
    {
        this.groupName = groupName;
        this.tabControl = tabControl;
        this.logger = logger;
        this.noLog = noLog;

        tabControl.SelectedIndexChanged += (_, __) => Log();
    }

    public TabLogger(Logger logger, XtraTabControl xtraTabControl, Func<string> groupName, Func<bool> noLog = null)
    {
        this.groupName = groupName;
        this.logger = logger;
        this.noLog = noLog;
        this.xtraTabControl = xtraTabControl;

        xtraTabControl.SelectedPageChanged += (_, __) => Log();
    }

    public void Log()
    {
        // The delegate is evaluated on every change, so a caller can switch or suppress the group
        // later. A null delegate or a null result skips logging.
        var groupName = this.groupName?.Invoke();

        // If groupName not set, do not log
        if (groupName == null)
        {
            return;
        }

        var tabPageText = GetTabPageText();

        // Log only if it's set
        if (tabPageText != null)
        {
            Log(groupName, tabPageText);
        }
    }

    private string GetTabPageText()
    {
        // Only one of the three fields is set per instance, so this yields that control's selected
        // text, or null when it has no tabs.
        return this.tabbedControlGroup?.SelectedTabPage?.Text ??
            this.tabControl?.SelectedTab?.Text ??
            this.xtraTabControl?.SelectedTabPage?.Text;
    }

    private void Log(string groupName, string tabPageText)
    {
        // Checked first so that a suppressed change never updates loggedTabPageText. After
        // suppression ends, the same tab can still be logged.
        if (noLog?.Invoke() == true)
        {
            return;
        }

        // It's not possible to create tab with null text,
        // but control can exist with no tabs
        if (tabPageText == null)
        {
            return;
        }

        // This trick with logging only new text prevents
        // to log on form creation, because none of tabs is selected now.
        // TabPage.Text gets set after form is created
        if (this.loggedTabPageText == tabPageText)
        {
            return;
        }

        this.loggedTabPageText = tabPageText;

        logger.LogBrimetoAnalyticsInfo(groupName, BrimetoAnalyticsEvent.OpenSubPage,
            prop => prop.Page = this.loggedTabPageText);
    }

    private readonly Logger logger;
    private readonly TabbedControlGroup tabbedControlGroup;
    private readonly TabControl tabControl;
    private readonly Func<string> groupName;
    private Func<bool> noLog;
    private XtraTabControl xtraTabControl;
    private string loggedTabPageText;
}
