/*
 * Offers a drop-down list in a property grid whose entries are rows read from the database. The
 * SQL comes from an SQLSelectAttribute on the edited property or, when there is none, is assembled
 * from the select, from, where and orderby fields that derived editors fill in. EditValue fills
 * the shared list box, opens it through the editor service and blocks until it closes. While it is
 * open, selection changes record the picked item in result and a mouse click closes the drop-down.
 * The picked UITypeItem is returned, or the incoming value when nothing was picked.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Data.OleDb;
using System.Data;
using System.Linq;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms.Design
{
	public class UIQueryTypeEditor : UITypeEditor
	{
		/// <summary>
		/// Kept in a field because the click handler needs it to close the drop-down.
		/// </summary>
		protected IWindowsFormsEditorService edSvc;
		protected UITypeItem result;
		protected ListBox listBox;
		
		protected string select="";
		protected string from="";
		protected string where="";
		protected string orderby="";

		public UIQueryTypeEditor()
		{
			listBox=new ListBox();
			listBox.SelectionMode=SelectionMode.One;
			listBox.SelectedIndexChanged+=new EventHandler(SelectedIndexChanged);
			listBox.MouseClick+=new MouseEventHandler(listBox_MouseClick);
		}

        /// <summary>
        /// Returns the first SQLSelectAttribute found on the edited property, or null when it has
        /// none.
        /// </summary>
        private SQLSelectAttribute UseSqlSelectAttribute(ITypeDescriptorContext context)
        {
            SQLSelectAttribute sa = null;
            foreach (var a in context.PropertyDescriptor.Attributes)
            {
                if (a is SQLSelectAttribute)
                {
                    sa = (SQLSelectAttribute)a;
                    break;
                }
            }
            return sa;
        }

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object rValue)
		{
			if (provider!=null)
			{
				edSvc=(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				this.listBox.DataSource=null; // Clear ListBox
				if (edSvc!=null)
				{
                    // The list is only filled and shown when the provider is the property grid's
                    // own grid entry; with any other provider the value comes back unchanged.
                    if (provider.GetType().FullName == "System.Windows.Forms.PropertyGridInternal.PropertyDescriptorGridEntry")
                    {
                        _ = (Component)provider.GetType().GetProperty("Component").GetGetMethod().Invoke(provider, new object[0]);
                        string cmd = getQuery(context);
                        if (cmd.Length > 0)
                        {
                            setListBoxData(cmd, rValue);
                        }
                        // Reset only after filling, because preselecting the current value raises
                        // SelectedIndexChanged, which would otherwise count that value as a new
                        // pick.
                        this.result = null;
                        edSvc.DropDownControl(this.listBox);
                        if (this.result != null)
                            rValue = this.result;
                    }
				}
			}
			return rValue;
		}

		private void listBox_MouseClick(object sender, MouseEventArgs e)
		{
			edSvc.CloseDropDown();
		}

		/// <summary>
		/// The query must return the columns ID, Name and Kurzname. Each row becomes a UITypeItem,
		/// and the item whose Id matches the current value is preselected, or nothing when no Id
		/// matches.
		/// </summary>
		protected virtual void setListBoxData(string cmd, object itemValue)
		{
			DataTable _dataTable=new DataTable();
			
            using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(cmd))
            {
                adapter.Fill(_dataTable);
            }

            List<UITypeItem> dataSource=_dataTable.AsEnumerable().Select(row => 
			{
                string name = row.Field<string>("Name");
                return new UITypeItem
                {
                    Id = row.Field<int>("ID"),
                    Name = name,
                    Kurzname = row.Field<string>("Kurzname")
                };
            }).ToList();

			this.listBox.DataSource=dataSource;
			if (itemValue is UITypeItem)
			{
				this.listBox.SelectedItem=dataSource.Where(item => item.Id == ((UITypeItem)itemValue).Id).FirstOrDefault();
			}
		}

		private string getQuery(ITypeDescriptorContext context)
		{
			SQLSelectAttribute sa=UseSqlSelectAttribute(context);
			if (sa!=null)
			{
				return sa.SQLSelect;
			}
			else
			{
				string query="";
				if ((select.Length>0) && (from.Length>0))
				{
					// For example, select "id, name", from "t" and orderby "name" give "SELECT id,
					// name FROM t ORDER BY name". Without select or from the query stays empty and
					// the list is left unfilled.
					query="SELECT " + select + " FROM " + from;
					if (where.Length>0)
						query += " WHERE " + where;
					if (orderby.Length>0)
						query += " ORDER BY " + orderby;
				}
				return query;
			}
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		protected virtual void SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( edSvc!=null )
				result=((ListBox)sender).SelectedItem as UITypeItem;
		}
	}
}
