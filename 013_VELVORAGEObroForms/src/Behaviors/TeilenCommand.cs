using System;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Services;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class TeilenCommand
    {
        public static string Text => "Teilen";

        public static Bitmap Icon => Icons16.Win10_Share;

        /// <summary>
        /// Shares the record of the table whose id is the parameter, with the name as the first
        /// line of the message and the description as its text.
        /// </summary>
        public static ICommand CreateCommand(ITeilenService teilenService, string tabelle, Func<string> getName, Func<string> getDescription)
        {
            return new DefaultCommand(o => teilenService.Teile(getName(), tabelle, (int)o, getDescription()), o => o is int);
        }
    }
}
