/*
 * Couples a selection navigator with the record it loads. It tracks the selected id, decides when
 * a selection change calls loadData, keeps a back/forward list of visited values and adds selected
 * items to the application-wide history. Subclasses supply the navigator through the abstract
 * members. Initialize places the control in a panel, hooks key presses and the object controller's
 * change callback, and picks the starting id; only then does it subscribe to selection changes.
 * Loading is suppressed by a one-shot flag that PreventNextLoading sets and that is cleared after
 * a selection or load.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public abstract class NavigatorManagerBase : INavigatorManager
    {
        public Control NavigatorControl { get { return navigatorControl; } }

        public bool IsHistoryActive { get; set; } = true;

        public const int IdForDataBinding = -100;
        /// <summary>
        /// NewId marks the placeholder "new entry" item in the navigator, and elementIdNeu is the
        /// same id in the string form used by element ids.
        /// </summary>
        public const int NewId = -1;

        public const string elementIdNeu = "-1";
        public const string NewItemText = "Neuer Eintrag";

        protected readonly Control navigatorControl;
        protected readonly Control focusControl;

        /// <summary>
        /// One-shot suppression flag, set by key presses and by selecting a new element, read by
        /// IsLoadByNavigatorChangedAllowed and cleared by AllowNextLoading.
        /// </summary>
        private bool dontLoadForTheNextSelectedIndexChanged = false;

        private readonly Action<object> loadData;
        private readonly Func<IGBZugriffsrecht> zugriffsrecht;
        private readonly Func<bool> isLoadable;
        private readonly IExecutor executor;

        /// <summary>
        /// Back/forward list of visited selected values; verlaufPosition is the index of the
        /// current entry and stays -1 while the list is empty.
        /// </summary>
        ArrayList verlaufListe = new ArrayList();
        int verlaufPosition = -1;

        public abstract string GetTyp();

        protected abstract void OnDoubleClick(Action action);

        public abstract bool IsNavigatorEnabled();

        protected abstract void OpenNavigator(Control navigator, bool openByStrgO);

        public abstract object SelectedValue { get; set; }

        public abstract string? Text { get; }

        protected abstract void AddItem(string caption, int id);

        protected abstract Core.Forms.Controls.BaseComboBox.ComboItem GetComboItem();

        protected abstract void RegisterForSelectedIndexChanged();

        protected abstract string GetLastHistoryValueFromNavigator();

        protected abstract void LoadIdIntoNavigator(object id, bool forceReload);

        protected abstract void ClearItems();

        public abstract void SetText(string text);

        public abstract void ResetNavigator();

        protected abstract bool IsAuswahlComboBoxEmpty();

        public event Action ComboboxIsEmpty;




        /// <summary>
        /// lastselectedValue is the last cached selection, used for history and IsLoaded checks;
        /// isLoadingValue holds the value being passed to loadData to stop a second load of it;
        /// isNavigating is true during NavigateTo so back/forward moves are not recorded.
        /// </summary>
        object lastselectedValue;
        object isLoadingValue;
        bool isNavigating;

        protected NavigatorManagerBase(Control focusControl, Control navigator, Action<object> loadData, Func<IGBZugriffsrecht> zugriffsrecht, Func<bool> isLoadable, IExecutor executor)
        {
            this.zugriffsrecht = zugriffsrecht;
            this.loadData = loadData;
            // When no separate focus control is given, the navigator itself is used, and
            // OnLoadData then skips its focus check because both fields hold the same reference.
            this.focusControl = focusControl ?? navigator;
            this.navigatorControl = navigator;
            this.isLoadable = isLoadable;
            this.executor = executor;
            // Virtual call during construction: fields of the derived class are not yet assigned
            // when this runs.
            OnDoubleClick(OpenForm);
        }

        protected void OpenForm()
        {
            // Nothing is opened without a selection; otherwise the executor receives the navigator
            // type and the selected id as text.
            if (SelectedValue is null)
            {
                return;
            }

            var name = GetTyp();
            var id = SelectedValue.ToString();

            executor.Execute(name, id);
        }

        protected void OnComboboxIsEmpty()
        {
            ComboboxIsEmpty?.Invoke();
        }

        /// <summary>
        /// When true, selection changes load data even while the one-shot suppression flag is set;
        /// ActivateMouseScrollWorkaround switches it on.
        /// </summary>
        [DefaultValue(false)]
        public bool AlwaysHandleAuswahlComboSelectedIndexChanged { get; set; } = false;

        public void OpenNavigator(bool openByStrgO)
        {
            var nav = NavigatorControl;

            if (nav is null)
            {
                return;
            }

            nav.Focus();

            OpenNavigator(nav, openByStrgO);
        }

        public void ActivateMouseScrollWorkaround()
        {
            AlwaysHandleAuswahlComboSelectedIndexChanged = true;
        }

        public void AddAndSelectNeuItemToAuswahlCombobox()
        {
            // na dann eintrag vom neu-eintrag hinzufügen
            SelectedValue = NewId; // muss gesetzt werden, weil davon abhängig ob der nav_neu eintrag hinzugefügt wird oder nicht.
            // The placeholder item is added and selected again whenever the navigator ends up with
            // no selection or with NewId after the assignment above.
            if (SelectedValue == null || NewId.Equals(SelectedValue))
            {
                AddItemNeuerEintragToCombobox();
                SelectedValue = NewId;
            }
            // SelectedValue is normally NewId at this point, so the value is cached only when the
            // navigator kept some other value.
            if (!IsNewId(SelectedValue))
            {
                CacheSelectedValue();
            }
        }

        private void AddItemNeuerEintragToCombobox()
        {
            AddItem(NewItemText, NewId);
        }

        /// <summary>
        /// Records the current selection in the global history and in the back/forward list. This
        /// happens only when something is selected and it differs from the cached value. In that
        /// case the return value is the selection as text, otherwise the given id unchanged.
        /// Example: called with "5" while 12 is newly selected, it returns "12".
        /// </summary>
        public string AddSelectedItemToHistory(string id)
        {
            if (!ExistSelectedValueInAuswahlCombobox())
            {
                return id;
            }

            if (!IsSelectedValueDifferentToLastSelectedValue())
            {
                return id;
            }

            var item = GetComboItem();
            AddSelectedItemToHistory(item);
            AddToVerlauf();

            // das muss drinnen sein, weil ansonsten funktioniert der verlauf nicht
            id = SelectedValue.ToString();

            return id;
        }

        private void AddSelectedItemToHistory(Core.Forms.Controls.BaseComboBox.ComboItem item)
        {
            static bool IsNewItem(Core.Forms.Controls.BaseComboBox.ComboItem c)
            {
                return c.Wert.Equals(NewId);
            }

            static bool IsIdItem(Core.Forms.Controls.BaseComboBox.ComboItem d)
            {
                // Only non-negative int values count as record ids, so the -1 placeholder and
                // values of other types never reach the history.
                return d.Wert is int id && id > -1;
            }

            if (!IsHistoryActive)
            {
                return;
            }

            if (item is null)
            {
                return;
            }

            if (IsNewItem(item))
            {
                return;
            }

            if (!IsIdItem(item))
            {
                return;
            }

            // A new ComboItem built from the item is stored under the navigator type, and the
            // selection is cached so the same value is not added again on the next call.
            var clonedItem = new Core.Forms.Controls.BaseComboBox.ComboItem(item);
            string typName = GetTyp();
            GEObüroMain.History.Add(typName, clonedItem);
            CacheSelectedValue();
        }

        public void CacheSelectedValue()
        {
            lastselectedValue = SelectedValue;
        }

        public void FocusAuswahlComboboxParent()
        {
            navigatorControl?.Parent?.Focus();
        }

        public event Action<object> Initialized;

        public void Initialize(string id, Control panel, IGBObjekt objektController)
        {
            void AddComboboxToPanel(Control panelContent)
            {
                // A control that already has a parent stays where it is, so a second Initialize
                // does not move it to another panel.
                if (IsBereitsEinemAnderenControlZugewiesen())
                {
                    return;
                }

                navigatorControl.Left = 0;
                // Centres the control vertically, e.g. a 30-pixel panel and a 20-pixel control
                // give Top = 5.
                navigatorControl.Top = (panelContent.Height - navigatorControl.Height) / 2;
                navigatorControl.Width = panelContent.Width;
                navigatorControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                // Control auf den Kopf-Bereich platzieren
                navigatorControl.TabIndex = 1;
                panelContent.Controls.Add(navigatorControl);
                // Child index 0 brings the navigator to the front of the panel's z-order.
                panelContent.Controls.SetChildIndex(navigatorControl, 0);
            }

            bool IsBereitsEinemAnderenControlZugewiesen()
            {
                return navigatorControl.Parent != null;
            }

            void ForceTabStop()
            {
                navigatorControl.TabStop = true;
            }

            void OnKeyDown(Action<object, KeyEventArgs> action)
            {
                navigatorControl.KeyDown += new KeyEventHandler((sender, args) => action(sender, args));
            }

            void SetSelectedValueByCombobox(string ID)
            {
                if (!string.IsNullOrEmpty(ID))
                {
                    // int.Parse throws FormatException for non-numeric text; a null or empty id
                    // clears the selection with DBNull.Value instead.
                    var intID = int.Parse(ID);
                    SelectedValue = intID;
                }
                else
                {
                    SelectedValue = DBNull.Value;
                }
            }

            AddComboboxToPanel(panel);

            // The object controller calls ProcessLoadData when it reports a navigator change.
            objektController.RegisterForNavigatorChange(ProcessLoadData);

            OnKeyDown((sender, e) =>
            {
                // Any key except Ctrl on its own or Ctrl+V sets the one-shot flag, so the
                // selection change that follows typing in the navigator does not load data.
                if (e.KeyCode != Keys.ControlKey)
                {
                    if (e.KeyCode != Keys.V || e.Modifiers != Keys.Control)
                    {
                        PreventNextLoading();
                    }
                }
            });

            ForceTabStop();

            // sonst wird der letzte Wert geladen
            if (id == null)
            {
                // Falls back to the navigator's last history value, which is null when history is
                // switched off.
                id = GetLastHistoryValue();
            }

            if (id != null)
            {
                // Bei Verwendung von Filtern und Grids in der Übersicht kann es dazu kommen dass der letzte Wert nicht in der Liste enthalten ist
                // dadurch entsteht ein Fehler. Der nachfolgende Code verhindert das.
                SetSelectedValueByCombobox(id);
            }

            // Subscribed last, so setting the starting value above does not go through
            // OnItemSelected.
            RegisterForSelectedIndexChanged();

            Initialized?.Invoke(this);
        }

        public string GetLastHistoryValue()
        {
            if (!IsHistoryActive)
            {
                return null;
            }

            return GetLastHistoryValueFromNavigator();
        }

        public bool IsLoadByNavigatorChangedAllowed()
        {
            return !dontLoadForTheNextSelectedIndexChanged || AlwaysHandleAuswahlComboSelectedIndexChanged;
        }

        public bool IsSelectedValueDifferentToLastSelectedValue()
        {
            // Also true when nothing has been cached yet.
            return lastselectedValue == null || !lastselectedValue.Equals(SelectedValue);
        }

        protected bool ExistSelectedValueInAuswahlCombobox()
        {
            return SelectedValue != null;
        }

        public void LoadIdIntoCombobox(object id, bool withReload = false)
        {
            if (id is null)
            {
                return;
            }

            // achtung bei withReload darf NIEMALS die Abfrage, ob der Wert bereits verwendet wird davor stehen.
            // Siehe z.B. User-Navigator im Termin-Editor!
            if (!withReload && IsSelectedValue(id))
            {
                return;
            }

            // A forced reload is dropped for the placeholder ids "-1" and -1, so only real records
            // are reloaded.
            withReload = withReload && !IsNewId(id);

            LoadIdIntoNavigator(id, withReload);
            this.SelectedValue = id;
        }

        private bool IsNewId(object id)
        {
            return elementIdNeu.Equals(id) || NewId.Equals(id);
        }

        private bool IsSelectedValue(object id)
        {
            // Compares references first, then string forms, so int 5 and "5" count as the same
            // selection.
            return SelectedValue == id || (SelectedValue != null && id != null && SelectedValue.ToString().Equals(id.ToString()));
        }

        public void AllowNextLoading()
        {
            dontLoadForTheNextSelectedIndexChanged = false;
        }

        public void PreventNextLoading()
        {
            dontLoadForTheNextSelectedIndexChanged = true;
        }

        public void SelectCurrentElementInAuswahlCombobox(IGBObjekt objektController)
        {
            if (IsCurrentElementNeu(objektController))
            {
                SelectCurrentElementInAuswahlComboboxForNew();
            }
            else
            {
                SelectCurrentElementInAuswahlComboboxForExisting(objektController);
            }
        }

        public void SetIdToAuswahlCombobox(string value, bool withReload = false)
        {
            if (IsNewId(value))
            {
                ClearItems();
            }

            if (value == null)
            {
                SelectedValue = value;
                return;
            }
            
            // Only "-1" gets here after the items were cleared above; SetNeuerEintrag then adds
            // the placeholder if the user may create entries.
            if (value == elementIdNeu)
            {
                SetNeuerEintrag();
                return;
            }

            var idValue = GetIdValue(value);

            if (idValue.HasValue)
            {
                // int.Equals with a boxed value is only true for an int, so a selected "7" does
                // not match 7 and the id is loaded again.
                if (!idValue.Value.Equals(SelectedValue))
                {
                    LoadAndSelectCombobox(idValue.Value, withReload);
                }
            }
        }

        private int? GetIdValue(object value)
        {
            if (IsValueNullOrEmpty(value))
            {
                return null;
            }

            if (value is int)
            {
                return (int) value;
            }

            // Convert.ToInt32 throws FormatException for text that is not a number, such as "abc".
            return Convert.ToInt32(value);
        }

        private bool IsValueNullOrEmpty(object value)
        {
            if (value == null)
            {
                return true;
            }

            if (value is string && string.IsNullOrEmpty((string)value))
            {
                return true;
            }

            return false;
        }

        protected bool IsUserAction()
        {
            var form = GetFormDetail();
            // Counts as a user action only on a FormDetail that is ready, not updating and not
            // disposed, with the navigator not disposed either; navigators on other forms never
            // qualify.
            return form is not null && form.IsFormReadyToUse() && !form.IsUpdating() && !IsDisposing();
        }

        protected bool IsFocusOnForm()
        {
            var form = GetFormDetail();
            return IsFocusOnForm(form);
        }

        private bool IsFocusOnForm(FormDetail form)
        {
            if (form is null)
            {
                return false;
            }

            return form.ContainsFocus;
        }

        private bool IsDisposing()
        {
            if (navigatorControl.IsDisposed)
            {
                return true;
            }

            var form = GetFormDetail();

            if (form?.IsDisposed ?? false)
            {
                return true;
            }

            return form?.IsDisposing ?? false;
        }

        private FormDetail GetFormDetail()
        {
            return navigatorControl.FindForm() as FormDetail;
        }

        /// <summary>
        /// Selection-change handler: it loads only when loading is possible, the change counts as a
        /// user action, suppression allows it and the value is not the cached one. Any non-null
        /// selection then clears the one-shot flag.
        /// </summary>
        protected void OnItemSelected()
        {
            if (!isLoadable())
            {
                return;
            }
            
            if (!IsUserAction())
            {
                return;
            }

            if (IsLoadByNavigatorChangedAllowed() && !IsLoaded())
            {
                OnLoadData();
            }

            if (IsItemSelected())
            {
                AllowNextLoading();
            }
        }

        private bool IsItemSelected()
        {
            return SelectedValue != null;
        }

        public object GetHistoryItem()
        {
            var accessToSelected = SelectedValue;
            // Pairs the navigator's displayed text with the current selection in a new combo item.
            return new Core.Forms.Controls.BaseComboBox.ComboItem(Text, accessToSelected);
        }

        protected void SetNeuerEintrag()
        {
            var zugriff = zugriffsrecht();

            // Without access rights everything is allowed; with rights, a missing Neu entry counts
            // as denied, and a denied user gets no selection.
            var ok = zugriff is null || (zugriff.Neu?.Erlaubt ?? false);

            if (ok)
            {
                AddAndSelectNeuItemToAuswahlCombobox();
            }
            else
            {
                SelectedValue = null;
            }
        }

        protected void ProcessLoadData()
        {
            if (!isLoadable())
            {
                return;
            }

            // An empty navigator raises ComboboxIsEmpty instead of loading anything.
            if (IsAuswahlComboBoxEmpty())
            {
                OnComboboxIsEmpty();
                return;
            }

            OnLoadData();

            // The suppression flag is cleared only if the navigator still has items after the
            // load.
            if (!IsAuswahlComboBoxEmpty())
            {
                AllowNextLoading();
            }
        }

        private void LoadAndSelectCombobox(int idValue, bool withReload)
        {
            LoadIdIntoNavigator(idValue, withReload);
            SelectedValue = idValue;
        }

        public bool LoadNewBySelection { get; set; } = false;

        protected void OnLoadData()
        {
            static bool IsGBAppRunning()
            {
                return BaseDataRowViewModel.SystemStarted;
            }

            if (!IsGBAppRunning())
            {
                return;
            }

            // Loading is skipped while a separate focus control has the focus.
            if (focusControl is not null && !ReferenceEquals(focusControl, navigatorControl) && focusControl.Focused)
            {
                return;
            }

            if (IsDisposing())
            {
                return;
            }

            // The placeholder is not loaded unless LoadNewBySelection is set.
            if (!LoadNewBySelection && IsNewId(SelectedValue))
            {
                return;
            }

            if (isLoadingValue != null && isLoadingValue.Equals(SelectedValue))
            {
                return;
            }

            try
            {
                // Set before AddToVerlauf and loadData so a nested selection change for the same
                // value returns early; the finally block clears it even if loadData throws.
                isLoadingValue = SelectedValue;
                AddToVerlauf();

                loadData(SelectedValue);
            }
            finally
            {
                isLoadingValue = null;
            }
        }

        private bool IsCurrentElementNeu(IGBObjekt objektController)
        {
            return objektController.CurrentElem.ElementId == elementIdNeu;
        }

        private bool IsLoaded()
        {
            return SelectedValue?.Equals(this.lastselectedValue) ?? false;
        }

        private void SelectCurrentElementInAuswahlComboboxForExisting(IGBObjekt objektController)
        {
            // The element id is converted to an int; the "-1" case is handled by the other branch.
            this.SelectedValue = Convert.ToInt32(objektController.CurrentElem.ElementId);
        }

        private void SelectCurrentElementInAuswahlComboboxForNew()
        {
            // Suppress, add the placeholder, then cache it, so the next selection change neither
            // loads nor counts as unloaded.
            this.PreventNextLoading();
            this.AddAndSelectNeuItemToAuswahlCombobox();
            this.CacheSelectedValue();
        }

        public void NavigateToNext()
        {
            if (this.CanNavigateToNext())
            {
                this.NavigateTo(true);
            }
        }

        public void NavigateToPrevious()
        {
            if (this.CanNavigateToPrevious())
            {
                this.NavigateTo(false);
            }
        }

        public bool CanNavigateToNext()
        {
            // Example: three entries at position 1 allow both next (1 < 2) and previous (1 > 0).
            return verlaufPosition < verlaufListe.Count - 1;
        }

        public bool CanNavigateToPrevious()
        {
            return verlaufPosition > 0;
        }

        protected void NavigateTo(bool next)
        {
            // Moving needs at least two entries; the callers' Can checks keep the index inside the
            // list.
            if (verlaufListe.Count <= 1)
            {
                return;
            }

            try
            {
                // Set while SelectedValue changes so that a load triggered by this change does not
                // append the value to the list again.
                isNavigating = true;
                int suchRichtung = next ? 1 : -1;

                verlaufPosition += suchRichtung;
                SelectedValue = verlaufListe[verlaufPosition];
            }
            finally
            {
                isNavigating = false;
            }
        }

        private void AddToVerlauf()
        {
            if (!IsHistoryActive)
            {
                return;
            }

            if (isNavigating)
            {
                return;
            }

            if (SelectedValue == null)
            {
                return;
            }

            var intSelekt = SelectedValue;
            if (SelectedValue == null)
            {
                return;
            }

            // The -1 placeholder is never recorded.
            if (intSelekt is int && ((int)intSelekt) == -1)
            {
                return;
            }

            // Wert ist der gleiche wie der aktuelle
            if (verlaufPosition >= 0 && verlaufListe[verlaufPosition].Equals(intSelekt))
            {
                return;
            }

            // Selecting after going back drops the forward entries, e.g. list [A, B, C] at
            // position 0 plus D becomes [A, D] at position 1.
            int lastItemIndex = verlaufListe.Count - 1;
            //soll vor vorhistorische wertelöschen
            if (verlaufPosition < lastItemIndex)
            {
                for (int i = lastItemIndex; i > verlaufPosition; i--)
                {
                    verlaufListe.RemoveAt(i);
                }
            }

            verlaufListe.Add(SelectedValue);
            verlaufPosition = verlaufListe.Count - 1;
        }
    }
}
