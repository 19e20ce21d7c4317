using VELVORA.GEObüro.Forms.Behaviors;

namespace VELVORA.GEObüro.Controls
{
    ///<summary>
    ///Fügt in eine TextBox ein Bild an. Dieses kann angeklickt werden.
    ///</summary>
    public class EmailEdit : PictureEdit
    {
        private EmailErzeugen email;
        public EmailEdit() : base(EmailErzeugen.Icon)
        {
            this.email = new EmailErzeugen();
        }

        /// <summary>
        /// Opens mail only when EmailErzeugen accepts the text; otherwise the click does nothing.
        /// </summary>
        protected override void OnPictureClick(object sender, System.EventArgs e)
        {
            if (email.CanOpen(this.Text))
            {
                email.Open(this.Text);
            }
        }
    }
}
