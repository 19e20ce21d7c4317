/*
 * Manages the tabbed pages of the address control, creating each page's list control the first
 * time its tab is selected and feeding it the current address. Tab changes run through
 * tab_SelectedIndexChanged, which either runs a stored page action or falls back to
 * OnGBXXXListeIsSelected. Access rights for every tab after the first come from a per-page entry,
 * but the rights to create and merge are taken over from the address page. The summary state is
 * pushed both into the page controls and into the view models.
 */
using System;
using VELVORA.Core.Data;
using DevExpress.XtraLayout;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.Core.Collections;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.Core.Forms;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Collections;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.BL;
using VELVORA.GEObüro.Adresse;
using VELVORA.GEObüro.Phone;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAdresse : ZusammenfassungGBObjekt, ISettingItemGenerator, IPresetAdresse, IKonfigurierbarerDialog
    {
        private void OnGridListPageIsSelected<TControl, TViewModel>(Lazy<TControl> createControl)
            where TControl : MultiObjektView<TViewModel>
            where TViewModel : MultiObjektViewModel
        {
            // The Lazy builds the control at most once; CreateOrGetControl reports whether it was
            // just placed on the page.
            TControl control;
            SuspendDrawing();
            try
            {
                var page = (LayoutControlGroup)tab.SelectedTabPage;
                var (c, isNew) = CreateOrGetControl(page, createControl.Value);
                control = (TControl)c;

                // The handler is attached only once per new control. Re-applying ReadOnly after
                // each column adjustment keeps the grid's editability in line with the form.
                if (isNew)
                {
                    var provider = control.MainControl as IAutoGridColumnManagerProvider;
                    if (provider != null)
                    {
                        provider.AutoGridColumnManager.AfterAdjustColumns += (_, __) =>
                        {
                            control.ReadOnly = ReadOnly;
                        };
                    }
                }
                SetZusammenfassung();
                control.ViewModel.IsZusammenfassungsAnsichtActive = IsZusammenfassungAktiv;
                // Loading runs last, so the view model already knows the summary state when it
                // loads the selected ids.
                Command.Execute(control.ViewModel.LoadCommand, ViewModel.Ids);
            }
            finally
            {
                ResumeDrawing();
            }
        }

        private void SetZusammenfassung()
        {
            var zugriffsrecht = GetZugriffsrecht() as GBZugriffsrecht;
            var isOberAdresse = IsOberAdresse();
            // Passing null applies the summary state without a specific list control.
            setZusammenfassung(null, isOberAdresse, zugriffsrecht);
        }

        protected override void setControlsForZusammenfassung(GBXXXListe gbListe, bool enableZusammenfassung, GBZugriffsrecht recht)
        {
            base.setControlsForZusammenfassung(gbListe, enableZusammenfassung, recht);
            // Keeps the view model's flag matching the state the base class just applied.
            ViewModel.IsZusammenfassungsAnsichtActive = IsZusammenfassungAktiv;
        }
    
        private bool IsOberAdresse()
        {
            // True only when the selected tree node has at least one child node, counting all
            // levels below it.
            return adressTree.SelectedNode != null && adressTree.SelectedNode.GetNodeCount(true) > 0;
        }

        public override VELVORA.GEObüro.Contracts.IGBZugriffsrecht GetZugriffsrecht()
        {
            var recht = base.GetZugriffsrecht();
            if (tab.SelectedTabPageIndex != 0) //0 = Page Adresse
            {
                var baseRecht = recht;
                // The rights key joins the control name and the page name, e.g. a page named
                // Vorgang gives Name + "_Vorgang". The clone is changed below, so the shared entry
                // is left untouched.
                recht = GEObüroMain.getZugriffsRecht(Name + "_" + tab.SelectedTabPage.Name).Clone()
                    as VELVORA.GEObüro.Contracts.IGBZugriffsrecht;

                recht.Neu = baseRecht.Neu; //hier werden die Rechte das neue Onjekt anlegen zu können von der Grandpage übernommen
                recht.Verschmelzen = baseRecht.Verschmelzen;

                if (tab.SelectedTabPage == Extras)
                {
                    // On the Extras page, the whole page is disabled unless saving is allowed.
                    tab.SelectedTabPage.Enabled = recht.Speichern.Erlaubt;
                }
            }

            return recht;
        }

        protected override LayoutControlGroup GetSelectedTabPage()
        {
            return (LayoutControlGroup)tab.SelectedTabPage;
        }

        protected override void tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            base.tab_SelectedIndexChanged(sender, e);
            // No page content is built while no address is current or its id is "-1".
            if (CurrentElem == null) return;
            if (CurrentElem.ElementId == "-1") return;

            if (tab.SelectedTabPage == null) return;

            try
            {
                this.layoutControl1.BeginUpdate();

                // Deleting is only offered on the first tab; the menu rights are refreshed right
                // after.
                deleteable = tab.SelectedTabPageIndex == 0;
                setBearbeitenMenuRechte();

                if (tab.SelectedTabPageIndex > 0)
                {
                    var tabPage = (LayoutControlGroup)tab.SelectedTabPage;
                    Action action;
                    if (dictPageSelection.TryGetValue(tabPage, out var lastSelect))
                        action = lastSelect;
                    else
                        action = () => OnGBXXXListeIsSelected(tabPage);
                    // A null sender runs the action at once. Otherwise it is queued with
                    // BeginInvoke, so it runs after the current selection-change handling has
                    // finished.
                    if (ExecuteFromSetSelect(sender))
                        action();
                    else BeginInvoke(action);
                }
            }
            finally
            {
                this.layoutControl1.EndUpdate();
            }
        }

        private bool ExecuteFromSetSelect(object sender)
        {
            return sender == null;
        }

        private void OnGBXXXListeIsSelected(LayoutGroup tabPage)
        {
            SuspendDrawing();
            try
            {
                GBControl control = null;
                if (tabPage.Items.Count > 0)
                    control = FirstControlFrom(tabPage) as GBControl;
                // The control counts as new when the page has no control yet. The listed page
                // names get no default GBBasisListe here.
                var neu = control == null;
                if (neu)
                {
                    switch (tabPage.Name)
                    {
                        case ClipboardTableName: break;
                        case "Vorgang": break;
                        case "Umsätze": break;
                        case "Extras": break;
                        case "AdresseAdressliste": break;
                        case "AuftragGemarkung": break;
                        case "AuftragAdresse": break;
                        default:
                            control = new GBBasisListe();
                            break;
                    }
                }
                // ReSharper disable once PossibleNullReferenceException
                if (control != null && control.CurrentElem == null && tabPage.Items.Count == 0)
                {
                    control.Name = tabPage.Name;
                    control.ReadOnly = ReadOnly;
                    ((LayoutControlGroup)tabPage).AddItem(control.Name, control).TextVisible = false;
                }

                if (tabPage.Name.Equals("Umsätze"))
                {
                    var args = new VELVORA.Core.Forms.Controls.SelectEventArgs(ClipboardTableName, CurrentElem.ElementId);
                    control.ReadOnly = true;
                    control.SetSelect(args);
                    if (neu)
                    {
                        var form = FindForm() as VELVORAForm;
                        if (form != null)
                        {
                            // Restoring the saved settings can change the selected tab. The index
                            // is saved first and set again afterwards, so the user stays on this
                            // page.
                            var myIndex = tab.SelectedTabPageIndex;

                            form.SettingsController.Restore();

                            tab.SelectedTabPageIndex = myIndex;
                        }
                    }
                }
                else if (control is GBXXXListe)
                {
                    // List pages get the same summary state as the address page, based on the
                    // current rights and on whether the address has sub-addresses.
                    var gbListe = (GBXXXListe)control;

                    var zugriffsrecht = GetZugriffsrecht() as GBZugriffsrecht;
                    var isOberAdresse = IsOberAdresse();
                    setZusammenfassung(gbListe, isOberAdresse, zugriffsrecht);
                }
            }
            finally
            {
                ResumeDrawing();
            }
        }

        public static string AdressenAuftragsFilter(string adressID)
        {
            // A value that doesn't parse becomes -1, so only an integer is placed in the filter:
            // "42" gives "#Adresse = 42", "abc" gives "#Adresse = -1".
            var id = int.TryParse(adressID, out var parsedId) ? parsedId : -1;
            return $"GBAuftrag.ID IN (SELECT #Auftrag FROM GBAuftragAdresse WHERE GBAuftragAdresse.#Adresse = {id})";
        }
    }
}
