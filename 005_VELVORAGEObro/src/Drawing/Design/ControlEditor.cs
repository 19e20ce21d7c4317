/*
 * Edits a property in a drop-down that hosts the control supplied by the property's
 * EditControlAttribute. EditValue hands the current value to the attribute and wraps its
 * EditControl in a borderless, non-top-level form sized to the control. It shows that form through
 * the editor service, waits until the drop-down closes and then returns the attribute's Value. The
 * service is kept in a field so the form's Closed handler can close the drop-down. Without the
 * service or the attribute, the base editor handles the value.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Drawing.Design
{
	public class ControlEditor : UITypeEditor
	{
		IWindowsFormsEditorService wfes;
      
		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}
         
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			wfes = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (wfes != null)
			{
				EditControlAttribute attrib = null;
				foreach (Attribute attribute in context.PropertyDescriptor.Attributes)
					if (attribute is EditControlAttribute)
					{
						attrib = attribute as EditControlAttribute;
						break;
					}

				if (attrib != null)
				{
					attrib.Value = value;
					GEObüroMain.gbform.FocusedControl.FindForm();

					using (Form c = new Form())
					{
						c.Controls.Add(attrib.EditControl);
						c.ShowInTaskbar = false;
						c.ClientSize = new Size(attrib.EditControl.Width, attrib.EditControl.Height);
						attrib.EditControl.Dock = DockStyle.Fill;
						c.ControlBox = false;
						c.MaximizeBox = false;
						c.MinimizeBox = false;
						c.FormBorderStyle = FormBorderStyle.None;
						c.TopLevel = false;
						c.ShowInTaskbar = false;
						c.Closed += new EventHandler(form_Closed);
						wfes.DropDownControl(c);
					}

					return attrib.Value;
				}
			}
			return base.EditValue(context, provider, value);
		}

		void form_Closed(object sender, EventArgs e)
		{
			wfes.CloseDropDown();
		}
	}
}
