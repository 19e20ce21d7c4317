/*
 * Login dialog with username and password fields on the older OK/Cancel form; constructing it logs
 * a logon-open analytics event.
 */
using VELVORA.Core.Extensions;
using VELVORA.Core.NLog;
using NLog;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public partial class LoginForm : OkCancelFormOld
    {
        private static readonly global::NLog.Logger Logger = global::NLog.LogManager.GetCurrentClassLogger();

        public LoginForm()
        {
            InitializeComponent();
            Logger.LogBrimetoAnalyticsInfo(BrimetoAnalyticsGroups.Logon, BrimetoAnalyticsEvent.Open);
        }
    }
}
