/*
 * Binds the child controls of AutoBindControl to properties of an object, using property paths
 * written in their string Tags. ValidateTags runs first and flattens prefix tags: a container
 * tagged with a trailing "." hands its prefix to its descendants and loses its own tag. The tree
 * is then walked, and dotted paths are resolved through reflection one segment at a time. The
 * control property that is bound depends on the control's type. ClearBindings removes the bindings
 * from the whole tree.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
	public class AutoBinding : Component
	{
		/// <summary>
		/// The Control on which automatic binding should be applied.
		/// All child controls containing a valid <see cref="Control.Tag"/>
		/// will be bound to the corresponding public property name.
		/// Complex types are bound by adding class names separated by dots to the property name.
		/// 
		/// Example: TextBox.Tag = "Person.Strasse" will bind to Control.BindingContext.Person.Strasse
		/// </summary>
		[DefaultValue(null)]
		public Control AutoBindControl { get; set; }

		public void ValidateTags()
		{
			validateTag(AutoBindControl, null);
		}

		/// <summary>
		/// For example, a panel tagged "Person." with a child text box tagged "Strasse" leaves the
		/// box tagged "Person.Strasse" and the panel untagged. Because tags are rewritten in place,
		/// a second run changes nothing. Untagged containers are searched with the same prefix.
		/// </summary>
		private void validateTag(Control control, string parentTagText)
		{
			foreach (Control childControl in control.Controls)
			{
				if (childControl.Tag is string)
				{
					string tagText = parentTagText != null ? parentTagText + (string)childControl.Tag : (string)childControl.Tag;
					if (tagText.EndsWith("."))
					{
						validateTag(childControl, tagText);
						// The container's tag is cleared so that bindControlByTag descends into it
						// rather than trying to bind it.
						childControl.Tag = null;
					}
					else if (parentTagText != null)
						childControl.Tag = tagText;
				}
				else if (childControl.HasChildren)
					validateTag(childControl, parentTagText);
			}
		}

		public void ClearBindings()
		{
			clearBindings(AutoBindControl);
		}

		private void clearBindings(Control control)
		{
			control.DataBindings.Clear();
			foreach (Control childControl in control.Controls)
				clearBindings(childControl);
		}

		/// <summary>
		/// Binds all child controls of AutoBindControl to bindObject by
		/// analysing the Control's Tag properties.
		/// </summary>
		/// <param name="bindObject">The object used for data binding.</param>
		public void BindControls(object bindObject)
		{
			ValidateTags();
			bindControlByTag(AutoBindControl, bindObject);
		}

		private void bindControlByTag(Control control, object bindObject)
		{
			// A tagged control is bound and its children are not visited. A tag that is not a
			// string makes the cast throw.
			if (control.Tag != null)
			{
				string propName = (string)control.Tag;
				if (propName.Length == 0)
					throw new Exception(string.Format(ML.ml.ml_string(4513, "Dem Control {0} in {1} wurde ein leerer Tag zugewiesen. Dieser kann nicht an das Object {2} gebunden werden."), control.Name, AutoBindControl.Name, bindObject));
				
				bindControl(control, bindObject, propName);	
			}
			else if (control.HasChildren)
				bindControls(control, bindObject);
		}


		private void bindControls(Control control, object bindObject)
		{
			foreach (Control childControl in control.Controls)
				bindControlByTag(childControl, bindObject);
		}


		private void bindControl(Control control, object bindObject, string propName)
		{
			// Controls that already have bindings are skipped, so calling BindControls again adds
			// nothing; ClearBindings has to run before rebinding.
			if (control.DataBindings.Count == 0) //Keine Bindings an das Contol gebunden
				if (propName.IndexOf('.') != -1)
				{
					// The path is split at the first dot only. "Person.Adresse.Ort" becomes
					// "Person" and "Adresse.Ort", and the recursion binds "Ort" on the value of
					// Adresse. Each segment must be a public property of the current object.
					string[] valProps = propName.Split(new char[] { '.' }, 2);
					Type type = bindObject.GetType();
					string prop = valProps[0];

					object propValue = type.GetProperty(prop).GetValue(bindObject, null);
					bindControl(control, propValue, valProps[1]);
				}
				else
					if(!propName.StartsWith("#"))
					{
						Binding binding = null;
						// The order of checks matters: CheckEdit, DateEdit and TrackBarControl
						// derive from BaseEdit, so they are tested before it. A type that matches
						// no case gets no binding.
						if(control is ComboBox)
							binding = control.DataBindings.Add("SelectedValue", bindObject, propName);
						else if(control is CheckEdit)
							binding =new CheckEditBinder((CheckEdit)control, true).AddBinding(bindObject, propName);
						else if (control is DateEdit)
							binding = control.DataBindings.Add("Value", bindObject, propName, true);
						else if (control is TrackBarControl || control is GBDateTimePicker)
							binding = control.DataBindings.Add("Value", bindObject, propName);
						else if(control is BaseEdit)
							binding = control.DataBindings.Add("EditValue", bindObject, propName, true);					
						else if(control is IAutoBindControl)
							binding = control.DataBindings.Add("BindValue", bindObject, propName);
						else if(control is GBIntegerTextBox)
							binding = control.DataBindings.Add("Value", bindObject, propName);
						else if (control is TextCompletionComboBox || (control is TextBox && !(control is TabPage)))
							binding = control.DataBindings.Add("Text", bindObject, propName);
						else if (control is DevExpress.XtraGrid.GridControl)
							binding = control.DataBindings.Add("DataSource", bindObject, propName);

						// A null or empty value from the control is written back to the source as
						// null.
						if(binding!=null)
							binding.DataSourceNullValue = null;
					}
		}
	}
}
