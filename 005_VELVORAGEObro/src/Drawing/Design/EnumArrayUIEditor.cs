/*
 * Edits an array-of-enum property by offering every value of the array's element type as a check
 * box in a drop-down and returning the checked values as a new array. One CheckedListBox lives as
 * long as the editor and is refilled on each edit.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace VELVORA.GEObüro.Drawing.Design
{
	/// <summary>
	/// Zeigt ein Array eines Enumerationstypen in einem
	/// CheckedListBox als DropDown an
	/// </summary>
	public class EnumArrayUIEditor : UITypeEditor
	{
		private CheckedListBox listBox = new CheckedListBox();

		public EnumArrayUIEditor()
		{
			listBox.BorderStyle = BorderStyle.None;
			listBox.CheckOnClick = true;
		}
      
		private void fillListBox(object selection, Type enumType)
		{
			listBox.Items.Clear();
			ArrayList checkedItems = new ArrayList();
			if (selection is ICollection)
				checkedItems.AddRange((ICollection) selection);

			foreach (object o in Enum.GetValues(enumType))
			{
				// Contains compares with Equals, so a value is checked when the current array
				// holds it. Example: enum A, B, C with value [C] shows A, B, C with only C
				// checked.
				bool check = checkedItems.Contains(o);
				listBox.Items.Add(o, check);
			}
		}

		private object getSelection(Type elementType)
		{
			// Items are copied in list order, which is enum order: checking A in the example
			// returns [A, C].
			Array selection = Array.CreateInstance(elementType, listBox.CheckedItems.Count);
			listBox.CheckedItems.CopyTo(selection, 0);
			return selection;
		}

		public override object EditValue(ITypeDescriptorContext context,  IServiceProvider provider, object value)
		{
			// Without context, instance, provider or editor service, null is returned rather than
			// the incoming value.
			if ((context != null) && (context.Instance != null) && (provider != null))
			{
				IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
				if (edSvc != null)
				{
					Type elementType = context.PropertyDescriptor.PropertyType.GetElementType();
					fillListBox(value, elementType);
					edSvc.DropDownControl(listBox);
					return getSelection(elementType);
				}
			}
			return null;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}
	}
}
