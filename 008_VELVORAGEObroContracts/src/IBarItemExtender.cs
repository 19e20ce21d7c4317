/*
 * Attaches wrappers and wrapper types to components. It keeps a map from tag objects to integer
 * ids and offers initialisation and id reinitialisation. IBarItemWrapper itself only needs Init.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.GEObüro.Contracts
{     
    public interface IBarItemExtender
    {
        IBarItemWrapper GetWrapper(Component component);
        WrapperTyp GetWrapperTyp(Component component);
        void Init();
        void ReinitItemIDs();
        void SetWrapperTyp(Component component, WrapperTyp typ);
        void AddTag(object o, int groupIndex);
        IDictionary<object, int> TagIDHash { get; }
    }

    public interface IBarItemWrapper
    {
        void Init();
    }
}
