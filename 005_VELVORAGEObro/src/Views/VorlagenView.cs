/*
 * Opens the first configured template path through Process.Start after checking the "Vorlagen"
 * call permission. A failure is shown as an error message, and the method always returns null.
 */
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Windows.Forms;
using static VELVORA.GEObüro.Parameter;
using System;
using System.Diagnostics;

namespace VELVORA.GEObüro.Views
{
    class VorlagenView : IView, INestedController
    {
        private IComponentContext context;

        public IControllerBase Controller
        {
            get { throw new NotImplementedException(); }
        }

        public VorlagenView(IComponentContext context)
        {
            this.context = context;
        }

        public bool? Show()
        {
            if (!GEObüroMain.HasAufrufenRecht("Vorlagen"))
                return null;

            GEObüroEinstellungen pro = context.Resolve<GEObüroEinstellungen>();
            // Vorlagenpfad can hold several paths separated by semicolons, and only the first is
            // opened: "A;B" gives "A".
            string vorlagenPfad = pro.Vorlagenpfad.Split(";".ToCharArray())[0];
            try
            {
                Process.Start(vorlagenPfad);
            }
            catch (Exception ex)
            {
                // The error text puts the path on its first line and the exception message on the
                // second.
                context.Resolve<IUserCommunicator>().Error("Vorlagen", string.Format("{0}\n{1}", vorlagenPfad, ex.Message));
            }

            return null;
        }
    }
}
