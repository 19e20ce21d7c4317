/*
 * Phone-number box whose picture starts a call through TelefonAnrufen, but only when CanCall
 * accepts the text. The image constructor lets derived boxes show a different icon.
 */
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.Phone;

namespace VELVORA.GEObüro.Controls
{
    public class TelefonEdit : PictureEdit
    {
        private TelefonAnrufen telefon;

        public TelefonEdit(System.Drawing.Image image) : base(image)
        {
            this.telefon = new TelefonAnrufen(new CallerParameter());
        }
        public TelefonEdit() : this(TelefonAnrufen.Icon)
        {

        }

        protected override void OnPictureClick(object sender, System.EventArgs e)
        {
            if (telefon.CanCall(this.Text))
            {
                telefon.Call(this.Text);
            }
        }
    }
}
