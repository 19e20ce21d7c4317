/*
 * Edits an integer or integer-array property by letting the user pick from rows returned by a SQL
 * query named in the property's SQLSelectAttribute. The rows become ValuePair entries. A
 * multi-select attribute shows them in a checked-list dialog; otherwise they appear in a combo box
 * on an OK/Cancel dialog. Both dialogs return the original value unless confirmed with OK. Without
 * the attribute, the inherited font editor takes over.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Drawing.Design
{
	public class SQLSelectEditor : FontEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			SQLSelectAttribute attrib = GetSqlSelectAttribute(context);
			if (attrib != null)
			{
				ArrayList list = CreateList(attrib);
				if (attrib.MultiSelect)
					return ShowMultiSelectForm(value, list, attrib.DialogTitel);

				return ShowSingleSelectForm(value, list, attrib.DialogTitel);
			}
			return base.EditValue(context, provider, value);
		}

		private object ShowSingleSelectForm(object value, ArrayList list, string titel)
		{
			using (OkCancelForm form = new OkCancelForm())
			{
				form.StartPosition = FormStartPosition.CenterParent;
				form.DockPadding.Top = form.DockPadding.Left = form.DockPadding.Right = 5;
				form.Size = new Size(400, 120);
				form.Text = titel;

				ComboBox comboBox = CreateComboBox(list);
				form.Controls.Add(comboBox);
				if (value != null)
					comboBox.SelectedValue = value;

				form.ShowDialog(GEObüroMain.gbform);
				// On OK the combo box's SelectedValue is returned as int?, which is null when
				// nothing is selected.
				return form.DialogResult == DialogResult.OK ? (object)(comboBox.SelectedValue as int?) : value;
			}
		}

		private ComboBox CreateComboBox(ArrayList list)
		{
			// Name and Value match ValuePair's properties; the combo box's own BindingContext lets
			// the data source bind before the dialog is shown, so SelectedValue can be set right
			// after creation.
			return new ComboBox
			{
				DisplayMember = "Name",
				ValueMember = "Value",
				DataSource = list,
				BindingContext = new BindingContext(),
				Dock = DockStyle.Top
			};
		}

		private ArrayList CreateList(SQLSelectAttribute sqlSelectAttribute)
		{
			ArrayList list = new ArrayList();
			using (OleDbDataReader reader = GBDB.Instance.CreateCommand(sqlSelectAttribute.SQLSelect).ExecuteReader())
			{
				while (reader.Read())
				{
					// The value column is cast straight to int, so a null or non-integer value in
					// that column throws here.
					ValuePair pair = new ValuePair(reader[sqlSelectAttribute.DisplayName].ToString(), (int)reader[sqlSelectAttribute.ValueName]);
					list.Add(pair);
				}
			}
			return list;
		}

		private object ShowMultiSelectForm(object value, ArrayList list, string titel)
		{
			using (SQLSelectCheckedListForm form = new SQLSelectCheckedListForm())
			{
				form.Text = titel;
				form.SetDataSource(list);
				form.CheckedValues = value as int[];
				form.ShowDialog(GEObüroMain.gbform);
				return form.DialogResult == DialogResult.OK ? form.CheckedValues : value;
			}
		}

		private SQLSelectAttribute GetSqlSelectAttribute(ITypeDescriptorContext context)
		{
			SQLSelectAttribute attrib = null;
			foreach (Attribute attribute in context.PropertyDescriptor.Attributes)
				if (attribute is SQLSelectAttribute)
				{
					attrib = attribute as SQLSelectAttribute;
					break;
				}
			return attrib;
		}
	}
}
