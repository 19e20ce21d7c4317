/*
 * Combines several IDrop handlers behind one interface: it asks them in the order given whether a
 * drag fits a target, hands the drop to the first that accepts, and re-raises any handler's
 * Dropped event as its own.
 */
namespace VELVORA.GEObüro.TechnischeDatenExplorer.DragDrop
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    public class DropManager
    {
        private List<IDrop> drops;

        public event EventHandler Dropped;

        public DropManager(IEnumerable<IDrop> drops)
        {
            this.drops = new List<IDrop>(drops);
            foreach (var drop in drops)
            {
                drop.Dropped += (_, __) => Dropped?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool CanDrop(DragEventArgs dragEventArgs, object target)
        {
            return drops.Any(d => d.CanDrop(dragEventArgs, target));
        }

        public void Drop(DragEventArgs dragEventArgs, object target)
        {
            // First throws if no handler accepts, so this relies on a matching handler being
            // present.
            var drop = drops.First(d => d.CanDrop(dragEventArgs, target));
            drop.Drop(dragEventArgs, target);
        }
    }
}
