/*
 * Lets every Tagestamm field be edited and rows be added and deleted without any condition; each
 * member returns true regardless of its arguments.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.BL.TruppEingeben
{
    public class TruppEingebenTagestammPolicy : IPolicy
    {
        #region Constructor

        public TruppEingebenTagestammPolicy()
        {
        }

        #endregion Constructor

        #region IPolicy Members

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            return true;
        }

        public bool AllowAdd()
        {
            return true;
        }

        public bool IsDeletable(object value)
        {
            return true;
        }
        #endregion
    }
}
