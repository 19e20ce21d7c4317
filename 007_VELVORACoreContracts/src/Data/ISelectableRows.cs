/*
 * Declares row selection: a MultiSelect flag, selected rows as object arrays, select-all, reset,
 * and the focused row.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface ISelectableRows
    {
        bool MultiSelect { get; set; }
        object[] SelectedRows { get; }
        bool ExistSelectedRows();
        object[] GetSelectedRows();
        void ResetSelection_();
        void SelectAll();
        object GetFocusedRow();
    }
}
