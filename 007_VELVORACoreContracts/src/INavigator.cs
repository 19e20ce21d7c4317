/*
 * Declares a navigator around a WinForms Control: a selected value and text, a list of caption and
 * id items, history and type lookups, loading by id with a force flag, and callbacks for
 * double-click and selection changes.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Contracts
{
    public interface INavigator
    {
        Control Control { get; }
        object SelectedValue { get; set; }
        string Text { get; }
        void ResetNavigator();
        void SetText(string text);
        void AddItem(string caption, int id);
        void ClearItems();
        object GetComboItem();
        string GetLastHistoryValue();
        string GetTyp();
        bool IsAuswahlComboBoxEmpty();
        void LoadIdIntoNavigator(object id, bool forceReload);
        void OnDoubleClick(Action action);
        void RegisterForSelectedIndexChanged(Action onItemSelected);
    }
}
