/*
 * Showing this view runs the country-data import through GBConvert.ImportLänder and returns null
 * instead of a dialog result.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Windows.Forms;
using System;

namespace VELVORA.GEObüro.Views
{
    class LänderdatenView : IView, INestedController
    {
        public IControllerBase Controller
        {
            get { throw new NotImplementedException(); }
        }

        public bool? Show()
        {
            GBConvert.ImportLänder();

            return null;
        }
    }
}
