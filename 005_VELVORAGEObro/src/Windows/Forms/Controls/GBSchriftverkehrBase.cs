/*
 * Base view for the correspondence view model. A parameterless constructor passes null for the
 * view model and the control, another passes both through, and CreateViewModel throws
 * NotSupportedException.
 */
using System;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Schriftverkehr;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBSchriftverkehrBase : GBObjektView<SchriftverkehrViewModel, int>
    {
        public GBSchriftverkehrBase() : base(null, null)
        {
        }

        public GBSchriftverkehrBase(SchriftverkehrViewModel viewModel, System.Windows.Forms.Control mainControl) : base(viewModel, mainControl)
        {
        }

        protected override SchriftverkehrViewModel CreateViewModel()
        {
            throw new NotSupportedException();
        }
    }
}
