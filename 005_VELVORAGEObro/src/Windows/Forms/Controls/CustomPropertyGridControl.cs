using System;
using System.ComponentModel;

using DevExpress.XtraVerticalGrid;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Property grid whose rows can stand in an order that the owner gives: while CustomSortingActive
    /// is set, each newly selected object asks ApplyingPropertySortNames for the names of its
    /// properties in the wanted order.
    /// </summary>
    public class CustomPropertyGridControl : PropertyGridControl
    {
        public class ValueCancelEventArgs : CancelEventArgs
        {
            public object Value { get; set; }
        }

        [DefaultValue(true)]
        public bool CustomSortingActive { get; set; } = true;

        /// <summary>
        /// The property names in the order the last ApplyingPropertySortNames gave, or null.
        /// </summary>
        [Browsable(false)]
        public string[] PropertySortNames { get; private set; }

        public event EventHandler<ValueCancelEventArgs> ApplyingPropertySortNames;

        protected override void OnSelectedObjectsChanged(EventArgs e)
        {
            PropertySortNames = null;

            if (CustomSortingActive && SelectedObject != null)
            {
                var args = new ValueCancelEventArgs();
                ApplyingPropertySortNames?.Invoke(this, args);

                if (!args.Cancel)
                {
                    PropertySortNames = args.Value as string[];
                }
            }

            base.OnSelectedObjectsChanged(e);
        }
    }
}
