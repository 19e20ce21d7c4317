using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// A small window showing the progress of a long search or run: a bar (running without end where NeverEnding
    /// is set), a status text and a button that sets Abort. The caller keeps working and looks at Abort.
    /// </summary>
    public class ProgressFormEx : Form
    {
        private readonly ProgressBar progressBar;
        private readonly Label statusLabel;

        public ProgressFormEx(Form owner)
        {
            Owner = owner;
            Text = "Bitte warten...";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ControlBox = false;
            ClientSize = new Size(360, 96);

            statusLabel = new Label { Location = new Point(12, 10), Size = new Size(336, 20), AutoEllipsis = true };
            progressBar = new ProgressBar { Location = new Point(12, 34), Size = new Size(336, 18), Style = ProgressBarStyle.Continuous };
            Button abbrechen = new Button { Text = "Abbrechen", Location = new Point(273, 62), Size = new Size(75, 24) };
            abbrechen.Click += (_, __) => Abort = true;
            Controls.AddRange(new Control[] { statusLabel, progressBar, abbrechen });
        }

        /// <summary>
        /// Set once the user asked to stop.
        /// </summary>
        public bool Abort { get; private set; }

        /// <summary>
        /// The bar runs without end instead of showing steps.
        /// </summary>
        public bool NeverEnding
        {
            get => progressBar.Style == ProgressBarStyle.Marquee;
            set => progressBar.Style = value ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
        }

        public string StatusText
        {
            get => statusLabel.Text;
            set
            {
                statusLabel.Text = value;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// One step on (the bar starts again after its last step) and lets the window handle its input.
        /// </summary>
        public void PerformStep()
        {
            if (!NeverEnding)
            {
                if (progressBar.Value >= progressBar.Maximum)
                    progressBar.Value = progressBar.Minimum;
                progressBar.PerformStep();
            }
            Application.DoEvents();
        }
    }
}
