/*
 * Asks Windows Telephony (tapi32) to dial a number, giving the application's product name as
 * requester and leaving called party and comment empty.
 */
#region

using System.Runtime.InteropServices;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Phone;

#endregion

namespace VELVORA.Core.Forms.Phone
{
    public class TapiAccess : ITapiAccess
    {
        [DllImport("tapi32.dll")]
        private static extern int tapiRequestMakeCall(string destinationAddress, string appName,
            string calledParty, string comment
        );

        public void Call( string number )
        {
            tapiRequestMakeCall( number, Application.ProductName, string.Empty, string.Empty );
        }
    }
}
