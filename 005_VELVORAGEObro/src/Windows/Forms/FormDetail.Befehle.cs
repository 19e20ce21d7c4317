using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Commands;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// What the screens reach through their form: the record navigator over the selection combo,
    /// the menu of the form with its commands, and the form's update and ready states.
    /// </summary>
    public partial class FormDetail
    {
        private INavigatorManager navigatorManager;
        private MenuManager menuManager;
        private DefaultCommand newCommand;
        private DefaultCommand saveCommand;
        private DefaultCommand printCommand;
        private DefaultCommand mergeCommand;
        private DefaultCommand navigateToNextCommand;
        private DefaultCommand navigateToPreviousCommand;
        private bool isFormReadyForUse;
        private bool isFloating;

        /// <summary>
        /// The navigator over the selection combo; null for forms without one. Loading a selected
        /// record goes through SetID and LoadData as for the combo itself.
        /// </summary>
        [Browsable(false)]
        public INavigatorManager NavigatorManager
        {
            get
            {
                if (navigatorManager == null && AuswahlCombo != null)
                {
                    navigatorManager = new GBComboBoxNavigatorManager(AuswahlCombo,
                        () => GEObüroMain.getZugriffsRecht(ObjektController?.Name, true),
                        () => ObjektController?.ReadyForLoading ?? false,
                        null, LoadByNavigator, GEObüroMain.gbform);
                }
                return navigatorManager;
            }
        }

        private void LoadByNavigator(object value)
        {
            ID = value?.ToString();
            LoadData();
        }

        [Browsable(false)]
        public MenuManager MenuManager => menuManager ??= new MenuManager(this, ribbonControl1, ribbonPageGroupObjekt, ribbonPageGroupDrucken,
            barButtonItemNeu, barButtonItemSpeichern, barButtonItemLöschen, barButtonItemAktualisieren, barButtonItemVerschmelzen,
            barButtonItemDokumentvorschau, barButtonItemDokumentErzeugen, barButtonItemVorwärts, barButtonItemRückwärts);

        public DefaultCommand NewCommand => newCommand ??= new DefaultCommand(_ => ObjektController?.OnNeu(), _ => ObjektControl != null);

        public DefaultCommand SaveCommand => saveCommand ??= new DefaultCommand(_ => SaveChanges(), _ => ObjektControl != null);

        public DefaultCommand PrintCommand => printCommand ??= new DefaultCommand(_ => ObjektController?.OnDrucken(), _ => ObjektControl != null);

        /// <summary>
        /// Merging records (Verschmelzen) needs the right to merge on the screen's objects.
        /// </summary>
        public DefaultCommand MergeCommand => mergeCommand ??= new DefaultCommand(_ => ObjektController?.OnVerschmelzen(),
            _ => ObjektControl != null && GEObüroMain.getZugriffsRecht(ObjektController?.Name, true)?.Verschmelzen?.Erlaubt == true);

        public DefaultCommand NavigateToNextCommand => navigateToNextCommand ??=
            new DefaultCommand(_ => NavigatorManager?.NavigateToNext(), _ => NavigatorManager?.CanNavigateToNext() ?? false);

        public DefaultCommand NavigateToPreviousCommand => navigateToPreviousCommand ??=
            new DefaultCommand(_ => NavigatorManager?.NavigateToPrevious(), _ => NavigatorManager?.CanNavigateToPrevious() ?? false);

        public object NavigatorSelectedValue => NavigatorManager?.SelectedValue;

        /// <summary>
        /// An ID of 0 counts as a record, for screens whose records start at 0.
        /// </summary>
        [DefaultValue(false)]
        public bool Id0IsValid { get; set; }

        /// <summary>
        /// The control that takes the focus instead of the navigator, when a screen sets one.
        /// </summary>
        [Browsable(false)]
        public Control ForceFocusableNavigator { get; set; }

        /// <summary>
        /// Lets the form be made ready for loading before the system has started.
        /// </summary>
        [DefaultValue(false)]
        public bool ForceActivate { get; set; }

        public bool IsObjektVisible => ObjektControl?.Visible ?? false;

        public bool IsDisposing => Disposing;

        public void ShowObjekt()
        {
            if (ObjektControl != null)
                ObjektControl.Visible = true;
        }

        public void FocusObjekt()
        {
            ObjektControl?.Focus();
        }

        public void SetReadyForLoading()
        {
            ObjektController?.SetReadyForLoading();
        }

        public void SetFormIsReadyForUse()
        {
            isFormReadyForUse = true;
        }

        /// <summary>
        /// Ready once the opening code has finished with the form, and not while it is being
        /// taken out of the main window or put back.
        /// </summary>
        public bool IsFormReadyToUse()
        {
            return isFormReadyForUse && !isFloating;
        }

        public void BeginFloating()
        {
            isFloating = true;
        }

        public void EndFloating()
        {
            isFloating = false;
        }

        /// <summary>
        /// A floating form shows its own menu; a docked one uses the main window's.
        /// </summary>
        public void FloatActive(bool enable)
        {
            VisibleRibbon(enable);
        }

        public void ActivateAndocken()
        {
            GEObüroMain.gbform.DockMdiForm(this);
        }

        /// <summary>
        /// Taking the focus away from the active control makes it raise Leave, which a form that is
        /// activated without a focus change would otherwise skip.
        /// </summary>
        public void WorkaroundForForceFireLeaveOnActivate()
        {
            if (ActiveControl != null)
                ActiveControl = null;
        }

        public event Action LoadedData;

        public void RaiseLoadedData()
        {
            LoadedData?.Invoke();
        }

        public void ReloadNavigator()
        {
            AuswahlCombo?.Requery();
        }

        public void LoadIdIntoNavigatorCombobox(object id)
        {
            NavigatorManager?.LoadIdIntoCombobox(id);
        }

        public void Reload(string id)
        {
            ID = id;
            LoadData();
        }

        public void PreventNextLoading()
        {
            dontLoadForTheNextSelectedIndexChanged = true;
        }

        public void OnSetIdToAuswahlCombobox(bool withReload)
        {
            NavigatorManager?.SetIdToAuswahlCombobox(ID, withReload);
        }

        /// <summary>
        /// The form cannot be closed while the command runs.
        /// </summary>
        public void PreventFormClosingWhileCommandExecuting(IDefaultCommand command)
        {
            FormClosing += (_, e) =>
            {
                if (command.IsExecuting)
                    e.Cancel = true;
            };
        }

        public void SetFulltextIndexStatus(string status)
        {
            AuswahlLabel.Text = status;
        }

        public void UpdateMenu()
        {
            MenuManager.Update();
        }

        public void SetDruckenBarItemVisible(bool visible)
        {
            MenuManager.VisibleDrucken = visible;
        }

        public void SetMenuIconSize()
        {
            ribbonControl1.Refresh();
        }
    }
}
