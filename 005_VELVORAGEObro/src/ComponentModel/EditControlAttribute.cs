/*
 * Marks a property with the control type used to edit it and the name of the control property that
 * carries the value. The control is created on first access to EditControl through the type's
 * public parameterless constructor. Value then reads or writes the named property of that instance
 * by reflection.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace VELVORA.GEObüro.ComponentModel
{
    [Serializable(), AttributeUsage(AttributeTargets.Property)]
    public class EditControlAttribute : Attribute
    {
        private Control control;
        private Type typeControl;
        public readonly string ValueMember;

        public Control EditControl
        {
            get
            {
                if (control == null)
                    control = typeControl.GetConstructor(new Type[0]).Invoke(null) as Control;
                return control;
            }
        }

        /// <param name="type">
        /// Name des Eingabebedienelements, welches zum Editieren verwendet werden soll.
        /// </param>
        public EditControlAttribute(Type type, string valueMember)
        {
            typeControl = type;
            ValueMember = valueMember;
        }


        /// <summary>
        /// Compares ValueMember case-sensitively against public instance properties and returns
        /// null when none matches.
        /// </summary>
        private PropertyInfo getPropertyInfo()
        {
            // welches Property des Eingabebedienelements soll dargestellt werden?
            PropertyInfo[] pis = EditControl.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            PropertyInfo pi = null;
            foreach (PropertyInfo pi2 in pis)
            {
                if (pi2.Name == ValueMember)
                {
                    pi = pi2;
                    break;
                }
            }
            return pi;
        }

        public object Value
        {
            get
            {
                // getPropertyInfo goes through EditControl, which creates the control if needed,
                // so the control field is set before it is read here.
                PropertyInfo pi = getPropertyInfo();
                if (pi != null)
                    return pi.GetValue(control, new object[0]);
                return null;
            }
            set
            {
                PropertyInfo pi = getPropertyInfo();
                if (pi != null)
                    pi.SetValue(control, value, new object[0]);
            }
        }
    }
}
