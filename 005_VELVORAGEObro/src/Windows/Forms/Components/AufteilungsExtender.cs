/*
 * Adds a "+" button beside each text box that has the split property enabled, and lets the user
 * attach an AnteilsAufteilung (a share split) to that box's value through a small popup. The
 * button is created whenever the box gets a parent. The box and its button point to each other
 * through their Tag properties, and buttonHash maps each button to its split. Clicking a button
 * opens a top-most popup whose checkbox creates or drops the split. Leaving the box pushes its
 * current value into the split, and once any popup has been opened, change checks raised by the
 * registered LateDataBindProvider are cancelled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
	/// <summary>
	/// The designer shows two extended bool properties: one registers a LateDataBindProvider, the
	/// other turns the split button on or off for a text box.
	/// </summary>
	[ProvideProperty("LateDataBindProvider", typeof(LateDataBindProvider))]
	[ProvideProperty("SpezielleAufteilungActive", typeof(System.Windows.Forms.TextBox))]
	public class AufteilungsExtender : Component, IExtenderProvider
	{
		private LateDataBindProvider lateDataBindProvider;
		/// <summary>
		/// Text boxes whose split button is enabled; GetSpezielleAufteilungActive reports
		/// membership in this list.
		/// </summary>
		private ArrayList controlList = new ArrayList();
		/// <summary>
		/// Keys are buttons and values are AnteilsAufteilung objects. A key is present only while
		/// that button's split is switched on, and presence drives both the popup checkbox and the
		/// green colour.
		/// </summary>
		private Hashtable buttonHash = new Hashtable();
		/// <summary>
		/// The popup and the button that opened it; each click overwrites these fields, so only the
		/// latest popup is tracked.
		/// </summary>
		private Form form;
		private SpezielleAufteilungControl aufteilungsControl;
		private Button activeButton;
		/// <summary>
		/// Set on the first button click and never reset here;
		/// lateDataBindProvider_CheckChangesControl reads it.
		/// </summary>
		private bool changed;

		public AufteilungsExtender()
		{
		}

		public AufteilungsExtender(IContainer parent) : this()
		{
			// Registering with the designer container ties this component's lifetime to that
			// container.
			parent.Add(this);
		}

		#region IExtenderProvider Member

		public bool CanExtend(object extendee)
		{
			return extendee is System.Windows.Forms.TextBox || extendee is LateDataBindProvider;
		}

		[DefaultValue(false)]
		public bool GetLateDataBindProvider(System.ComponentModel.Component component)
		{
			// This does not look at the component argument; it is true once any provider has been
			// set.
			return lateDataBindProvider != null;
		}

		public void SetLateDataBindProvider(System.ComponentModel.Component component, bool found)
		{
			// The component is cast directly, so it must be a LateDataBindProvider.
			lateDataBindProvider = (LateDataBindProvider)component;
			lateDataBindProvider.CheckChangesControl += new EventHandler(lateDataBindProvider_CheckChangesControl);
		}

		[DefaultValue(false)]
		public bool GetSpezielleAufteilungActive(Component component)
		{
			return controlList.Contains(component);
		}

		[DefaultValue(false)]
		public void SetSpezielleAufteilungActive(Component component,
			bool aufteilen)
		{
			if (component is System.Windows.Forms.TextBox)
				if (aufteilen)
				{
					// The check prevents the same box from getting duplicate event handlers.
					if (!controlList.Contains(component))
					{
						// No button is created here; AufteilungsExtender_ParentChanged adds it the
						// next time the box's parent changes.
						controlList.Add(component);
						((System.Windows.Forms.TextBox)component).LostFocus += new EventHandler(AufteilungsExtender_LostFocus);
						((System.Windows.Forms.Control)component).ParentChanged += new System.EventHandler(AufteilungsExtender_ParentChanged);
					}
				}
				else
				{
					if (controlList.Contains(component))
					{
						controlList.Remove(component);
						// The button is removed while the box is still subscribed, because
						// removeButton looks for the box's sibling whose Tag is the box.
						removeButton((Control)component);
						((System.Windows.Forms.TextBox)component).LostFocus -= new EventHandler(AufteilungsExtender_LostFocus);
						((System.Windows.Forms.Control)component).ParentChanged -= new System.EventHandler(AufteilungsExtender_ParentChanged);
					}
				}
		}

		#endregion

		/// <summary>
		/// Places a 20-pixel button flush against the box's right edge, with the same top and
		/// height. For example, a box at Left 100 with Width 80 gets its button at Left 180. Any
		/// earlier value in the box's Tag is overwritten by the button.
		/// </summary>
		private Button addButton(Control control)
		{
			Button button = new Button();
			button.Text = "+";
			button.Tag = control;
			control.Tag = button;
			button.Click += new System.EventHandler(button_Click);
			button.Width = 20;
			button.Height = control.Height;
			button.Left = control.Left + control.Width;
			button.Top = control.Top;
			// The caller has already checked that the box has a parent, so control.Parent is
			// non-null here.
			control.Parent.Controls.Add(button);
			button.VisibleChanged += new EventHandler(button_VisibleChanged);

			return button;
		}

		private void removeButton(Control textControl)
		{
			// A box without a parent has no siblings to search, so nothing is removed.
			if (textControl.Parent == null)
				return;

			Control removeControl = null;

			foreach (Control control in textControl.Parent.Controls)
				if (control is Button && control.Tag == textControl)
				{
					removeControl = control;
					break;
				}

			if (removeControl != null)
				textControl.Parent.Controls.Remove(removeControl);

			// This empties the whole table, dropping the stored splits of every button.
			buttonHash.Clear();
		}

		private void setButtonColor(Button button)
		{
			if (buttonHash[button] is AnteilsAufteilung)
			{
				button.BackColor = Color.LightGreen;
				button.Text = "o";
			}
			else
			{
				// A freshly created Button supplies the default back colour, which restores the
				// normal look.
				button.BackColor = new Button().BackColor;
				button.Text = "+";
			}
			
			button.Refresh();
		}


		/// <summary>
		/// Builds a borderless, fixed-size popup that is the size of the split control, is owned by
		/// the button's form, and opens just below the button.
		/// </summary>
		private void button_Click(object sender, EventArgs e)
		{
			changed = true;
			activeButton = (Button)sender;

			aufteilungsControl = new SpezielleAufteilungControl();
			aufteilungsControl.Dock = DockStyle.Fill;
			form = new Form();
			form.Deactivate += new EventHandler(form_Deactivate);
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MinimizeBox = false;
			form.MaximizeBox = false;
			form.ControlBox = false;
			form.ShowInTaskbar = false;
			form.TopMost = true;
			form.StartPosition = FormStartPosition.Manual;
			form.Width = aufteilungsControl.Width;
			form.Height = aufteilungsControl.Height;
			form.Controls.Add(aufteilungsControl);

			form.Owner = activeButton.FindForm();
			// The cast demands that the button's form be an AbrechnungsartDetailForm; any other
			// non-null form throws InvalidCastException.
			var af = (VELVORA.GEObüro.Abrechnungsmodule.Forms.AbrechnungsartDetailForm)activeButton.FindForm();

			// The handler is attached before Checked is set, and it is called explicitly when the
			// box ends up checked. This way an existing split is loaded into the control with the
			// box's current value.
			aufteilungsControl.checkboxAufteilen.CheckedChanged += new EventHandler(checkboxAufteilen_CheckedChanged);
			aufteilungsControl.checkboxAufteilen.Checked = buttonHash.ContainsKey(activeButton);
			if(aufteilungsControl.checkboxAufteilen.CheckState == CheckState.Checked)
				checkboxAufteilen_CheckedChanged(this, EventArgs.Empty);
			
			// The button's bottom-left corner is converted from parent coordinates to screen
			// coordinates, because the popup is a top-level window.
			Point pos = activeButton.Parent.PointToScreen(new Point(activeButton.Left, activeButton.Bottom));
			form.Location = pos;
			form.Show();
			form.BringToFront();
		}

		private void AufteilungsExtender_ParentChanged(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			// When the box moves to a new parent, any button for it under that parent is removed
			// and a fresh one is built there.
			if (control.Parent != null)
			{
				removeButton(control);
				addButton(control);
			}
		}

		private void addAufteilung(Button button)
		{
			AnteilsAufteilung aufteilung = getAufteilung((Control)button.Tag);
			// The clone is stored, so later edits to the stored split do not reach the object
			// getAufteilung returned; a null result leaves the table unchanged.
			if (aufteilung != null)
				buttonHash[button] = aufteilung.Clone();
		}

		/// <summary>
		/// The popup closes as soon as it loses activation. setButtonColor must run before
		/// activeButton is cleared, because it needs the button.
		/// </summary>
		private void form_Deactivate(object sender, EventArgs e)
		{
			form.Owner.BringToFront();
			form.Close();
			form = null;
			setButtonColor(activeButton);
			activeButton = null;
		}

		private void button_VisibleChanged(object sender, EventArgs e)
		{
			// Only at run time, and only when the button becomes visible, is the stored split
			// refreshed and recoloured.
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
		

		private float getTextBoxValue(System.Windows.Forms.TextBox sender)
		{
			// Other text box types yield 0; a currency value is narrowed to float.
			float val = 0;

			if (sender is GBFloatTextBox)
				val = ((GBFloatTextBox)sender).Value;
			else if (sender is GBCurrencyTextBox)
				val = (float)((GBCurrencyTextBox)sender).Value;

			return val;
		}

		private void AufteilungsExtender_LostFocus(object sender, EventArgs e)
		{
			// The box's Tag holds its button, so this finds the button's split; boxes without a
			// split are ignored.
			AnteilsAufteilung anteilsAufteilung = buttonHash[((Control)sender).Tag] as AnteilsAufteilung;
			if (anteilsAufteilung != null)
			{
				float val = getTextBoxValue((System.Windows.Forms.TextBox)sender);

				anteilsAufteilung.GesamtAnteil = val;
				anteilsAufteilung.RefreshAnteile();
			}
		}

		private void checkboxAufteilen_CheckedChanged(object sender, EventArgs e)
		{
			// Checking the box reuses the button's split or creates one, sets its total from the
			// box and recalculates the shares. Unchecking removes the entry, so the button turns
			// back to "+" when the popup closes.
			if (aufteilungsControl.checkboxAufteilen.CheckState == CheckState.Checked)
			{
				AnteilsAufteilung anteilsAufteilung = buttonHash[activeButton] as AnteilsAufteilung;
				if (anteilsAufteilung == null)
				{
					anteilsAufteilung = new AnteilsAufteilung();
					buttonHash[activeButton] = anteilsAufteilung;
				}

				// activeButton.Tag is the text box, because addButton linked them.
				float val = getTextBoxValue((System.Windows.Forms.TextBox)activeButton.Tag);
				anteilsAufteilung.GesamtAnteil = val;
				anteilsAufteilung.RefreshAnteile();
				aufteilungsControl.Aufteilung = anteilsAufteilung;
			}
			else
			{
				if (buttonHash.ContainsKey(activeButton))
					buttonHash.Remove(activeButton);
				aufteilungsControl.Aufteilung = null;
			}
		}

		public void AddAufteilungenToAbrechnungsart(Abrechnungsart art)
		{
			// Sets the total of every stored split to -1.
			foreach (Button button in buttonHash.Keys)
			{
				AnteilsAufteilung anteilsAufteilung =  buttonHash[button] as AnteilsAufteilung;
				if(anteilsAufteilung != null)
					anteilsAufteilung.GesamtAnteil = -1;
			}
		}

		private void lateDataBindProvider_CheckChangesControl(object sender, EventArgs e)
		{
			CheckChangesEventArgs ae = (CheckChangesEventArgs) e;
			// This can only turn Cancel on. An earlier cancellation is kept, and once a popup has
			// been opened every check is cancelled.
			if (!ae.Cancel)
				ae.Cancel = changed;
		}
	}
}
