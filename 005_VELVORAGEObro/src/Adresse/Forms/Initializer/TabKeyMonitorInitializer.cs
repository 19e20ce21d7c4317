/*
 * Makes Tab in the given text edits run a callback and then move focus. Changes are tracked from
 * Enter to Leave. Once a control's value has changed, Tab is treated as an input key, so KeyDown
 * runs actionOnTab. Focus then moves to the next control in the parent LayoutControl or, if the
 * parent is not a LayoutControl, to the next control of the form returned by getForm.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Adresse.Forms.Initializer
{
   internal class TabKeyMonitorInitializer
   {
      private readonly Action actionOnTab;
      /// <summary>
      /// A single flag is shared by all monitored controls; Leave resets it, so it reflects only
      /// edits made in the control that currently has focus.
      /// </summary>
      private bool isChanged = false;
      private readonly Func<Form> getForm;

      public TabKeyMonitorInitializer(Action actionOnTab, Func<Form> getForm, params TextEdit[] controls)
      {
         this.getForm = getForm;
         this.actionOnTab = actionOnTab;
         foreach (var control in controls)
         {
            control.PreviewKeyDown += control_PreviewKeyDown;
            control.KeyDown += control_KeyDown;
            control.Enter += control_Enter;
            control.Leave += control_Leave;
         }
      }

      private void control_Leave(object sender, EventArgs e)
      {
         (sender as TextEdit).EditValueChanged -= control_EditValueChanged;
         isChanged = false;
      }

      private void control_Enter(object sender, EventArgs e)
      {
         (sender as TextEdit).EditValueChanged += control_EditValueChanged;
      }

      private void control_EditValueChanged(object sender, EventArgs e)
      {
         isChanged = true;
      }

      private void control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
      {
         if (isChanged && e.KeyData == Keys.Tab)
         {
            e.IsInputKey = true;
         }
      }

      void control_KeyDown(object sender, KeyEventArgs e)
      {
         if (e.KeyData == Keys.Tab)
         {
            actionOnTab();
            Control file = sender as Control;
            if (IsControlParentLayoutControl(file))
            {
               SetNextFocusInLayoutControl(file.Parent as LayoutControl, file);
            }
            else
            {
               SetNextFocusInForm(file);
            }
            // Marking the key as handled stops Tab from being processed again after focus has
            // already been moved here.
            e.Handled = true;
         }
      }

      private void SetNextFocusInForm(Control control)
      {
         getForm().SelectNextControl(control, true, true, true, true);
      }

      private void SetNextFocusInLayoutControl(LayoutControl layoutControl, Control control)
      {
         Control nextControl = layoutControl.FocusHelper.GetNextControl(control);
         nextControl?.Focus();
      }

      private bool IsControlParentLayoutControl(Control control)
      {
         return control.Parent is LayoutControl;
      }
   }
}
