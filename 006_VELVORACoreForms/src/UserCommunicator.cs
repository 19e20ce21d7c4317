/*
 * Shows modal dialogs to the user: message boxes, single-value prompts built from control
 * providers, and file or folder pickers. Message and prompt methods resolve a parent window
 * through GetOwner, while the file and folder dialogs are shown without one. Question,
 * QuestionCancel, Stop, Warning, Hand, Info and Error all route through ShowMessageBox, and its
 * DialogResult is turned into a bool or nullable bool where needed. The ThrowExceptionForError
 * switch is the only mutable state; it changes how the Error overloads behave.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashForm;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraWaitForm;
using VELVORA.Core.Contracts;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Forms.Behaviors;

namespace VELVORA.Core.Forms
{
	public class UserCommunicator : IUserCommunicator
    {
        /// <summary>
        /// Fixed parent window given at construction; when it is null, GetOwner searches the open
        /// forms again on every call.
        /// </summary>
        private readonly IWin32Window owner;

        public UserCommunicator(IWin32Window owner = null)
        {
            this.owner = owner;
        }

        private IWin32Window GetOwner()
        {
            // Fallback order: the explicit owner, then the first open form that has focus and is
            // neither a wait nor a splash form, then the first form that is merely neither. The
            // result is null when no form qualifies.
            var result = owner
                         ?? Application.OpenForms.OfType<Form>()
                                       .Where(form => IsNotWait(form) && IsNotSplash(form) && HasFocus(form))
                                       .FirstOrDefault()
                         ?? Application.OpenForms.OfType<Form>()
                                       .Where(form => IsNotWait(form) && IsNotSplash(form))
                                       .FirstOrDefault();
            return result;
        }

        private bool HasFocus(Form t)
        {
            return t.Focused || t.ContainsFocus;
        }

        private bool IsNotWait(Form t)
        {
            // Wait dialogs and wait forms are filtered out, so a transient progress window is
            // never picked as a dialog parent.
            return !(t is WaitDialog) && !(t is DemoWaitForm);
        }

        private bool IsNotSplash(Form form)
        {
            return ! (form is SplashScreenLayer) && ! (form is SplashFormBase);
        }


        public bool Question(String title, string message, bool defaultYes = true,
            Dictionary<object, string> buttonCaption = null)
        {
            // The index points into the YesNo dialog results: 0 when defaultYes is true, 1 when it
            // is false.
            var defaultButtonIndex = !defaultYes ? 1 : 0;
            return ShowMessageBox(title, message, MessageBoxIcon.Question,
                messageBoxButtons: MessageBoxButtons.YesNo, 
                defaultButtonIndex: defaultButtonIndex,
                buttonCaptionByDialogResult:buttonCaption) == DialogResult.Yes;
        }

        public bool? QuestionCancel(String title, string message, bool defaultYes = true,
            Dictionary<object, string> buttonCaption = null)
        {
            var defaultButtonIndex = defaultYes ? 0 : 1;
            var result = ShowMessageBox(title, message, MessageBoxIcon.Question,
                messageBoxButtons: MessageBoxButtons.YesNoCancel, 
                defaultButtonIndex: defaultButtonIndex,
                buttonCaptionByDialogResult: buttonCaption);

            // Cancel maps to null and Yes maps to true. Any other result, such as No, maps to
            // false.
            return result == DialogResult.Cancel
                       ? null as bool?
                       : result == DialogResult.Yes;
        }

        public string Input(string title, string text, string eingabe = null, bool force = false, bool password = false)
        {
            // The password flag goes to the text provider, and eingabe becomes the prefilled
            // value; both overloads end in XtraControlBox.
            var provider = new TextEditProvider(password)
                           {
                               Value = eingabe
                           };

            return Input(title, text, provider, force);
        }

        public T Input<T>(String title, string text, IControlProvider<T> provider, bool force = false)
            
        {
            var owner = GetOwner();
            // The window icon is borrowed from the owner's form only when the owner is a Control.
            // A null or non-Control owner yields a null icon.
            var icon = owner is Control ? ((Control)owner).FindForm().Icon : null;
            return XtraControlBox<T>.Show(owner, title, text, provider, icon, force);
        }

        public bool? QuestionChecked(string title, string text, string checkText, bool checkVoreinstellung = false) 
        {
            return CheckControl(title, text, checkText, checkVoreinstellung, MessageBoxIcon.Question, MessageBoxButtons.YesNo);
        }

        public bool? InfoChecked(string title, string text, string checkText, bool checkVoreinstellung = false)
        {
            return CheckControl(title, text, checkText, checkVoreinstellung, MessageBoxIcon.Asterisk);
        }


        /// <summary>
        /// QuestionChecked passes YesNo, while InfoChecked relies on the OKCancel default. The
        /// checkbox starts at checkVoreinstellung.
        /// </summary>
        private bool? CheckControl(string title, string text, string checkText, bool checkVoreinstellung,
            MessageBoxIcon messageIcon, MessageBoxButtons buttons = MessageBoxButtons.OKCancel)
        {
            var owner = GetOwner();
            var icon = XtraMessageHelper.MessageBoxIconToIcon(messageIcon);
            var provider = new CheckEditProvider(false)
                           {
                               Value = checkVoreinstellung,
                               Text = checkText
                           };
            return XtraControlBox<bool?>.Show(owner, title, text, provider, icon, buttons:buttons);
        }

        public void Stop(string title, string message)
        {
            ShowMessageBox(title, message, MessageBoxIcon.Stop);
        }

        public void Warning(string title, string message)
        {
            ShowMessageBox(title, message, MessageBoxIcon.Warning);
        }

        public void Hand(string title, string message)
        {
            ShowMessageBox(title, message, MessageBoxIcon.Hand);
        }

        public void Info(string title, string message)
        {
            ShowMessageBox(title, message, MessageBoxIcon.Asterisk);
        }

        public void Error(string title, string message)
        {
            Error(title, message, null);
        }

        /// <summary>
        /// When true, both Error overloads throw UserCommunicatorException instead of showing
        /// anything. Hand shows the same icon but ignores this flag.
        /// </summary>
        public bool ThrowExceptionForError { get; set; }

        public void Error(string title, string message, Action showDetails)
        {
            if (ThrowExceptionForError)
                throw new UserCommunicatorException(title, message);

            // The details action is handed to ShowMessageBox, which wires it to the form's Click
            // event.
            ShowMessageBox(title, message, MessageBoxIcon.Hand, showDetails);
        }

        /// <summary>
        /// This is the single path for every message box. The button set is converted to an array
        /// of dialog results, and defaultButtonIndex selects an entry of that array.
        /// </summary>
        private DialogResult ShowMessageBox(string title, string message, MessageBoxIcon icon, Action detailsClick = null, MessageBoxButtons messageBoxButtons=MessageBoxButtons.OK, int defaultButtonIndex = 0, Dictionary<object, string> buttonCaptionByDialogResult = null)
        {
            DialogResult[] dialogResult = XtraMessageHelper.MessageBoxButtonsToDialogResults(messageBoxButtons);
            Icon useIcon = XtraMessageHelper.MessageBoxIconToIcon(icon);
            IWin32Window owner = GetOwner();
            using (var xtraMessageBoxForm = new XtraMessageBoxForm())
            {
                new FormTopMost(xtraMessageBoxForm);

                if (detailsClick != null)
                    xtraMessageBoxForm.Click += (_, __) => detailsClick();

                var args = new XtraMessageBoxArgs(owner, message, title, dialogResult, useIcon, defaultButtonIndex)
                           {
                               AllowHtmlText = DefaultBoolean.True

                           };
                // HTML text is enabled, so message strings may contain links; clicking one starts
                // the link target through Process.Start.
                args.HyperlinkClick += (_, ee) => Process.Start(ee.Link);

                if (buttonCaptionByDialogResult != null)
                {
                    // Captions are changed in the Showing handler, when the buttons already exist;
                    // with no dictionary the default captions stay.
                    args.Showing += (_, ee) => SetButtonCaptions(buttonCaptionByDialogResult, ee);
                }

                return xtraMessageBoxForm.ShowMessageBoxDialog(args);
            }
        }

        /// <summary>
        /// A key can be a DialogResult name or a DialogResult value. For example, "No" is parsed to
        /// DialogResult.No, while an unknown name makes Enum.Parse throw. A key of any other type
        /// fails the cast, and a null button is skipped.
        /// </summary>
        private void SetButtonCaptions(Dictionary<object, string> buttonCaption, XtraMessageShowingArgs ee)
        {
            foreach (var pair in buttonCaption)
            {
                DialogResult dialogResult;
                var stringKey = pair.Key as string;
                if (stringKey != null)
                    dialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), stringKey);
                else
                    dialogResult = (DialogResult)pair.Key;

                var button = ee.Buttons[dialogResult];
                if (button!=null)
                    button.Text = pair.Value;
            }
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog is not confirmed with OK.
        /// </summary>
        public string AskForSaveFile(string fileName = null, string filter = null, string title = null, string defaultExt = null, string initialDirectory = null)
        {
            using (var dialog = new SaveFileDialog())

                return GetFileName(dialog, fileName, filter, title, defaultExt, initialDirectory);
        }

        public string AskForOpenFile(string fileName = null, string filter = null, string title = null, string defaultExt = null, string initialDirectory = null)
        {
            using (var dialog = new OpenFileDialog())
                return GetFileName(dialog, fileName, filter, title, defaultExt, initialDirectory);
        }

        public string[] AskForOpenFiles(string fileName = null, string filter = null, string title = null, string defaultExt = null, string initialDirectory = null)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                // GetFileName only detects cancellation here; on success every selected path comes
                // from FileNames, not only the first one.
                return GetFileName(dialog, fileName, filter, title, defaultExt, initialDirectory) == null
                           ? null
                           : dialog.FileNames;
            }
        }

        /// <summary>
        /// Null arguments leave the dialog's own defaults untouched. The dialog is shown without an
        /// owner, and FileName is returned only for DialogResult.OK.
        /// </summary>
        private string GetFileName(FileDialog dialog, string fileName, string filter, string title, string defaultExt, string initialDirectory)
        {
            if (filter != null)
                dialog.Filter = filter;
            if (fileName != null)
                dialog.FileName = fileName;
            if (defaultExt != null)
                dialog.DefaultExt = defaultExt;
            if (title != null)
                dialog.Title = title;
            if (initialDirectory != null)
                dialog.InitialDirectory = initialDirectory;

            if (dialog.ShowDialog() != DialogResult.OK)
                return null;

            return dialog.FileName;
        }

        public bool? WarningWithConfirmation(string title, string text, string checkText) 
        {
            // The checkbox always starts unchecked, with checkText as its caption.
            var provider = new CheckEditProvider(true)
                           {
                               Value = false,
                               Text = checkText
                           };
            var owner = GetOwner();
            var icon = XtraMessageHelper.MessageBoxIconToIcon(MessageBoxIcon.Warning);
            // The warning icon serves both as the window icon and, as a bitmap, as the image
            // passed to the box.
            var image = icon.ToBitmap();
            // Positionally, true fills the force argument, as in Input, and the box uses OK and
            // Cancel buttons.
            return XtraControlBox<bool?>.Show(owner, title, text, provider, icon, true, MessageBoxButtons.OKCancel, image);
        }

        /// <summary>
        /// A null title or start directory keeps the dialog defaults. The selected path is returned
        /// only on OK, otherwise null.
        /// </summary>
        public string AskForDirectory(string title = null, string initialDirectory = null)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (title != null)
                    dialog.Description = title;
                if (initialDirectory !=null)
                    dialog.SelectedPath = initialDirectory;
                return dialog.ShowDialog() == DialogResult.OK
                           ? dialog.SelectedPath
                           : null;
            }

        }
    }
}
