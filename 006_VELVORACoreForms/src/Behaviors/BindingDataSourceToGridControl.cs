/*
 * Pushes a provider's DataSource into a DevExpress grid whenever the provider raises
 * PropertyChanged for DataSource. Register creates an instance that is referenced only by the
 * event handler, so it lives as long as the notifier does. A non-null source is applied later
 * through BeginInvoke on the grid's thread, inside BeginUpdate/BeginDataUpdate and the optional
 * before, after and finally callbacks. A null source clears the grid at once. While
 * DataLoadTimestamp.IsForceReloadActive is set, the grid is also cleared at once, and its Tag
 * holds a marker until the deferred assignment finishes.
 */
using DevExpress.XtraGrid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using System;
using System.ComponentModel;

namespace VELVORA.Core.Forms.Behaviors
{
    public class BindingDataSourceToGridControl
    {
        private readonly GridControl gridControl;
        private readonly Action onBeforeDataSourceSet;
        private readonly IDataSourceProvider sourceProvider;
        private readonly Action onAfterDataSourceSet;
        private readonly Action onFinally;

        private BindingDataSourceToGridControl(INotifyPropertyChanged notify, IDataSourceProvider sourceProvider, GridControl gridControl, Action onBeforeDataSourceSet, Action onAfterDataSourceSet, Action onFinally)
        {
            this.onFinally = onFinally;
            this.onAfterDataSourceSet = onAfterDataSourceSet;
            this.sourceProvider = sourceProvider;
            this.gridControl = gridControl;
            this.onBeforeDataSourceSet = onBeforeDataSourceSet;

            // Every property change arrives here; names other than DataSource are ignored.
            notify.PropertyChanged += (_, e) => ExecuteBindingFor(e.PropertyName);
        }

        public static void Register(INotifyPropertyChanged notify, IDataSourceProvider sourceProvider, GridControl gridControl, Action onBeforeDataSourceSet = null, Action onAfterDataSourceSet = null, Action onFinally = null)
        {
            new BindingDataSourceToGridControl(notify, sourceProvider, gridControl, onBeforeDataSourceSet, onAfterDataSourceSet, onFinally);
        }

        private void ExecuteBindingFor(string propertyName)
        {
            if (propertyName == nameof(IDataSourceProvider.DataSource))
            {
                if (sourceProvider.DataSource != null)
                {
                    MarkForForceReload();

                    // BeginInvoke queues the assignment on the grid's UI thread, so it runs after
                    // this handler returns and reads whatever DataSource is current at that time.
                    gridControl.BeginInvoke(new Action(SetDataSourceToGridControl));
                }
                else
                {
                    PreventDataPaintInGridControl();
                }
            }
        }

        private void PreventDataPaintInGridControl()
        {
            gridControl.DataSource = null;
        }

        private void MarkForForceReload()
        {
            if (!DataLoadTimestamp.IsForceReloadActive) return;

            gridControl.Tag = nameof(DataLoadTimestamp.IsForceReloadActive);

            PreventDataPaintInGridControl();
        }

        private void SetDataSourceToGridControl()
        {
            // Checked again because the source may have become null between queueing and running.
            if (sourceProvider.DataSource == null) return;

            try
            {
                onBeforeDataSourceSet?.Invoke();

                gridControl.BeginUpdate();
                gridControl.MainView.BeginDataUpdate();

                // Setting null first makes the grid rebind even when the same object is assigned
                // again.
                gridControl.DataSource = null;
                gridControl.DataSource = sourceProvider.DataSource;

                onAfterDataSourceSet?.Invoke();
            }
            finally
            {
                // Inside finally, so the marker is cleared and the Begin/End update pairs stay
                // balanced even if a callback or the assignment throws; onFinally runs last.
                ClearForceReloadMark();

                gridControl.MainView.EndDataUpdate();
                gridControl.EndUpdate();

                onFinally?.Invoke();
            }
        }

        private void ClearForceReloadMark()
        {
            gridControl.Tag = null;
        }
    }
}
