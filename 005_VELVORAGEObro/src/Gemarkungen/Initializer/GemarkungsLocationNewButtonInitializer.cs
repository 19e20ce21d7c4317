/*
 * Hides a chain of button edits when one of their glyph buttons is pressed: the clicked edit and
 * every edit after it in the constructor's argument order become invisible. Each edit's Tag must
 * hold a BaseGemarkungsRepository.Typen value, and the order of the arguments decides the chain.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.GEObüro.Gemarkungen.Data;
using VELVORA.GEObüro.Gemarkungen.Data.Models;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    public class GemarkungsLocationNewButtonInitializer
    {
        private readonly ButtonEdit[] buttonEdits;

        public GemarkungsLocationNewButtonInitializer(params ButtonEdit[] buttonEdits)
        {
            this.buttonEdits = buttonEdits;
            foreach(var buttonEdit in buttonEdits)
            {
                buttonEdit.Properties.ButtonClick += Properties_ButtonClick;

            }
        }
        private void SetButtonEditVisibility(BaseGemarkungsRepository.Typen type)
        {
            // Once the clicked type is found, every later edit is hidden too. With edits tagged A,
            // B, C and D, a click on B hides B, C and D and leaves A visible.
            bool setzen = false;
            foreach(var buttonEdit in buttonEdits)
            {
                if((BaseGemarkungsRepository.Typen)buttonEdit.Tag == type)
                    setzen = true;

                if(setzen)
                    buttonEdit.Visible = false;
            }
        }

        private void Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Clicks on buttons of any other kind are ignored.
            if(e.Button.Kind == ButtonPredefines.Glyph)
            {
                BaseGemarkungsRepository.Typen type = (BaseGemarkungsRepository.Typen)((ButtonEdit)sender).Tag;
                SetButtonEditVisibility(type);
            }
        }
    }
}
