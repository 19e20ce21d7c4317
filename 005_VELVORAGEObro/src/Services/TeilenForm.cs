/*
 * A sharing dialog built in code around a TeilenViewModel. The memo writes Message and the
 * recipient editor writes UserId into the view model. The buttons run its share, share-as-task and
 * copy-link commands. RefreshState copies the three commands' CanExecute and ShareText back onto
 * the buttons. It runs on Load, after a copy, and whenever a command's CanExecuteChanged or the
 * view model's PropertyChanged fires. Those subscriptions are removed on FormClosed, so the view
 * model keeps no handlers of a closed form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.BL.ViewModel;

namespace VELVORA.GEObüro.Services
{
    /// <summary>
    /// The "Teilen" dialog (TeilenService): the recipient (a GEObüro user, chosen in the users'
    /// editor that the repository item adapter builds), the message (memoEdit1, which the
    /// service gives text modules), and the actions of the TeilenViewModel: send as message,
    /// send as task, copy the link. Sending closes the dialog. No part held the form, so it is
    /// written in plain Windows Forms around the program's editor wrapper.
    /// </summary>
    public class TeilenForm : XtraForm
    {
        private readonly TeilenViewModel viewModel;
        /// <summary>
        /// Its EditValue becomes the view model's UserId through ToUserId.
        /// </summary>
        private readonly EditorWrapperControl benutzer = new EditorWrapperControl { Width = 300, TabellenName = "GBBenutzer" };
        private readonly Button teilen = new Button { Text = "Teilen", AutoSize = true };
        private readonly Button alsAufgabe = new Button { Text = "Als Aufgabe teilen", AutoSize = true };
        /// <summary>
        /// Gets no text here; RefreshState sets it from ShareText.
        /// </summary>
        private readonly Button linkKopieren = new Button { AutoSize = true };
        private readonly Button schließen = new Button { Text = "Schließen", AutoSize = true, DialogResult = DialogResult.Cancel };

        /// <summary>
        /// The message text.
        /// </summary>
        public readonly MemoEdit memoEdit1 = new MemoEdit { Dock = DockStyle.Fill };

        public TeilenForm(TeilenViewModel viewModel, IRepositoryItemAdapter adapter, IExecutor executor, string startMessage)
        {
            this.viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

            // For example, a startMessage of "Plan" gives "Teilen: Plan", while null or empty
            // gives "Teilen".
            Text = string.IsNullOrEmpty(startMessage) ? "Teilen" : $"Teilen: {startMessage}";
            Size = new Size(520, 360);
            MinimizeBox = false;

            benutzer.ResolveName = "GBBenutzer";
            if (adapter != null)
                benutzer.Attach(adapter, executor);

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(6) };
            top.Controls.Add(new Label { Text = "Empfänger:", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            top.Controls.Add(benutzer);
            // With right-to-left flow the first added control sits rightmost, so Schließen is on
            // the right and the copy-link button on the left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            buttons.Controls.AddRange(new Control[] { schließen, teilen, alsAufgabe, linkKopieren });
            var message = new Panel { Dock = DockStyle.Fill, Padding = new Padding(6) };
            message.Controls.Add(memoEdit1);
            // The Fill panel is added first. Windows Forms docks the last-added control first, so
            // the top and bottom panels take their edges and the message fills what is left.
            Controls.Add(message);
            Controls.Add(top);
            Controls.Add(buttons);
            CancelButton = schließen;

            // The memo is filled before TextChanged is hooked, so this initial value is not
            // written back.
            memoEdit1.Text = viewModel.Message;
            memoEdit1.TextChanged += (s, e) => viewModel.Message = memoEdit1.Text;
            benutzer.EditValueChanged += (s, e) =>
            {
                viewModel.UserId = ToUserId(benutzer.EditValue);
                // The view model's commands depend on the recipient.
                viewModel.ShareCommand.RaiseCanExecuteChanged();
                viewModel.ShareAsTaskCommand.RaiseCanExecuteChanged();
            };

            // Both share buttons close the dialog through Senden, and the copy-link button leaves
            // it open.
            teilen.Click += (s, e) => Senden(viewModel.ShareCommand);
            alsAufgabe.Click += (s, e) => Senden(viewModel.ShareAsTaskCommand);
            linkKopieren.Click += (s, e) =>
            {
                viewModel.CopyShareLinkToClipboardCommand.Execute(null);
                // Refreshes so the button's text and enabled state follow the view model after the
                // copy.
                RefreshState();
            };
            viewModel.ShareCommand.CanExecuteChanged += OnCanExecuteChanged;
            viewModel.ShareAsTaskCommand.CanExecuteChanged += OnCanExecuteChanged;
            viewModel.CopyShareLinkToClipboardCommand.CanExecuteChanged += OnCanExecuteChanged;
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
            FormClosed += (s, e) =>
            {
                viewModel.ShareCommand.CanExecuteChanged -= OnCanExecuteChanged;
                viewModel.ShareAsTaskCommand.CanExecuteChanged -= OnCanExecuteChanged;
                viewModel.CopyShareLinkToClipboardCommand.CanExecuteChanged -= OnCanExecuteChanged;
                viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            };
            // Gives the buttons their first state and the copy-link button its text before the
            // form is shown.
            Load += (s, e) => RefreshState();
        }

        /// <summary>
        /// Checks CanExecute again and returns without closing when the command can't run.
        /// Otherwise it executes the command, sets DialogResult to OK and closes.
        /// </summary>
        private void Senden(VELVORA.Core.Commands.DefaultCommand command)
        {
            if (!command.CanExecute(null))
                return;
            command.Execute(null);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Returns null for null, DBNull, or a value Convert can't read as an int. For example, a
        /// boxed 5 or the string "5" gives 5, while "abc" (FormatException) or a non-convertible
        /// object (InvalidCastException) gives null.
        /// </summary>
        private static int? ToUserId(object value)
        {
            if (value == null || value == DBNull.Value)
                return null;
            try
            {
                return Convert.ToInt32(value);
            }
            catch (FormatException)
            {
                return null;
            }
            catch (InvalidCastException)
            {
                return null;
            }
        }

        private void OnCanExecuteChanged(object sender, EventArgs e) => RefreshState();

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) => RefreshState();

        private void RefreshState()
        {
            teilen.Enabled = viewModel.ShareCommand.CanExecute(null);
            alsAufgabe.Enabled = viewModel.ShareAsTaskCommand.CanExecute(null);
            linkKopieren.Enabled = viewModel.CopyShareLinkToClipboardCommand.CanExecute(null);
            linkKopieren.Text = viewModel.ShareText;
        }
    }
}
