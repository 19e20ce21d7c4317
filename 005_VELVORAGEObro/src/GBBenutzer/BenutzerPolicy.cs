/*
 * Grid policy for users: adding is always allowed. The user with Id 0 cannot be deleted, and its
 * Kurzname and Name are read-only except on a new row.
 */
using System;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.GBBenutzer
{
    public class BenutzerPolicy : IPolicy
    {
        private const int velvoraUserId = 0;

        public bool AllowAdd()
        {
            return true;
        }

        public bool IsDeletable(object value)
        {
            return IsNotVELVORAUser(value);
        }

        private bool IsNotVELVORAUser(object value)
        {
            // A null value is treated as an ordinary user, so the action is allowed.
            if (value == null)
                return true;

            // Throws InvalidCastException for any value that is not a BenutzerItem.
            var item = (DAL.BenutzerItem)value;
            return !(velvoraUserId.Equals(item.Id));
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            if (isNewRow)
                return true;

            if (name == "Kurzname")
                return IsNotVELVORAUser(value);

            if (name == "Name")
                return IsNotVELVORAUser(value);

            return true;
        }
    }
}
