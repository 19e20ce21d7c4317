/*
 * When a grid view initializes a new row, re-raises change notifications for the row object's own
 * properties so bound listeners see the initial values. For rows that implement IDataRow, the
 * names from GetColumnNamesWithDefaultValue limit which properties are notified; otherwise every
 * declared non-indexer property is. Each selected property is passed, by reflection, to up to
 * three notification methods on the row type. Any method the type does not have is skipped.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Event;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace VELVORA.Core.Forms.XtraGrid
{
    public class GridViewRaisePropertyChangedForNewRows
    {
        /// <summary>
        /// Public and non-public instance members, so protected or private notification methods are
        /// found too.
        /// </summary>
        readonly BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [ExcludeFromCodeCoverage]
        public void Subscribe(GridView view)
        {
            view.InitNewRow -= View_InitNewRow;
            view.InitNewRow += View_InitNewRow;
        }

        [ExcludeFromCodeCoverage]
        private void View_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            var view = (GridView)sender;
            object row = view.GetRow(e.RowHandle);
            // Null means no filter, so every property qualifies.
            IEnumerable<string> exceptColumns = null;

            if (row is IDataRow dataRow)
            {
                exceptColumns = dataRow.Row.GetColumnNamesWithDefaultValue();
            };

            if (row is INotifyPropertyChanged notify)
            {
                RaiseAllPropertyChangedEvents(notify, exceptColumns);
            }
        }

        private void RaiseAllPropertyChangedEvents(INotifyPropertyChanged notify, IEnumerable<string> filterColumns)
        {
            Type notifyType = notify.GetType();
            // DeclaredOnly limits the loop to properties declared on the row's own class, leaving
            // out inherited ones.
            var propertiesInfo = notifyType.GetProperties(bindingFlags | BindingFlags.DeclaredOnly);
            foreach (var prop in propertiesInfo)
            {
                if (CanPropertyRaiseEvent(filterColumns, prop))
                {
                    // All three variants are tried for each property in this order, each one only
                    // if the row type has a matching method.
                    RaiseOnPropertyNameChanged(notify, notifyType, prop);
                    RaiseOnPropertyChanged(notify, notifyType, prop);
                    RaiseOnPropertyChangedBeforeAfter(notify, notifyType, prop);
                }
            }
        }

        private bool CanPropertyRaiseEvent(IEnumerable<string> exceptColumns, PropertyInfo propertyInfo)
        {
            // Indexers are skipped because GetValue without index arguments cannot read them.
            if (propertyInfo.GetIndexParameters().Length > 0)
                return false;

            if (exceptColumns != null)
            {
                string columnName = GetColumnName(propertyInfo);
                // With a filter, a property qualifies only if its upper-cased column name is in
                // the list. Contains compares case-sensitively, so only upper-case entries can
                // match.
                if (!exceptColumns.Contains(columnName))
                {
                    return false;
                }
            }

            return true;
        }

        private string GetColumnName(PropertyInfo prop)
        {
            var attribut = prop.GetCustomAttribute<System.ComponentModel.DataAnnotations.Schema.ColumnAttribute>();
            // A Column attribute's name takes precedence over the property name. Example: property
            // Kunde with [Column("KD_NR")] gives "KD_NR"; without the attribute it gives "KUNDE".
            string columnName = (attribut != null) ? attribut.Name : prop.Name;
            return columnName.ToUpper();
        }

        private void RaiseOnPropertyChangedBeforeAfter(INotifyPropertyChanged notify, Type type, PropertyInfo prop)
        {
            Type[] types = { typeof(string), typeof(object), typeof(object) };
            object value = prop.GetValue(notify);

            // Looks for an OnPropertyChanged(string, object, object) overload and calls it with
            // null as the old value and the current value as the new one.
            var method = type.GetMethod("OnPropertyChanged", bindingFlags, null, types, null);
            method?.Invoke(notify, new object[] { prop.Name, null, value });
        }

        private void RaiseOnPropertyChanged(INotifyPropertyChanged notify, Type type, PropertyInfo prop)
        {
            Type[] types = { typeof(string) };

            var method = type.GetMethod("OnPropertyChanged", bindingFlags, null, types, null);
            method?.Invoke(notify, new object[] { prop.Name });
        }

        private void RaiseOnPropertyNameChanged(INotifyPropertyChanged notify, Type type, PropertyInfo prop)
        {
            // Example: a property named Name leads to a parameterless method OnNameChanged.
            string methodName = "On" + prop.Name + "Changed";
            var method = type.GetMethod(methodName, bindingFlags);

            method?.Invoke(notify, null);
        }
    }
}
