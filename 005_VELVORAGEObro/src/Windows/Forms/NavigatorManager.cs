/*
 * Concrete navigator manager that forwards the abstract members of NavigatorManagerBase to an
 * INavigator. The base class's history, loading and selection logic therefore runs against that
 * navigator. The popup-related members look at the navigator control instead. When it is an
 * EditorWrapperControl holding a DevExpress popup edit, opening shows that popup and the enabled
 * state follows the edit's ReadOnly flag.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class NavigatorManager : NavigatorManagerBase
    {
        private readonly INavigator navigator;

        public NavigatorManager(INavigator navigator, Control focusControl, Control navigatorControl, Action<object> loadData, Func<Contracts.IGBZugriffsrecht> zugriffsrecht, Func<bool> isLoadable, IExecutor executor)
            : base(focusControl, navigatorControl, loadData, zugriffsrecht, isLoadable, executor)
        {
            this.navigator = navigator;
            // The base constructor already calls OnDoubleClick before this.navigator is assigned,
            // and the null-conditional there turns that call into a no-op; this second call is the
            // one that actually registers OpenForm.
            OnDoubleClick(OpenForm);
        }

        public override object SelectedValue
        {
            get { return navigator.SelectedValue; }
            set { navigator.SelectedValue = value; }
        }

        public override string? Text => navigator.Text;

        public override void ResetNavigator()
        {
            navigator.ResetNavigator();
        }

        public override void SetText(string text)
        {
            navigator.SetText(text);
        }

        protected override void AddItem(string caption, int id)
        {
            navigator.AddItem(caption, id);
        }

        protected override void ClearItems()
        {
            navigator.ClearItems();
        }

        protected override BaseComboBox.ComboItem GetComboItem()
        {
            // Hard cast: any non-null object the navigator returns that is not a
            // BaseComboBox.ComboItem throws InvalidCastException.
            return (BaseComboBox.ComboItem)navigator.GetComboItem();
        }

        protected override string GetLastHistoryValueFromNavigator()
        {
            return navigator.GetLastHistoryValue();
        }

        public override string GetTyp()
        {
            return navigator.GetTyp();
        }

        protected override bool IsAuswahlComboBoxEmpty()
        {
            return navigator.IsAuswahlComboBoxEmpty();
        }

        protected override void LoadIdIntoNavigator(object id, bool forceReload)
        {
            navigator.LoadIdIntoNavigator(id, forceReload);
        }

        protected override void OnDoubleClick(Action action)
        {
            // Null-conditional because the base constructor calls this override before the
            // navigator field has been set.
            navigator?.OnDoubleClick(action);
        }

        protected override void RegisterForSelectedIndexChanged()
        {
            navigator.RegisterForSelectedIndexChanged(OnItemSelected);
        }

        protected override void OpenNavigator(Control navigator, bool openByStrgO)
        {
            var editor = GetEditOrNull();

            // Without a wrapped popup edit there is nothing to show, so the request is ignored.
            if (editor is null)
            {
                return;
            }

            VELVORA.Core.Forms.Initializer.ClearFindTextByClick.ShowPopup(editor, openByStrgO);
        }

        public override bool IsNavigatorEnabled()
        {
            var editor = GetEditOrNull();

            if (editor is null)
            {
                // A navigator control that is not a wrapped popup edit always counts as enabled.
                return true;
            }

            return !editor.ReadOnly;
        }

        /// <summary>
        /// Returns the DevExpress popup edit inside an EditorWrapperControl, or null when the
        /// navigator control is another type or its Edit is not a popup edit.
        /// </summary>
        private DevExpress.XtraEditors.PopupBaseEdit GetEditOrNull()
        {
            if (NavigatorControl is EditorWrapperControl)
            {
                var edit = ((EditorWrapperControl)NavigatorControl).Edit;

                if (edit is DevExpress.XtraEditors.PopupBaseEdit)
                {
                    return (DevExpress.XtraEditors.PopupBaseEdit)edit;
                }
            }
            return null;
        }
    }
}
