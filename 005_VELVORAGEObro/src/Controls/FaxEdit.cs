using VELVORA.GEObüro.Forms.Behaviors;

namespace VELVORA.GEObüro.Controls
{
    ///<summary>
    ///Fügt in eine TextBox ein Bild an. Dieses kann angeklickt werden.
    ///</summary>
    public class FaxEdit : PictureEdit
    {
        private FaxVersenden fax;
        public FaxEdit() : base(FaxVersenden.Icon)
        {
            this.fax = new FaxVersenden();
        }

        /// <summary>
        /// Sends only when FaxVersenden accepts the text; otherwise the click does nothing.
        /// </summary>
        protected override void OnPictureClick(object sender, System.EventArgs e)
        {
            if (fax.CanSend(this.Text))
            {
                fax.Send(this.Text);
            }
        }
    }
}
