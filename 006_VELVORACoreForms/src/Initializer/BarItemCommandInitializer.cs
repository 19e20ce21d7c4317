using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using VELVORA.Core.Contracts.Commands;
using System.Collections.Generic;

namespace VELVORA.Core.Forms.Initializer
{
    /// <summary>
    /// Ties bar items to commands. Enabled state follows CanExecute for each item's own execution
    /// object.
    /// </summary>
    public class BarItemCommandInitializer
    {
        /// <summary>
        /// Binds multiple <see cref="BarButtonItem"/>s to the same <paramref name="command"/>, each with its own
        /// execution object. Each item is enabled according to whether the command can execute its execution object.
        /// </summary>
        /// <param name="items">A dictionary of <see cref="BarButtonItem"/> with their execution objects</param>
        /// <param name="command">The command to be executed</param>
        public BarItemCommandInitializer(Dictionary<BarButtonItem, object> items, IDefaultCommand command)
        {
            foreach (var item in items.Keys)
            {
                InitCommandItem(item, command, items[item]);
            }
        }

        /// <summary>
        /// Binds a <see cref="BarItem"/> to a <see cref="IDefaultCommand"/>
        /// </summary>
        /// <param name="item">The bar item to bind</param>
        /// <param name="command">The command to bind</param>
        /// <param name="executionObject">An optional execution object</param>
        public BarItemCommandInitializer(BarItem item, IDefaultCommand command, object executionObject = null)
        {
            InitCommandItem(item, command, executionObject);
        }

        public BarItemCommandInitializer(BackstageViewButtonItem item, IDefaultCommand command, object executionObject = null)
        {
            command.CanExecuteChanged += (sender, e) => item.Enabled = command.CanExecute(executionObject);
            // Raised once right after subscribing, so the initial enabled state is set without
            // waiting for a change.
            command.RaiseCanExecuteChanged();
            item.ItemClick += (sender, e) => command.Execute(executionObject);
        }

        private void InitCommandItem(BarItem item, IDefaultCommand command, object executionObject)
        {
            command.CanExecuteChanged += (sender, e) => item.Enabled = command.CanExecute(executionObject);
            command.RaiseCanExecuteChanged();
            item.ItemClick += (sender, e) => command.Execute(executionObject);

            // Check items are marked checked whenever the command starts executing. They are never
            // unchecked here.
            if (item is BarCheckItem)
            {
                command.Executing += (_, _) => ((BarCheckItem)item).Checked = true;
            }
        }
    }
}
