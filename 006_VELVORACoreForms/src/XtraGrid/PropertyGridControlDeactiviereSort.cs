using DevExpress.XtraVerticalGrid;

namespace VELVORA.Core.Forms.XtraGrid
{
    /// <remarks>Durch diese Initialisierung wird nur einer Einschränkung der PropertyGrid Funktionalität wegen der Sortierung aufgehoben,
    /// ohne dass die Kategorisierung betroffen ist. Damit können unsortiert Attribute, unterhalb von Kategorien abgebildet werden.</remarks>
    public class PropertyGridControlDeactiviereSort
    {
        /// <summary>
        /// Both settings are needed: turning off AllowSort alone does not change how the properties
        /// are ordered.
        /// </summary>
        public PropertyGridControlDeactiviereSort(PropertyGridControl propertyGridControl)
        {
            propertyGridControl.OptionsBehavior.AllowSort = false;
            propertyGridControl.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
        }
    }
}
