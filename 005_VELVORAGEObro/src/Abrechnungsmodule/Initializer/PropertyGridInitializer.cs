/*
 * Registers RepositoryItemGBDateTimePicker as the default editor for nullable DateTime properties
 * in the property grid.
 */
using System;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraVerticalGrid;

using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

internal class PropertyGridInitializer
{
    public PropertyGridInitializer(PropertyGridControl propertyGridControl)
    {
        propertyGridControl.DefaultEditors.Add(typeof(DateTime?), new RepositoryItemGBDateTimePicker());
    }
}
