/*
 * A TypComboBox whose selected columns are the ID, the display name as Name, and farbe. This
 * select list is rebuilt each time Typ is set and once in each constructor.
 */
using Autofac;
using VELVORA.Core.Forms.Controls;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComboBoxUniversal : TypComboBox
    {
        /// <summary>
        /// Typ, der geladen werden soll.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Typ
        {
            // Hiding and overriding property to have the Image in the Visual Studio Designer
            get => base.Typ;
            set
            {
                // Typ is set on the base first because its setter may change displayName, which
                // setWhatValue reads.
                base.Typ = value;
                if (DesignMode)
                {
                    return;
                }
                setWhatValue();
            }
        }

        public GBComboBoxUniversal(string typ) : base(typ)
        {
            if (DesignMode)
            {
                return;
            }
            // The base constructor already set Typ through this override. init builds the select
            // list again from the final state.
            init();
        }

        public GBComboBoxUniversal()
        {
            if (DesignMode)
            {
                return;
            }
            init();
        }

        private void init()
        {
            setWhatValue();
        }

        private void setWhatValue()
        {
            // With idname "ID" and displayName "Kurzname+Char(9)+Name", this gives "ID,
            // Kurzname+Char(9)+Name as Name, farbe".
            what = idname + ", " + displayName + " as Name, " + "farbe";
        }
    }
}
