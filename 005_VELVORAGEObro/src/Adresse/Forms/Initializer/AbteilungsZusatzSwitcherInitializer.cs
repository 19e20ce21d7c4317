/*
 * Keeps the department and addendum layout items of a form in step with the company layout item
 * and two check buttons. The constructor hooks one visibility initializer to the department check
 * button for each of the two items, and each handler cancels a visibility change that IsAnzeigbar
 * rejects. When the company item is shown or hidden, SetVisibliltyBy sets both items from the
 * department check button and then rereads their data bindings.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core.Forms.Initializer;
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace VELVORA.GEObüro.Adresse.Forms.Initializer
{
    /// <summary>
    /// Initialisiert die LayoutControlItems 
    /// setzt die Sichtbarkeit der LayoutControlItems 
    /// für den Abteilungs und Zusatz Editor
    /// abhängig der Chechbutton State 
    /// die man sich ansehen möchte.
    /// </summary>
    internal class AbteilungsZusatzSwitcherInitializer
    {
        private readonly LayoutControlItem layoutControlItemFirma;
        private readonly LayoutControlItem layoutControlItemZusatz;
        private readonly LayoutControlItem layoutControlItemAbteilung;
        private readonly CheckButton checkButtonAbteilung;
        private readonly CheckButton checkButtonFirma;

        public AbteilungsZusatzSwitcherInitializer(LayoutControlItem layoutControlItemFirma,
                                                   LayoutControlItem layoutControlItemZusatz,
                                                   LayoutControlItem layoutControlItemAbteilung,
                                                   CheckButton checkButtonAbteilung,
                                                   CheckButton checkButtonFirma)
        {
            this.layoutControlItemFirma = layoutControlItemFirma;
            this.layoutControlItemZusatz = layoutControlItemZusatz;
            this.layoutControlItemAbteilung = layoutControlItemAbteilung;
            this.checkButtonAbteilung = checkButtonAbteilung;
            this.checkButtonFirma = checkButtonFirma;
            // The department item may change visibility only while it is visible or while the
            // company check button is checked.
            new CheckButtonLayoutItemVisibilityInitializer(checkButtonAbteilung, layoutControlItemAbteilung)
                .ChangingVisible += (sender, e) => e.Cancel = !IsAnzeigbar(checkButtonFirma, (BaseLayoutItem)sender, true);

            // The addendum item uses the opposite rule: it may change while visible or while the
            // company check button is unchecked.
            new CheckButtonLayoutItemVisibilityInitializer(checkButtonAbteilung, layoutControlItemZusatz)
                .ChangingVisible += (sender, e) => e.Cancel = !IsAnzeigbar(checkButtonFirma, (BaseLayoutItem)sender, false);

            // Shown and Hidden pass true and false, so the company item's own visibility decides
            // which of the two items stays visible.
            layoutControlItemFirma.Shown += (__, _) => SetVisibliltyBy(true);
            layoutControlItemFirma.Hidden += (__, _) => SetVisibliltyBy(false);

        }       
        
        // return true wenn das item sichtbar ist oder
        // der Firma CheckButton dem gewünschten Zustand entspricht
        private bool IsAnzeigbar(CheckButton checkButtonFirma, BaseLayoutItem item, bool firmaChecked)
        {
            // A visible item may always change. A hidden item may change only when the company
            // button's Checked equals firmaChecked. For example, a hidden department item with the
            // company button unchecked gives false.Equals(true), which is false, so the change is
            // cancelled.
            return item.Visible switch
            {
                false => checkButtonFirma.Checked.Equals(firmaChecked),
                _ => true,
            };
        }
        /// <summary>
        /// Setzt die Sichtbarkeit des AbteilungsItems 
        /// und ZusatzItems anhand der CheckButtonChecked 
        /// </summary>        
        private void SetVisibliltyBy(bool firmaVisible)
        {
            // With the department button checked, exactly one item is shown: department when the
            // company item is visible, addendum when it is hidden. With the button unchecked, both
            // stay hidden.
            if (checkButtonAbteilung.Checked)
            {
                layoutControlItemZusatz.Visibility = firmaVisible ? LayoutVisibility.Never : LayoutVisibility.Always;
                layoutControlItemAbteilung.Visibility = firmaVisible ? LayoutVisibility.Always : LayoutVisibility.Never;
            }
            else
            {
                layoutControlItemZusatz.Visibility = LayoutVisibility.Never;
                layoutControlItemAbteilung.Visibility = LayoutVisibility.Never;
            }

            // The bindings are reread after the visibility change so both editors show the current
            // source values.
            RefreshBindingDataInControl(layoutControlItemZusatz);
            RefreshBindingDataInControl(layoutControlItemAbteilung);
        }

        private void RefreshBindingDataInControl(LayoutControlItem item)
        {
            // item.Control must be set, because its DataBindings is read without a null check.
            foreach (Binding b in item.Control.DataBindings)
                b.ReadValue();
        }
    }
}
