/*
 * Extension methods on IUserCommunicator that show a fixed warning about a missing right. The
 * overloads differ only in where the title comes from, and each one ends in Warning with the same
 * message.
 */
using DevExpress.XtraBars;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Forms.Extensions
{
    public static class ZugriffsrechtMessageExtension
    {
        public const string Message = "Der Dialog kann aufgrund fehlender Berechtigung nicht geöffnet werden."
            + "\r\n\r\nBitte lassen Sie sich das Recht in der Ihnen zugewiesenen GEObüro-Rechtegruppe geben,"
            + " um den Dialog nutzen zu können.";

        public static void ShowNoAccessToDialog(this IUserCommunicator userCommunicator, string title = null)
        {
            userCommunicator.Warning(title, Message);
        }

        /// <summary>
        /// The right's Caption becomes the title.
        /// </summary>
        public static void ShowNoAccessToDialog(this IUserCommunicator userCommunicator, IGBZugriffsrecht zugriffsrecht)
        {
            userCommunicator.ShowNoAccessToDialog(zugriffsrecht.Caption);
        }

        public static void ShowNoAccessToDialog(this IUserCommunicator userCommunicator, ItemClickEventArgs eventArgs, string title = null)
        {
            // An explicit title wins; a null or empty title falls back to the caption of the
            // clicked bar item.
            if (string.IsNullOrEmpty(title))
            {
                title = eventArgs.Item.Caption;
            }

            userCommunicator.ShowNoAccessToDialog(title);
        }
    }
}
