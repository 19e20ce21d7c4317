using VELVORA.GEObüro.Forms.Behaviors;

namespace VELVORA.GEObüro.Controls
{
    ///<summary>
    ///Fügt in eine TextBox ein Bild an. Dieses kann angeklickt werden.
    ///</summary>
    public class HandyEdit : TelefonEdit
    {
        /// <summary>
        /// Phone field that shows the mobile icon instead of the default phone icon.
        /// </summary>
        public HandyEdit() : base(TelefonAnrufen.IconMobile)
        {
            
        }
    }
}
