using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Navigator Behavoir von <see cref="GBComboBox"/>.
    /// </summary>
    public class GBComboBoxNavigatorManager : NavigatorManagerBase
    {

        /// <summary>Initializes a new instance of the <see cref="GBComboBoxNavigatorManager"/> class.</summary>
        /// <param name="navigator">The navigator.</param>
        /// <param name="zugriffsrecht">The access right function.</param>
        /// <param name="isLoadable">The is loadable checker function.</param>
        /// <param name="focusControl">The focus control.</param>
        /// <param name="loadData">The load data.</param>
        /// <param name="executor">The Executor.</param>
        public GBComboBoxNavigatorManager(GBComboBox navigator, Func<IGBZugriffsrecht> zugriffsrecht, Func<bool> isLoadable,
           Control focusControl, Action<object> loadData, IExecutor executor)
          : base(focusControl, navigator, loadData, zugriffsrecht, isLoadable, executor)
        {
            // Loading is triggered both when focus leaves the combo and on loading keys, so the
            // same value may arrive twice; TryToLoadDataIntoCombobox filters repeats.
            navigator.Leave += Navigator_Leave_ProcessLoadData;
            navigator.KeyUp += Navigator_KeyUp_ProcessLoadData;
        }

        private void Navigator_KeyUp_ProcessLoadData(Object sender, KeyEventArgs e)
        {
            // only on some key up events, but per default also on up/down arrow key events,
            // because that is the way in IBaseEdit
            if (EditorWrapperNavigator.IsKeyForLoadingData(e.KeyCode))
            {
                LoadByCombobox(sender);
                // Marks the key as consumed so the control does not process it further and no beep
                // sounds.
                e.Handled = true;
                e.SuppressKeyPress = true;  // Ton abschalten, z.B. bei bearbeiten
            }
        }

        private void Navigator_Leave_ProcessLoadData(Object sender, EventArgs e)
        {
            LoadByCombobox(sender);
        }

        /// <summary>Loads the by combobox.</summary>
        /// <param name="sender">The sender.</param>
        private void LoadByCombobox(Object sender)
        {
            ComboBox combo = (ComboBox)sender;
            TryToLoadDataIntoCombobox(combo);
        }

        /// <summary>
        /// All three checks must pass: the form owns the focus, the change came from the user, and
        /// the value differs from the last loaded one. The load is posted with BeginInvoke so it
        /// runs after the current key or leave event has finished.
        /// </summary>
        private void TryToLoadDataIntoCombobox(ComboBox combo)
        {
            if (!IsFocusOnForm()) return;
            if (!IsUserAction()) return;
            if (!IsSelectedValueDifferentToLastSelectedValue()) return;

            combo.BeginInvoke(new Action(ProcessLoadData));
        }

        protected override string GetLastHistoryValueFromNavigator()
        {
            return HistoryItem.GetLastHistoryItem(AuswahlCombo)?.ToString();
        }

        protected override void RegisterForSelectedIndexChanged()
        {
            AuswahlCombo.SelectedIndexChanged += (_, __) => OnItemSelected();
        }

        /// <summary>
        /// Clears the items.
        /// </summary>
        protected override void ClearItems()
        {
            AuswahlCombo.ClearItems(false);
        }

        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="id">The identifier.</param>
        protected override void AddItem(string caption, int id)
        {
            BaseComboBox.ComboItem item = new BaseComboBox.ComboItem(caption, id);
            AuswahlCombo.Items.Add(item);
        }

        /// <summary>
        /// Gets the navigator control - typed.
        /// </summary>
        /// <value>The auswahl combo.</value>
        private GBComboBox AuswahlCombo { get { return NavigatorControl as GBComboBox; } }

        /// <summary>
        /// Called when [double click].
        /// </summary>
        /// <param name="action">The action.</param>
        protected override void OnDoubleClick(Action action)
        {
            // Removing a new lambda never matches the earlier one, so each call adds another
            // handler and repeated calls run the action several times per double click.
            AuswahlCombo.DoubleClick -= (sender, e) => action();
            AuswahlCombo.DoubleClick += (sender, e) => action();
        }

        /// <summary>
        /// Gets the typ.
        /// </summary>
        /// <returns></returns>
        public override String GetTyp()
        {
            return AuswahlCombo.Typ;
        }

        /// <summary>
        /// Gets the selected item.
        /// </summary>
        /// <returns></returns>
        protected override BaseComboBox.ComboItem GetComboItem()
        {
            return AuswahlCombo.SelectedItem as BaseComboBox.ComboItem;
        }

        /// <summary>
        /// Loads the identifier into navigator.
        /// </summary>
        protected override void LoadIdIntoNavigator(object id, bool forceReload)
        {
            AuswahlCombo.LoadComboList(id);
        }

        /// <summary>
        /// Assigns only when the value differs, avoiding a needless SelectedIndexChanged. The
        /// comparison is by reference, so boxed ids of equal value still count as different.
        /// </summary>
        public override object SelectedValue
        {
            get { return AuswahlCombo.SelectedValue; }
            set
            {
                if (AuswahlCombo.SelectedValue != value)
                {
                    AuswahlCombo.SelectedValue = value;
                }
            }
        }

        public override String Text { get { return AuswahlCombo.Text; } }

        public override void SetText(String text)
        {
            AuswahlCombo.Text = text;
        }

        /// <summary>
        /// Order matters: text and list are cleared and requeried before the selection is reset to
        /// null.
        /// </summary>
        public override void ResetNavigator()
        {
            if (AuswahlCombo == null) return;
            AuswahlCombo.ResetText();
            AuswahlCombo.Requery();
            AuswahlCombo.Focus();
            SelectedValue = null;
        }

        protected override Boolean IsAuswahlComboBoxEmpty()
        {
            return String.IsNullOrEmpty(navigatorControl?.Text);
        }

        /// <summary>
        /// openByStrgO is not used; the list is opened the same way regardless.
        /// </summary>
        protected override void OpenNavigator(Control navigator, Boolean openByStrgO)
        {
            if (navigatorControl is ComboBox auswahlComboBox)
            {
                auswahlComboBox.DroppedDown = true;
            }
        }

        /// <summary>
        /// Controls that are not a GBComboBox always count as enabled; a GBComboBox counts as
        /// enabled only when not ReadOnly.
        /// </summary>
        public override bool IsNavigatorEnabled()
        {
            return !(navigatorControl is GBComboBox navigatorComboBox) || !navigatorComboBox.ReadOnly;
        }
    }

}
