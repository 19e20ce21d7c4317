/*
 * Row view model for a GBObjekt record that adds one rule to the base deletion check.
 */
using System;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using System.ComponentModel.DataAnnotations;
using VELVORA.Core.BL;

namespace VELVORA.GEObüro.ViewModels
{
    public class GBObjektViewModel : DataRowViewModel<int>
    {
        public GBObjektViewModel(IDataRowItemController<int> controller,
                                Lazy<IUserCommunicator> userCommunicator,
                                IGBZugriffsrecht zugriffsrecht)
            : base(controller, userCommunicator, zugriffsrecht)
        {
        }

        protected override bool CanDelete(object o)
        {
            // A base permission is not enough: an Id of 0 or below keeps Delete disabled.
            return base.CanDelete(o) && Controller.Id > 0;
        }
    }
}
