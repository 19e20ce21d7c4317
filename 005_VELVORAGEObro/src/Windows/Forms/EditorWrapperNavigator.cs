/*
 * Adapts an EditorWrapperControl to INavigator, so the control's EditValue serves as the
 * selection. The constructor sets up the wrapped editor once: it turns off the id filter on load,
 * sets a prompt for empty values, shows the text "Neuer Eintrag" for the value -1, moves the
 * popup's clear button, and attaches a copy-and-paste helper. Edit must be a SearchLookUpEdit,
 * because the constructor casts it directly and any other editor throws InvalidCastException.
 * Loading goes through ReloadData, and selection callbacks come from value changes, leaving the
 * control and certain keys.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Behaviors;
using static VELVORA.Core.Forms.Controls.BaseComboBox;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using DevExpress.XtraEditors.Popup;

namespace VELVORA.GEObüro.Windows.Forms
{
  public class EditorWrapperNavigator : INavigator
  {
    public const string PromptTextForEmptyValue = "<Eintrag wählen oder neu anlegen>";
    private readonly EditorWrapperControl editorWrapperControl;

    public EditorWrapperNavigator(
      EditorWrapperControl editorWrapperControl,
      IClipboard clipboard)
    {
      this.editorWrapperControl = editorWrapperControl;
      this.editorWrapperControl.SetIdFilterOnLoad = false;
      SetPromptForEmptyValue();
      RegisterForNewItem();

      RegisterForReplacingClearButton();

      new CopyAndPasteIntoSearchLookUpEdit(
        (SearchLookUpEdit)this.editorWrapperControl.Edit,
        clipboard
      );
    }

    private void SetPromptForEmptyValue()
    {
      // A direct cast, so Edit must derive from PopupBaseEdit.
      RepositoryItemTextEdit edit = ((PopupBaseEdit)editorWrapperControl.Edit).Properties;
      edit.NullValuePrompt = PromptTextForEmptyValue;
    }

    public Control Control => editorWrapperControl;

    private void RegisterForReplacingClearButton()
    {
      // Runs on each popup opening: it hides the grid's clear button and adds a clear button to
      // the button edit.
      void Edit_Popup_ReplaceClearButton(object sender, EventArgs e)
      {
        IPopupControl popUpControl = sender as IPopupControl;
        GridPopupFormController.HideClearButton(popUpControl);
        GridPopupFormController.AddClearToButtonEdit(popUpControl);
      }

      SearchLookUpEdit edit = editorWrapperControl.Edit as SearchLookUpEdit;
      if(edit != null) {
        edit.Popup += Edit_Popup_ReplaceClearButton;
      }
    }

    private void RegisterForNewItem()
    {
      void Edit_CustomDisplayText_ForNewItem(object sender, CustomDisplayTextEventArgs e)
      {
        // Only an Int32 -1 or the string "-1" matches. A boxed long -1, or any other value, keeps
        // its normal display text.
        if(!(-1).Equals(e.Value) && !"-1".Equals(e.Value)) {
          return;
        }

        e.DisplayText = "Neuer Eintrag";
      }

      editorWrapperControl.Edit.CustomDisplayText += Edit_CustomDisplayText_ForNewItem;
    }

    public object SelectedValue
    {
      get => editorWrapperControl.EditValue;
      set => editorWrapperControl.EditValue = value;
    }

    public string Text => editorWrapperControl.Edit.Text;

    public object GetComboItem()
    {
      return new ComboItem(editorWrapperControl.Edit.Text, SelectedValue);
    }

    public string GetLastHistoryValue()
    {
      // The predicate is always true, so this takes the last history item for the type, and it
      // yields null when there is none.
      return HistoryItem.GetLastHistoryItem(GetTyp(), () => true)?.ToString();
    }

    public string GetTyp()
    {
      // For example, "GBKunde" and "gbKunde" both become "Kunde", while "Kunde" stays the same. A
      // null TabellenName throws.
      string name = editorWrapperControl.TabellenName;
      if(name.StartsWith("GB", StringComparison.OrdinalIgnoreCase)) {
        name = name.Substring("GB".Length);
      }

      return name;
    }

    public bool IsAuswahlComboBoxEmpty()
    {
      // Only null counts as empty, so -1 or DBNull count as a selection.
      return SelectedValue == null;
    }

    public void LoadIdIntoNavigator(object id, bool forceReload)
    {
      if(id == null) {
        return;
      }

      // An id that is already loaded is skipped unless forceReload is set. The id is passed on as
      // a string.
      if(!forceReload && editorWrapperControl.IsIdLoaded(id)) {
        return;
      }

      editorWrapperControl.ReloadData(id.ToString(), false);
    }

    public void RegisterForSelectedIndexChanged(Action onItemSelected)
    {
      // These subscriptions are never removed. One user action can call onItemSelected more than
      // once, for example a value change and then leaving the control.
      editorWrapperControl.EditValueChanged += (_, __) => onItemSelected();
      editorWrapperControl.Leave += (_, __) => onItemSelected();
      editorWrapperControl.Edit.PreviewKeyDown += (sender, e) => {
        // Keys pressed while the popup is open do not trigger loading.
        if(!IsKeyForLoadingData(e.KeyCode) || IsLookUpEditOpen(editorWrapperControl.Edit)) {
          return;
        }
        onItemSelected();
      };
    }

    private bool IsLookUpEditOpen(BaseEdit edit)
    {
      return edit is PopupBaseEdit popupBaseEdit
        && popupBaseEdit.IsPopupOpen;
    }

    public static bool IsKeyForLoadingData(Keys keys)
    {
      // True only for Return, Tab and F5. The comparison is exact, so a value with modifier bits,
      // such as Keys.Tab | Keys.Shift, returns false.
      return (keys == Keys.Return)
        || (keys == Keys.Tab)
        || (keys == Keys.F5)
        || (keys == Keys.Return);
    }

    public void ResetNavigator()
    {
      // The timestamp is keyed by the full TabellenName, not by the type with its prefix stripped.
      DataLoadTimestamp.SetTimestamp(editorWrapperControl.TabellenName);
    }

    public void AddItem(string caption, int id)
    {
    }

    public void ClearItems()
    {
    }

    public void OnDoubleClick(Action action)
    {
    }

    public void SetText(string text)
    {
    }
  }
}
