/*
 * Adds a small button next to each TextBox whose SpezielleAufteilungActive extender property is
 * set, and lets the user attach an AnteilsAufteilung (a split into shares) to that box. The button
 * is created or replaced whenever the TextBox gets a parent. The TextBox and its button point at
 * each other through their Tag properties. Clicking the button opens a borderless popup with a
 * SpezielleAufteilungControl, whose checkbox creates or drops the split kept in buttonHash under
 * that button. Losing focus copies the box's number into the split's total, and the button's
 * colour shows whether a split exists.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Domain.Rechnung;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    /// <summary>
    /// Zusammenfassung für AufteilungsExtender.
    /// </summary>
    [ProvideProperty("SpezielleAufteilungActive", typeof(TextBox))]
    [ProvideProperty("LateDataBindProvider", typeof(LateDataBindProvider))]
    public class AufteilungsExtender : Component, IExtenderProvider
    {
        /// <summary>
        /// Set in SetLateDataBindProvider; its CheckChangesControl event is answered by
        /// lateDataBindProvider_CheckChangesControl.
        /// </summary>
        private LateDataBindProvider lateDataBindProvider;
        /// <summary>
        /// Membership in this list is the value of SpezielleAufteilungActive for a TextBox.
        /// </summary>
        private ArrayList controlList = new ArrayList();
        /// <summary>
        /// Key is a button, value its AnteilsAufteilung; a button with no entry has no split, and
        /// button_Click presets the checkbox from that.
        /// </summary>
        private System.Collections.Hashtable buttonHash = new System.Collections.Hashtable();
        /// <summary>
        /// Popup state for one open popup at a time; button_Click sets these and form_Deactivate
        /// clears form and activeButton.
        /// </summary>
        private Form form;
        private SpezielleAufteilungControl aufteilungsControl;
        private Button activeButton;
        /// <summary>
        /// Only ever set to true, in button_Click, so after the first click every change check is
        /// cancelled.
        /// </summary>
        private bool changed;

        public AufteilungsExtender()
        {
        }

        public AufteilungsExtender(IContainer parent)
            : this()
        {
            // Adding to the container ties this component's disposal to the container's.
            parent.Add(this);
        }

        #region implemtierung IExtenderProvider
        // Bestimmen, ob das angefügte Objekt erweitert werden soll.
        public bool CanExtend(Object extendee)
        {
            return extendee is System.Windows.Forms.TextBox || extendee is LateDataBindProvider;
        }

        [DefaultValue(false)]
        public bool GetLateDataBindProvider(System.ComponentModel.Component component)
        {
            // Ignores the argument and reports true as soon as any provider has been set.
            return (lateDataBindProvider != null);
        }

        // Festlegen des LateDataBindProviders.
        public void SetLateDataBindProvider(System.ComponentModel.Component component, bool found)
        {
            // The cast throws InvalidCastException for anything other than a LateDataBindProvider.
            lateDataBindProvider = (LateDataBindProvider)component;
            lateDataBindProvider.CheckChangesControl += new EventHandler(lateDataBindProvider_CheckChangesControl);
        }

        // Ermitteln des aktuellen Werts der "SpezielleAufteilungActive"-Erweiterungseigenschaft.
        [DefaultValue(false)]
        public bool GetSpezielleAufteilungActive(System.ComponentModel.Component component)
        {
            return controlList.Contains(component);
        }

        // Festlegen des Werts der "SpezielleAufteilungActive"-Erweiterungseigenschaft.
        [DefaultValue(false)]
        public void SetSpezielleAufteilungActive(System.ComponentModel.Component component, bool aufteilen)
        {
            // Components that are not TextBoxes are silently ignored.
            if (component is System.Windows.Forms.TextBox)
            {
                if (aufteilen)
                {
                    // The Contains check keeps a repeated true from subscribing the handlers
                    // twice.
                    if (!controlList.Contains(component))
                    {
                        controlList.Add(component);
                        ((System.Windows.Forms.TextBox)component).LostFocus += new System.EventHandler(AufteilungsExtender_LostFocus);
                        ((System.Windows.Forms.TextBox)component).ParentChanged += new System.EventHandler(AufteilungsExtender_ParentChanged);
                    }
                }
                else if (controlList.Contains(component))
                {
                    controlList.Remove(component);
                    // The box's button is taken off its parent before the handlers are detached.
                    removeButton((System.Windows.Forms.Control)component);
                    ((System.Windows.Forms.TextBox)component).LostFocus -= new System.EventHandler(AufteilungsExtender_LostFocus);
                    ((System.Windows.Forms.TextBox)component).ParentChanged -= new System.EventHandler(AufteilungsExtender_ParentChanged);
                }
            }
        }
        
        #endregion

        #region private methoden
        /// <summary>
        /// Places a 20-pixel-wide button flush to the right of the control at the same top and
        /// height; e.g. Left 100 and Width 80 give the button Left 180. The control must already
        /// have a parent.
        /// </summary>
        private System.Windows.Forms.Button addButton(System.Windows.Forms.Control control)
        {
            Button button = new Button();
            button.Text = "+";
            button.Tag = control;
            // This overwrites the box's Tag; AufteilungsExtender_LostFocus relies on it to find
            // the button in buttonHash.
            control.Tag = button;
            button.Click += new System.EventHandler(this.button_Click);
            button.Width = 20;
            button.Height = control.Height;
            button.Left = control.Left + control.Width;
            button.Top = control.Top;
            control.Parent.Controls.Add(button);
            // Becoming visible loads the split and sets the button's look, see
            // button_VisibleChanged.
            button.VisibleChanged += new EventHandler(button_VisibleChanged);
            return button;
        }

        /// <summary>
        /// Finds the sibling button whose Tag is this box; with no parent there is nothing to
        /// search and nothing is removed.
        /// </summary>
        private void removeButton(System.Windows.Forms.Control textControl)
        {
            if (textControl.Parent == null)
            { return; }
            System.Windows.Forms.Control buttonControl = null;
            foreach (System.Windows.Forms.Control control in textControl.Parent.Controls)
            {
                if (control is System.Windows.Forms.Button)
                {
                    if (control.Tag == textControl)
                    {
                        buttonControl = control;
                        break;
                    }
                }
            }
            if (buttonControl != null)
            { textControl.Parent.Controls.Remove(buttonControl); }
            // This drops the split of every button, not only this box's.
            buttonHash.Clear();
        }

        private void setButtonColor(System.Windows.Forms.Button button)
        {
            if (!(buttonHash[button] is AnteilsAufteilung))
            {
                // A fresh Button supplies the default background colour.
                button.BackColor = new Button().BackColor;
                button.Text = "+";
            }
            else
            {
                // A green "o" marks a button that has a split; "+" means none.
                button.BackColor = Color.LightGreen;
                button.Text = "o";
            }
            button.Refresh();
        }

        private String findPropertyName(Control control)
        {
            return lateDataBindProvider.GetObjectPropertyName(control);
        }
        
        private void button_Click(object sender, EventArgs e)
        {
            // Set even if the user changes nothing in the popup.
            changed = true;
            activeButton = sender as Button;
            aufteilungsControl = new SpezielleAufteilungControl();
            aufteilungsControl.Dock = DockStyle.Fill;
            form = new Form();
            // Clicking anywhere outside the popup deactivates it, which closes it and recolours
            // the button.
            form.Deactivate += new EventHandler(form_Deactivate);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ControlBox = false;
            form.ShowInTaskbar = false;
            form.TopMost = true;
            form.StartPosition = FormStartPosition.Manual;
            // The popup takes the control's size.
            form.Width = aufteilungsControl.Width;
            form.Height = aufteilungsControl.Height;
            form.Controls.Add(aufteilungsControl);
            // form_Deactivate brings this owner back to front.
            form.Owner = activeButton.FindForm();
            AbrechnungsartDetailForm abrechnungsartDetailForm = (AbrechnungsartDetailForm)activeButton.FindForm();
            aufteilungsControl.checkboxAufteilen.CheckedChanged += new EventHandler(checkboxAufteilen_CheckedChanged);
            // The handler is attached first so that loading an existing split runs it; the
            // explicit call below makes sure the split is shown with a refreshed total.
            aufteilungsControl.checkboxAufteilen.Checked = buttonHash.ContainsKey(activeButton);
            if (aufteilungsControl.checkboxAufteilen.CheckState == CheckState.Checked)
            {
                checkboxAufteilen_CheckedChanged(this, new EventArgs());
            }
            // The popup's top-left goes to the screen point just below the button's bottom-left
            // corner.
            Point location = activeButton.Parent.PointToScreen(new Point(activeButton.Left, activeButton.Bottom));
            form.Location = location;
            form.Show();
            form.BringToFront();
        }

        private void AufteilungsExtender_ParentChanged(object sender, EventArgs e)
        {
            // Only TextBoxes subscribe to this event, so the cast holds.
            System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)sender;
            if (textBox.Parent != null)
            {
                // Removing first keeps the new parent from getting a second button for the same
                // box.
                removeButton(textBox);
                addButton(textBox);
            }
        }

        private void addAufteilung(Button button)
        {
            AnteilsAufteilung aufteilung = getAufteilung((Control)button.Tag);
            if (aufteilung != null)
            {
                buttonHash[button] = aufteilung.Clone();
            }
        }
        #endregion

        #region eventhandler
        private void form_Deactivate(object sender, EventArgs e)
        {
            // The owner is raised before closing so the detail form is on top again.
            form.Owner.BringToFront();
            form.Close();
            form = null;
            // activeButton is still set here and is cleared only after recolouring.
            setButtonColor(activeButton);
            activeButton = null;
        }

        private void button_VisibleChanged(object sender, EventArgs e)
        {
            // In the designer no split is loaded.
            if (!DesignMode && ((Button)sender).Visible)
            {
                addAufteilung((Button)sender);
                setButtonColor((Button)sender);
            }
        }

        private AnteilsAufteilung getAufteilung(Control control)
        {
            return null;
        }

        /// <summary>
        /// Returns 0 for TextBox types other than the two numeric ones; the currency value is cast
        /// to float.
        /// </summary>
        private float getTextBoxValue(TextBox sender)
        {
            float value = 0;
            if (sender is GBFloatTextBox)
            {
                value = ((GBFloatTextBox)sender).Value;
            }
            else if (sender is GBCurrencyTextBox)
            {
                value = (float)((GBCurrencyTextBox)sender).Value;
            }
            return value;
        }

        private void AufteilungsExtender_LostFocus(object sender, EventArgs e)
        {
            AnteilsAufteilung aufteilung = buttonHash[((Control)sender).Tag] as AnteilsAufteilung;
            if (aufteilung != null)
            {
                float value = getTextBoxValue((TextBox)sender);
                // E.g. a box showing 250 sets GesamtAnteil to 250, then RefreshAnteile recomputes
                // the shares from it.
                aufteilung.GesamtAnteil = value;
                aufteilung.RefreshAnteile();
            }
        }

        private void checkboxAufteilen_CheckedChanged(object sender, EventArgs e)
        {
            // Checking creates the split on first use and binds it to the popup; unchecking
            // removes it, so the button reverts to "+" when the popup closes.
            if (aufteilungsControl.checkboxAufteilen.CheckState == CheckState.Checked)
            {
                AnteilsAufteilung anteilsAufteilung = buttonHash[activeButton] as AnteilsAufteilung;
                if (anteilsAufteilung == null)
                {
                    anteilsAufteilung = new AnteilsAufteilung();
                    buttonHash[activeButton] = anteilsAufteilung;
                }
                float value = getTextBoxValue((TextBox)activeButton.Tag);
                anteilsAufteilung.GesamtAnteil = value;
                anteilsAufteilung.RefreshAnteile();
                aufteilungsControl.Aufteilung = anteilsAufteilung;
            }
            else
            {
                if (buttonHash.ContainsKey(activeButton))
                {
                    buttonHash.Remove(activeButton);
                }
                aufteilungsControl.Aufteilung = null;
            }
        }
        #endregion

        /// <summary>
        /// Sets GesamtAnteil to -1 on every split stored in buttonHash.
        /// </summary>
        public void AddAufteilungenToAbrechnungsart(Abrechnungsart art)
        {
            foreach (Button button in buttonHash.Keys)
            {
                AnteilsAufteilung aufteilung = buttonHash[button] as AnteilsAufteilung;
                if (aufteilung != null)
                {
                    aufteilung.GesamtAnteil = -1;
                }
            }
        }

        private void lateDataBindProvider_CheckChangesControl(object sender, EventArgs e)
        {
            // The cast assumes the provider always passes CheckChangesEventArgs.
            CheckChangesEventArgs cce = (CheckChangesEventArgs)e;
            // An earlier cancellation is kept; otherwise the check is cancelled exactly when
            // changed is true.
            if (!cce.Cancel)
            {
                cce.Cancel = changed;
            }
        }
    }
}
