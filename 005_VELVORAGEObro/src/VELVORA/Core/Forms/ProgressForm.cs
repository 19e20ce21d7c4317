using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Extensions;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Shows the progress of a running action: its name, one bar step per Progressing event (of the
    /// announced ProgressStepCount) and the button of its abort command; it closes when the action
    /// ends.
    /// </summary>
    public class ProgressForm : XtraForm
    {
        private readonly IProgressInfo progressInfo;
        private LabelControl labelControlAction;
        private ProgressBarControl progressBarControl;
        private SimpleButton simpleButtonAbort;

        public ProgressForm(IProgressInfo progressInfo)
        {
            this.progressInfo = progressInfo;
            InitializeComponent();
            labelControlAction.Text = progressInfo.ActionName;
            simpleButtonAbort.AddCommand(progressInfo.AbortCommand);

            progressInfo.BeginProgress += ProgressInfo_BeginProgress;
            progressInfo.Progressing += ProgressInfo_Progressing;
            progressInfo.EndProgress += ProgressInfo_EndProgress;
            FormClosed += (_, __) =>
            {
                progressInfo.BeginProgress -= ProgressInfo_BeginProgress;
                progressInfo.Progressing -= ProgressInfo_Progressing;
                progressInfo.EndProgress -= ProgressInfo_EndProgress;
            };
        }

        private void ProgressInfo_BeginProgress(object sender, EventArgs e)
        {
            SetProgressStartValues();
        }

        /// <summary>
        /// Puts the bar at its start, as BeginProgress does; for a form made while BeginProgress
        /// is being raised, which it no longer receives.
        /// </summary>
        public void SetProgressStartValues()
        {
            progressBarControl.Properties.Maximum = Math.Max(1, progressInfo.ProgressStepCount);
            progressBarControl.Position = 0;
        }

        private void ProgressInfo_Progressing(object sender, EventArgs e)
        {
            // The step count may only be known once the action runs, so it is read on every step.
            progressBarControl.Properties.Maximum = Math.Max(1, progressInfo.ProgressStepCount);
            progressBarControl.Position = Math.Min(progressBarControl.Position + 1, progressBarControl.Properties.Maximum);
            Refresh();
        }

        private void ProgressInfo_EndProgress(object sender, EventArgs e)
        {
            if (Visible)
                Close();
        }

        private void InitializeComponent()
        {
            labelControlAction = new LabelControl();
            progressBarControl = new ProgressBarControl();
            simpleButtonAbort = new SimpleButton();
            SuspendLayout();
            labelControlAction.Name = "labelControlAction";
            labelControlAction.Dock = DockStyle.Top;
            progressBarControl.Name = "progressBarControl";
            progressBarControl.Dock = DockStyle.Top;
            progressBarControl.Properties.Step = 1;
            simpleButtonAbort.Name = "simpleButtonAbort";
            simpleButtonAbort.Text = "Abbrechen";
            simpleButtonAbort.Dock = DockStyle.Bottom;
            Controls.Add(progressBarControl);
            Controls.Add(labelControlAction);
            Controls.Add(simpleButtonAbort);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProgressForm";
            Size = new System.Drawing.Size(400, 130);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
