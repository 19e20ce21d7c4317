/*
 * Holds the surname and the suffix value that the dialog edits, and forwards Accept to the
 * controller, which reads both back from this object.
 */
using PropertyChanged;
using System.ComponentModel;

namespace VELVORA.GEObüro.Adresse
{
    public class NamenszusatzViewModel : INotifyPropertyChanged
    {
        private readonly INamensZusatzController controller;

        public string Nachname { get; set; }

        /// <summary>
        /// The controller sets this to the suffix id it looks up, and Accept treats it as a suffix
        /// only when it is an int.
        /// </summary>
        public object Zusatz { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public NamenszusatzViewModel(INamensZusatzController controller)
        {
            this.controller = controller;
        }

        public void Accept()
        {
            controller.Accept();
        }
    }
}
