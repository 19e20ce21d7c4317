/*
 * Handles drops of one format onto one target type. CanDrop checks a WinForms drag event against a
 * target, Drop carries it out, and Dropped is an event for listeners.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.TechnischeDatenExplorer.DragDrop
{
    public interface IDrop
    {
        string DropFormat { get; }

        Type TargetType { get; }

        event EventHandler Dropped;

        bool CanDrop(DragEventArgs dragEventArgs, object target);

        void Drop(DragEventArgs dragEventArgs, object target);
    }
}
