/*
 * Holds a surname and a name suffix for binding, with change notification added by the attribute,
 * and passes Accept on to the controller it was given.
 */
using PropertyChanged;

namespace VELVORA.GEObüro.Adresse
{
    [AddINotifyPropertyChangedInterface]
    public class NamenszusatzViewModel
    {
        private readonly INamensZusatzController controller;

        public NamenszusatzViewModel(INamensZusatzController controller)
        {
            this.controller = controller;
        }

        public string Nachname { get; set; }

        public object Zusatz { get; set; }

        public void Accept()
        {
            this.controller.Accept();
        }
    }
}
