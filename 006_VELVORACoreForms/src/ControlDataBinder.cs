using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using VELVORA.Core.Components;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Binds properties of controls to the properties (or columns) of one data source; a change in
    /// a control is written back at once.
    /// </summary>
    public class ControlDataBinder
    {
        readonly object dataSource;
        readonly string controlProperty;

        /// <param name="controlProperty">The property of the controls that BindTo binds when it names none.</param>
        public ControlDataBinder(object dataSource, string controlProperty = "EditValue")
        {
            this.dataSource = dataSource;
            this.controlProperty = controlProperty;
        }

        public Binding BindTo(Control control, string dataMember, string controlProperty = null)
        {
            return control.DataBindings.Add(controlProperty ?? this.controlProperty, dataSource, dataMember, true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Binds to the property of an expression like <c>() => ViewModel.Name</c>.
        /// </summary>
        public Binding BindTo<T>(Control control, Expression<Func<T>> property, string controlProperty = null)
        {
            return BindTo(control, this.GetPropertyName(property), controlProperty);
        }
    }
}
