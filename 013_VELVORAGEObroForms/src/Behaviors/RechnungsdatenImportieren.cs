using System;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class RechnungsdatenImportieren
    {
        public static string Text => "Rechnungsdaten importieren ...";

        public static Bitmap Icon => Icons16.Rechnungsdaten_importieren_16x16;

        /// <summary>
        /// Imports the invoice data of the document whose id is the parameter and then marks the
        /// Vorgang as imported; a failed import is reported and leaves the Vorgang open. Only a
        /// Rechnungsdaten Vorgang of an order that has no end yet is imported.
        /// </summary>
        public static ICommand CreateCommand(Func<bool> isRechnungsdatenVorgangsart, Func<bool> existEnde, Func<bool> existAuftrag,
            Func<int, string> getDokumentPath, Action<string> importRechnungsdaten, Action markAsImported, Lazy<IUserCommunicator> userCommunicator)
        {
            return new DefaultCommand(o =>
            {
                try
                {
                    importRechnungsdaten(getDokumentPath((int)o));
                    markAsImported();
                }
                catch (Exception ex)
                {
                    userCommunicator.Value.Error(Text, ex);
                }
            }, o => o is int && isRechnungsdatenVorgangsart() && !existEnde() && existAuftrag());
        }
    }
}
