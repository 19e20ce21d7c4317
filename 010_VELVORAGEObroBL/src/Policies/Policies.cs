/*
 * Three IPolicy implementations decide whether grid rows may be added, deleted or edited: one
 * follows the current id selection mode, one allows deleting only, and one forbids everything.
 */
using System;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.BL.Policies
{
    public class IdSelectionsPolicy : IPolicy
    {
        /// <summary>
        /// The selection is resolved on the first check and reused for every later check.
        /// </summary>
        private readonly Lazy<IIdSelections> idSelections;

        public IdSelectionsPolicy(Lazy<IIdSelections> idSelections)
        {
            this.idSelections = idSelections;
        }

        public bool AllowAdd()
        {
            // Adding is allowed only when the selection is user-selectable; deleting follows the
            // same rule.
            return idSelections.Value.SelectionMode == SelectionType.UserSelectable;
        }

        public bool IsDeletable(object value)
        {
            return idSelections.Value.SelectionMode == SelectionType.UserSelectable;
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            // Even in user-selectable mode, the column named by FkColumnName stays read-only;
            // editing that column returns false, while any other column returns true.
            return idSelections.Value.FkColumnName != name
                   && idSelections.Value.SelectionMode == SelectionType.UserSelectable;
        }
    }

    public class OnlyDeletePolicy : IPolicy
    {
        public bool AllowAdd()
        {
            return false;
        }

        public bool IsDeletable(object value)
        {
            return true;
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            return false;
        }
    }

    public class ReadOnlyPolicy : IPolicy
    {
        public bool AllowAdd()
        {
            return false;
        }

        public bool IsDeletable(object value)
        {
            return false;
        }

        public bool IsEditable(object value, string name, bool isNewRow)
        {
            return false;
        }
    }
}
