/*
 * Registers a date picker as the default editor for nullable DateTime properties on the given
 * property grid, so those values are edited through it rather than the grid's built-in editor.
 */
using DevExpress.XtraVerticalGrid;
using VELVORA.Core.Forms;
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer
{
    internal class AbrechnungsartDetailPropertiesInitializer
    {
        private readonly PropertyGridControl propertyGridControl;

        public AbrechnungsartDetailPropertiesInitializer(PropertyGridControl propertyGridControl)
        {
            this.propertyGridControl = propertyGridControl;
            this.propertyGridControl.DefaultEditors.Add(typeof(DateTime?), new RepositoryItemGBDateTimePicker());
        }
    }
}
