/*
 * Keeps a view's data source in step with a controller's items. The items delegate is re-read and
 * pushed through the setter when the controller raises Loaded, and whenever it raises
 * PropertyChanged for "Items". The setter receives null when the repository's DataTable is
 * disposed or cleared, or when the repository reports that its DataSource became null. All wiring
 * happens in the constructor, so no further calls are needed.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using System;
using System.ComponentModel;
using System.Data;

namespace VELVORA.GEObüro.BL.Behaviors
{
    /// <summary>
    /// Verbindet die IItems mit Data
    /// </summary>
    public class DataTableIItemsBridge
    {
        /// <summary>
        /// Kept as a field only for ClearItems, which as an event handler cannot receive the setter
        /// as an argument.
        /// </summary>
        private readonly Action<object> setDataSource;

        public DataTableIItemsBridge(IController controller, IDataTableRepository repository, Action<object> setDataSource, Func<object> getItems)
        {
            this.setDataSource = setDataSource;
            SetDataSourceForLoaded(controller, setDataSource, getItems);
            // The cast throws InvalidCastException unless the controller implements
            // INotifyPropertyChanged. The repository cast further down has the same requirement.
            INotifyPropertyChanged notify = (INotifyPropertyChanged)controller;
            SetDataSourceForItemsChanged(notify, "Items", setDataSource, getItems);
            repository.DataTable.Disposed += ClearItems;
            repository.DataTable.TableCleared += ClearItems;

            RebindIfDataSourceChanged(repository, setDataSource);
        }

        private void RebindIfDataSourceChanged(IDataTableRepository repository, Action<object> setDataSource)
        {
            ((INotifyPropertyChanged)repository).PropertyChanged += (_, e) =>
            {
                // Only a change to null clears the binding. A new non-null DataSource is not
                // pushed here; it arrives through Loaded or the "Items" notification.
                if (e.PropertyName == nameof(repository.DataSource) && repository.DataSource == null)
                {
                    setDataSource(null);
                }
            };
        }

        private void ClearItems(object sender, EventArgs e)
        {
            setDataSource(null);
        }

        private void SetDataSourceForItemsChanged(INotifyPropertyChanged notify, string propertyName, Action<object> setDataSource, Func<object> getItems)
        {
            notify.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == propertyName)
                {
                    object dataSource = getItems();
                    setDataSource(dataSource);
                }
            };
        }

        private void SetDataSourceForLoaded(IController controller, Action<object> setDataSource, Func<object> getItems)
        {
            controller.Loaded += (_, __) =>
                                                {
                                                    object dataSource = getItems();
                                                    setDataSource(dataSource);
                                                };
        }
    }
}
