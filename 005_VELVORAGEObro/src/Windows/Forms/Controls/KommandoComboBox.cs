/*
 * Sorted combo box that lists the public property names of an object as command entries.
 * Properties marked with [Browsable(false)] are left out.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{

    public class KommandoComboBox : ComboBox
    {
        public KommandoComboBox()
        {
            if (!DesignMode)
            {
                Sorted = true;
            }
        }

        public void AddKommandosFromProperties(object o)
        {
            Type t = o.GetType();
            foreach (PropertyInfo pi in t.GetProperties())
            {
                bool browsable = true;
                // Only the first BrowsableAttribute found decides. A property without one counts
                // as browsable and is listed, and names are added even if already present.
                foreach (Attribute attribute in pi.GetCustomAttributes(false))
                {
                    if (attribute is BrowsableAttribute)
                    {
                        browsable = ((BrowsableAttribute)attribute).Browsable;
                        break;
                    }
                }
                if (browsable)
                {
                    Items.Add(pi.Name);
                }
            }
        }
    }
}
