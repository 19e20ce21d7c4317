using VELVORA.GEObüro.Forms.Behaviors;

namespace VELVORA.GEObüro.Controls
{
    ///<summary>
    ///Fügt in eine TextBox ein Bild an. Dieses kann angeklickt werden.
    ///</summary>
    public class WebEdit : PictureEdit
    {
        private UrlAufrufen url;
        public WebEdit() : base(UrlAufrufen.Icon)
        {
            this.url = new UrlAufrufen();
        }

        /// <summary>
        /// Opens the address only when UrlAufrufen accepts the text; otherwise the click does
        /// nothing.
        /// </summary>
        protected override void OnPictureClick(object sender, System.EventArgs e)
        {
            if (url.CanCall(this.Text))
            {
                url.Call(this.Text);
            }
        }
    }
}
