/*
 * Specialises the query drop-down for Vorgangsart rows. It reads them with a data reader into
 * VorgangItem objects, placed behind a leading "<leer>" entry with Id -1. UIVorgangsartTypeEditor2
 * runs the same drop-down but hands back only the Kurzname string of the picked item.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms.Design
{
	public class UIVorgangsartTypeEditor : UIQueryTypeEditor
	{
		public UIVorgangsartTypeEditor() : base()
		{
			// Name is built from Kurzname, a tab character and the full name, so the list shows
			// both and sorts by Kurzname first.
			select="id, (kurzname + CHAR(9) + name) as Name, kurzname";
			from="gbvorgangsart";
			where="";
			orderby="Name";
		}

		protected override void SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only VorgangItem entries count as a pick; for anything else result is null.
			if ( edSvc!=null )
				result=((ListBox)sender).SelectedItem as VorgangItem;
		}

        protected override void setListBoxData(string cmd, object itemValue)
        {
            ArrayList alist=new ArrayList();
            // The id, name and kurzname values are cast directly, so each row needs non-null
            // values in them.
            using (var reader = GBDB.Instance.CreateCommand(cmd).ExecuteReader())
            {
                VorgangItem item;
                item = new VorgangItem();
                item.Id = -1;
                item.Kurzname = "";
                item.Name = "<leer>";
                alist.Add(item);
                while (reader.Read())
                {
                    item = new VorgangItem();
                    item.Id = (Int32)reader["id"];
                    item.Name = (String)reader["name"];
                    item.Kurzname = (String)reader["kurzname"];
                    alist.Add(item);
                }
                listBox.DataSource = alist;
                listBox.DisplayMember="Name";
                listBox.ValueMember="ID";
            }
        }

        [Serializable]
        public class VorgangItem : UITypeItem
        {
        }
        
	}


    [Serializable]
    public class UITypeItem
    {
        /// <summary>
        /// Id -1 is also the Id of the "&lt;leer&gt;" entry that the Vorgangsart editor puts first.
        /// </summary>
        public Int32 Id { get; set; } = -1;
        public String Name { get; set; } = "";
        public String Kurzname { get; set; } = "";
        /// <summary>
        /// The list box shows items through ToString, so Name is what the user sees.
        /// </summary>
        public override string ToString() => Name;
    }

	public class UIVorgangsartTypeEditor2 : UIVorgangsartTypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			object o = base.EditValue(context, provider, value);
			// Picking "<leer>" returns its empty Kurzname.
			if (o is UIVorgangsartTypeEditor.VorgangItem)
				return ((UIVorgangsartTypeEditor.VorgangItem)o).Kurzname;
			// When no item was picked, the incoming value is turned into a string; a null value
			// stays null.
			return o?.ToString();
		}
	}

}
