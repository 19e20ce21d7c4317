/*
 * Adds an eye button to a ButtonEdit that toggles whether its text is masked. The constructor
 * loads the two icons, creates the button with the hide icon, appends it to the edit's buttons and
 * listens for button clicks. The button's current icon is the only state. A click on the eye
 * button reads that icon, then swaps both the icon and the mask, so the two always change
 * together.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using System.Drawing;
using DevExpress.Images;

namespace VELVORA.Core.Forms.Initializer
{
    public class ButtonEditPasswordShowHideInitializer
    {
        private Image showImage;
        private Image hideImage;

        /// <summary>
        /// Holds the one button this initializer created; the click handler matches clicks against
        /// this exact instance, so other buttons on the edit are ignored.
        /// </summary>
        public EditorButton showHideButton;
        private readonly ButtonEdit edit;

        public ButtonEditPasswordShowHideInitializer(ButtonEdit edit)
        {
            this.edit = edit;
            showImage = ImageResourceCache.Default.GetImage("images/actions/show_16x16.png");
            hideImage = ImageResourceCache.Default.GetImage("images/actions/hide_16x16.png");

            showHideButton = CreateShowHideButton();

            AddShowHideButton(edit);

            AddEditShowHideEvent(edit);
        }

        private EditorButton CreateShowHideButton()
        {
            EditorButton button = new EditorButton(ButtonPredefines.Glyph);
            // The button starts with the hide icon, which the toggle reads as masked, so the first
            // click reveals the text.
            SetButtonImage(button, hideImage);
            return button;
        }

        private void AddEditShowHideEvent(ButtonEdit edit)
        {
            // Only clicks on the eye button toggle the mask.
            edit.ButtonClick += ShowHideButton_Click;
        }

        private void AddShowHideButton(ButtonEdit edit)
        {
            AddButtonTo(edit, showHideButton);
        }

        private void AddButtonTo(ButtonEdit edit, EditorButton button)
        {
            edit.Properties.Buttons.Add(button);
        }

        private void ShowHideButton_Click(object sender, ButtonPressedEventArgs e)
        {
            EditorButton clickedButton = e.Button;
            if (clickedButton == showHideButton && sender is ButtonEdit b)
            {
                ChangeShowHideButtonState(b);
            }
        }

        private void ChangeShowHideButtonState(ButtonEdit edit)
        {
            // The icon decides the next state. The show icon means the text is currently shown, so
            // the call below masks it again; the hide icon leads to revealing it.
            var visible = IsPasswordVisible(edit);

            SetPasswordVisibility(edit, visible);
        }

        private void SetPasswordVisibility(ButtonEdit edit, bool visible)
        {
            if (visible)
            {
                SetPasswordInvisible(edit);
            }
            else
            {
                SetPasswordVisible(edit);
            }
        }

        private void SetPasswordVisible(ButtonEdit edit)
        {
            EditorButton visibilityButton = GetVisibilityButton(edit);
            SetButtonImage(visibilityButton, showImage);
            SetPasswordTextVisible(edit, true);
        }

        /// <summary>
        /// A PasswordChar of '\0' turns masking off and shows plain text; '•' replaces each
        /// character with a bullet.
        /// </summary>
        private void SetPasswordTextVisible(ButtonEdit edit, bool visible)
        {
            ((RepositoryItemTextEdit)edit.Properties).PasswordChar = visible ? '\0' : '•';
        }

        private void SetButtonImage(EditorButton button, Image image)
        {
            button.ImageOptions.Image = image;
        }

        private void SetPasswordInvisible(ButtonEdit edit)
        {
            EditorButton visibilityButton = GetVisibilityButton(edit);
            SetButtonImage(visibilityButton, hideImage);
            SetPasswordTextVisible(edit, false);
        }

        private bool IsPasswordVisible(ButtonEdit edit)
        {
            // The comparison is by reference with the cached image, so the icon must only be set
            // to showImage or hideImage for the toggle to keep working.
            return GetVisibilityButton(edit).ImageOptions.Image == showImage;
        }

        private EditorButton GetVisibilityButton(ButtonEdit passwordEdit)
        {
            // Returns the eye button added by this initializer, wherever it sits in the collection.
            return showHideButton;
        }
    }
}
