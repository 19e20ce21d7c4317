/*
 * Contract for a navigator shown through a WinForms Control: Initialize passes an id, a host panel
 * and an IGBObjekt, and NavigatorControl exposes the Control. A history is stepped with
 * NavigateToPrevious and NavigateToNext, each paired with a CanNavigateTo query, and is extended
 * with AddSelectedItemToHistory. The Auswahl combobox selection is set by id or by string value,
 * with flags such as LoadNewBySelection and PreventNextLoading beside it.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Contracts
{
    public interface INavigatorManager
    {
        /// <summary>
        /// Initialized passes a plain object, so handlers must cast it to whatever type they
        /// expect.
        /// </summary>
        event Action<object> Initialized;

        string GetLastHistoryValue();
        bool LoadNewBySelection { get; set; }
        bool IsHistoryActive { get; set; }
        bool IsNavigatorEnabled();
        void OpenNavigator(bool openByStrgO);

        bool CanNavigateToNext();
        bool CanNavigateToPrevious();
        void NavigateToPrevious();
        void NavigateToNext();

        Control NavigatorControl { get; }

        void ActivateMouseScrollWorkaround();
        void AddAndSelectNeuItemToAuswahlCombobox();
        string AddSelectedItemToHistory(string id);
        void CacheSelectedValue();
        void FocusAuswahlComboboxParent();
        void Initialize(string id, Control panel, IGBObjekt objektController);
        bool IsLoadByNavigatorChangedAllowed();
        bool IsSelectedValueDifferentToLastSelectedValue();
        /// <summary>
        /// Takes the id as object, while SetIdToAuswahlCombobox takes a string; both default
        /// withReload to false.
        /// </summary>
        void LoadIdIntoCombobox(object id, bool withReload = false);
        void PreventNextLoading();
        void SelectCurrentElementInAuswahlCombobox(IGBObjekt objektController);
        void SetIdToAuswahlCombobox(string value, bool withReload = false);
        void SetText(string text);
        void ResetNavigator();
        object SelectedValue { get; set; }


        event Action ComboboxIsEmpty;

        /// <summary>
        /// Gibt zurück, ob bei ausgeblendeter Combobox bei Itemwechsel der Handler
        /// AuswahlCombo_SelectedIndexChanged ausgeführt werden soll.
        /// (nur für den Datenbankwechsel notwendig)
        /// </summary>
        bool AlwaysHandleAuswahlComboSelectedIndexChanged { get; set; }

        object GetHistoryItem();
        string GetTyp();

        string Text { get; }

    }
}
