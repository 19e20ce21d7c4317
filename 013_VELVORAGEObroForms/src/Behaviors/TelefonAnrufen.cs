using System;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Phone;
using VELVORA.Core.Forms.Phone;
using VELVORA.Core.IO.Phone;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class TelefonAnrufen
    {
        /// <summary>
        /// Created on the first call: it reads the telephony location of the machine.
        /// </summary>
        private readonly Lazy<ITapiCallRequester> callRequester;

        public static Bitmap Icon => Icons16.Telephone_blue_16x16;

        public static Bitmap IconMobile => Icons16.Mobile_Phone_16x16;

        public TelefonAnrufen(ICallerParameter callerParameter)
        {
            callRequester = new Lazy<ITapiCallRequester>(() => new TapiCallRequester(new TapiAccess(), new TapiParameter(), callerParameter));
        }

        public bool CanCall(string nummer)
        {
            return !string.IsNullOrWhiteSpace(nummer);
        }

        /// <summary>
        /// Hands the number to the telephony application, which dials it.
        /// </summary>
        public void Call(string nummer)
        {
            callRequester.Value.Call(nummer.Trim());
        }

        public static ICommand CreateCommand(string nummer, ICallerParameter callerParameter)
        {
            var telefon = new TelefonAnrufen(callerParameter);
            // The number is fixed when the command is created; the command parameter is ignored.
            return new DefaultCommand(o => telefon.Call(nummer), o => telefon.CanCall(nummer));
        }
    }
}
