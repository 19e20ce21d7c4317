/*
 * Lets a read-only ButtonEdit show HTML-formatted text while still letting the user select and
 * copy its plain text. At rest the editor has no buttons, HTML drawing is on and TextEditStyle is
 * DisableTextEditor. A mouse click switches to plain-text mode: the HTML text is saved in Tag,
 * turned into plain text through a hidden LabelControl, and the style becomes Standard. Leaving
 * the editor puts back the saved text and the HTML style and reattaches the click handler. The
 * click handler is detached while in plain mode, so later clicks do not convert the text a second
 * time.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Behaviors
{
    public class ButtonEditDrawHtmlWithSelection
    {
        private readonly ButtonEdit buttonEdit;
        /// <summary>
        /// This label is never added to a form; it only turns HTML markup into PlainText.
        /// </summary>
        private LabelControl labelControlForPlainText = new LabelControl();

        public ButtonEditDrawHtmlWithSelection(ButtonEdit editorButton)
        {
            this.buttonEdit = editorButton;
            InitButtonEdit();
            InitLabelControlForPlainText();
            ActivateHtmlAnzeige();
        }

        private void ActivateHtmlAnzeige()
        {
            ActivateHtmlDrawForButtonEdit();
            SubscribeForPlainText();
            SubscribeForRestoreText();
        }

        private void InitLabelControlForPlainText()
        {
            labelControlForPlainText.AllowHtmlString = true;
        }

        private void InitButtonEdit()
        {
            this.buttonEdit.ReadOnly = true;
            this.buttonEdit.Properties.Buttons.Clear();
            this.buttonEdit.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
        }

        private void SubscribeForRestoreText()
        {
            buttonEdit.Leave += ButtonEdit_Leave;
        }

        private void ButtonEdit_Leave(object sender, EventArgs e)
        {
            // Still in HTML mode means no switch has happened since the last restore, so there is
            // nothing to undo.
            if (buttonEdit.Properties.TextEditStyle == TextEditStyles.DisableTextEditor) return;

            ActivateHtmlDrawForButtonEdit();
            RestoreStammdatenInfo();
            SubscribeForPlainText();
        }

        private void RestoreStammdatenInfo()
        {
            // Tag holds the HTML text saved by SetPlainTextToButtonEdit; if nothing was saved, the
            // current text stays.
            var storedText = buttonEdit.Tag as string;
            if (storedText != null)
            {
                buttonEdit.Text = storedText;
            }
        }

        private void SwitchToPlainTextMode()
        {
            UnsubscribeFromButtonEditRestore();

            SetPlainTextToButtonEdit();

            DeactivateHtmlForButtonEdit();
        }

        private void ActivateHtmlDrawForButtonEdit()
        {
            this.buttonEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
        }

        private void DeactivateHtmlForButtonEdit()
        {
            this.buttonEdit.Properties.TextEditStyle = TextEditStyles.Standard;
        }

        private void SetPlainTextToButtonEdit()
        {
            var text = this.buttonEdit.Text;

            buttonEdit.Tag = text;

            labelControlForPlainText.Text = text;

            // If the markup yields an empty plain text, the editor keeps its original text instead
            // of going blank.
            if (!string.IsNullOrEmpty(labelControlForPlainText.PlainText))
            {
                buttonEdit.Text = labelControlForPlainText.PlainText;
            }
        }

        private void SubscribeForPlainText()
        {
            // Detaching first keeps the handler from being attached twice; removing a handler that
            // is not attached does nothing.
            UnsubscribeFromButtonEditRestore();

            buttonEdit.MouseClick += ButtonEdit_MouseClick;
        }

        private void ButtonEdit_MouseClick(object sender, MouseEventArgs e)
        {
            SwitchToPlainTextMode();

            // Focus, selection and the menu are deferred with BeginInvoke so they run after the
            // style change and the current mouse event have been processed.
            buttonEdit.BeginInvoke((Action)(() =>
            {
                buttonEdit.Focus();
            }));

            if (e.Button == MouseButtons.Right)
            {
                buttonEdit.BeginInvoke((Action)(() =>
                {
                    buttonEdit.SelectAll();
                }));

                buttonEdit.BeginInvoke((Action)(() =>
                {
                    var instance = buttonEdit;
                    // Calls the non-public TextEdit.UpdateMenu through reflection to build the
                    // context menu, then shows it at the click position relative to the editor.
                    MethodInfo methodInfo = typeof(TextEdit).GetMethod("UpdateMenu", BindingFlags.NonPublic | BindingFlags.Instance);
                    methodInfo.Invoke(buttonEdit, null);

                    var position = new Point(e.X, e.Y);

                    MenuManagerHelper.ShowMenu(((IDXMenuSupport)instance).Menu, buttonEdit.LookAndFeel, buttonEdit.MenuManager, buttonEdit, position);
                }));
            }
        }

        private void UnsubscribeFromButtonEditRestore()
        {
            this.buttonEdit.MouseClick -= ButtonEdit_MouseClick;
        }
    }
}
