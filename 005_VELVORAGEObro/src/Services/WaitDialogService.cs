using System;
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Services
{
    /// <summary>
    /// Shows a modal note while a document is edited in another program, so that the change can be
    /// taken into the database afterwards. The note shows Title and Description and closes when
    /// the user closes it or, with document monitoring on, by itself once the file is released
    /// (checked once a second). The owner form is read at each call, as the main form may not
    /// exist when the service is built.
    /// </summary>
    public class WaitDialogService : IWaitDialogService
    {
        private readonly Func<IWin32Window> owner;
        private readonly WaitForFileEditAction waitForFileEditAction;

        public WaitDialogService(Func<IWin32Window> owner, WaitForFileEditAction waitForFileEditAction)
        {
            this.owner = owner;
            this.waitForFileEditAction = waitForFileEditAction ?? throw new ArgumentNullException(nameof(waitForFileEditAction));
        }

        public string Description { get; set; }

        public string Title { get; set; } = "GEObüro";

        public void ShowWaitForm(string fileName)
        {
            using (var form = new Form())
            using (var timer = new Timer { Interval = 1000 })
            {
                form.Text = Title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                form.Padding = new Padding(12);

                var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill };
                layout.Controls.Add(new Label { Text = Description ?? string.Empty, AutoSize = true, MaximumSize = new Size(600, 0) });
                layout.Controls.Add(new Label { Text = fileName ?? string.Empty, AutoSize = true, MaximumSize = new Size(600, 0), Font = new Font(form.Font, FontStyle.Bold) });
                var schließen = new Button { Text = "Schließen", DialogResult = DialogResult.OK, AutoSize = true, Anchor = AnchorStyles.Right };
                layout.Controls.Add(schließen);
                form.Controls.Add(layout);
                form.AcceptButton = schließen;
                form.CancelButton = schließen;

                if (waitForFileEditAction.Überwacht)
                {
                    timer.Tick += (s, e) =>
                    {
                        if (waitForFileEditAction.IsEditFinished(fileName))
                        {
                            timer.Stop();
                            form.DialogResult = DialogResult.OK;
                        }
                    };
                    form.Shown += (s, e) => timer.Start();
                }

                var ownerWindow = owner?.Invoke();
                if (ownerWindow != null)
                    form.ShowDialog(ownerWindow);
                else
                    form.ShowDialog();
            }
        }
    }
}
