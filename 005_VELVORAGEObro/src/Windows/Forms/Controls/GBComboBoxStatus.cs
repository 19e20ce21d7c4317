/*
 * Offers the VorgangsStatus values as a multi-select list with one icon each, and turns the chosen
 * and hidden statuses into an SQL condition. SetItems fills the list from the enum and removes
 * again any statuses stored by AddHiddenStatus; GetNextItems reruns it whenever the list ends up
 * empty. GetStatusFilterExpression joins the selected statuses with OR and the negated hidden ones
 * with AND through SqlVorgangsStatus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using VELVORA.Core.Forms.Controls;
using static VELVORA.Core.Forms.Controls.ImageCombobox;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Ressource;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBComboBoxStatus : MultiSelectComboBox
    {
        public GBComboBoxStatus()
        {
            if (Designer.DesignMode) return;
			sqlActive = false;
            ImageList = new System.Windows.Forms.ImageList();
            // Image order matters: the item at enum position i uses image i, so these icons follow
            // the enum's order.
            ImageList.Images.AddRange(new Bitmap[] { 
				VELVORA.Ressource.Icons16.Warning_16x16, 
				VELVORA.Ressource.Icons16.Tick_16x16, 
                VELVORA.Ressource.Icons16.Information_red_16x16,
				VELVORA.Ressource.Icons16.status_einfach_16x16,
				VELVORA.Ressource.Icons16.Task_Schedule_16x16
			});

			ShowIcons = true;

            SetItems();
        }

        void SetItems()
        {
            Type type = typeof(VorgangsStatus);
            TypeConverter tconv = TypeDescriptor.GetConverter(type);
            Array arr = Enum.GetValues(type);
            for (int i = 0; i < arr.Length; i++)
            {
                object o = arr.GetValue(i);
                // The item value is the position i, which is later cast back to VorgangsStatus, so
                // this holds only while the enum values are 0, 1, 2 and so on in order.
                Items.Add(new ImageComboItem(tconv.ConvertToString(o), i) { ImageIndex = i });
            }

            if (hiddenStatus != null)
                AddHiddenStatus(hiddenStatus);
        }

        private VorgangsStatus[] hiddenStatus;
        /// <summary>
        /// Stores the array so that SetItems can remove the same items after a refill; a status not
        /// in the list is skipped, because getItemByStatus returns null for it.
        /// </summary>
        public void AddHiddenStatus(VorgangsStatus[] s)
        {
            hiddenStatus = s;
            foreach (VorgangsStatus st in s)
            {
                BaseComboBox.ComboItem item = getItemByStatus(st);
                if (Items.Contains(item))
                    Items.Remove(item);
            }
        }
        private BaseComboBox.ComboItem getItemByStatus(VorgangsStatus s)
        {
            foreach (BaseComboBox.ComboItem item in Items)
            {
                if ((VorgangsStatus)item.Wert == s)
                    return item;
            }
            return null;
        }

        public string GetStatusFilterExpression(string tablename)
        {
            string filter = string.Empty;
            List<string> conditions = new List<string>();
            if (Multiselect)
            {
                foreach (VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem c in SelectedItems)
                    conditions.Add(" " + SqlVorgangsStatus.GetConditionFor(tablename, (VorgangsStatus)c.Wert) + " ");
            }
            if (SelectedItem is VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem)
                conditions.Add(" " + SqlVorgangsStatus.GetConditionFor(tablename, (VorgangsStatus)((BaseComboBox.ComboItem)SelectedItem).Wert) + " ");

            // Example: selected X and hidden Y give "(( cX ) and ( (notcY) ))", where cX is the
            // condition for X; nothing selected and nothing hidden gives "((1=1))".
            filter = string.Join(" or ", conditions.ToArray());
            if (filter == "") filter = "(1=1)";
            else filter = "(" + filter + ")";

            conditions.Clear();
            if (hiddenStatus != null)
                foreach (VorgangsStatus s in hiddenStatus)
                    conditions.Add(" (not" + SqlVorgangsStatus.GetConditionFor(tablename, s) + ") ");
            if (conditions.Count > 0)
                filter += " and (" + string.Join(" and ", conditions.ToArray()) + ")";

            return "(" + filter + ")";
        }

        protected override void GetNextItems()
        {
            base.GetNextItems();

            // If the base step leaves no items, the enum list is rebuilt with the hidden statuses
            // removed again.
            if (Items.Count == 0)
                SetItems();
        }
    }
}
