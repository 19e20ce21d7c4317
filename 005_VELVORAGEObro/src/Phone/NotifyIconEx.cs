/*
 * Wraps a Windows Forms NotifyIcon in a Component and re-raises its click, double-click and
 * balloon-tip click as this wrapper's own Click, DoubleClick and BalloonClick. Icon, ContextMenu
 * and Visible pass straight through to the wrapped icon, which the wrapper owns and disposes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Phone
{
    /// <summary>
    /// The tray icon of the telephone integration: a NotifyIcon that also reports a click on its
    /// balloon tip as BalloonClick.
    /// </summary>
    public class NotifyIconEx : Component
    {
        private readonly NotifyIcon notifyIcon = new NotifyIcon();

        public NotifyIconEx()
        {
            // Each handler passes this as sender, so subscribers see the wrapper, not the inner
            // NotifyIcon; with no subscriber the null-conditional call does nothing.
            notifyIcon.Click += (_, e) => Click?.Invoke(this, e);
            notifyIcon.DoubleClick += (_, e) => DoubleClick?.Invoke(this, e);
            notifyIcon.BalloonTipClicked += (_, e) => BalloonClick?.Invoke(this, e);
        }

        public event EventHandler Click;

        public event EventHandler DoubleClick;

        public event EventHandler BalloonClick;

        public Icon Icon
        {
            get => notifyIcon.Icon;
            set => notifyIcon.Icon = value;
        }

        public ContextMenu ContextMenu
        {
            get => notifyIcon.ContextMenu;
            set => notifyIcon.ContextMenu = value;
        }

        public bool Visible
        {
            get => notifyIcon.Visible;
            set => notifyIcon.Visible = value;
        }

        protected override void Dispose(bool disposing)
        {
            // The inner icon is disposed only on explicit disposal, not from a finalizer pass.
            if (disposing)
                notifyIcon.Dispose();
            base.Dispose(disposing);
        }
    }
}
