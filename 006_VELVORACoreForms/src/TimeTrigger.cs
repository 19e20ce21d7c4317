/*
 * Raises Triggered at a fixed interval on a Windows Forms timer between Start and Stop. Handlers
 * run through a wrapper that absorbs errors from killed database connections. A non-positive
 * interval creates no timer, so Start and Stop do nothing and the event never fires.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms {
    public class TimeTrigger : ITimeTrigger, IDisposable {
        public event EventHandler Triggered;

        /// <summary>
        /// Convert.ToInt32 rounds the milliseconds, so a span under 0.5 ms becomes 0 and yields no
        /// timer; spans too large for int throw OverflowException.
        /// </summary>
        public TimeTrigger(TimeSpan timeSpan) : this(Convert.ToInt32(timeSpan.TotalMilliseconds)) { }
        public TimeTrigger(int milliSeconds) {
            if (milliSeconds > 0) {
                this.timer = CreateTimer(milliSeconds);
            }
        }

        private Timer CreateTimer(int milliSeconds) {
            Timer timer = new Timer() { Interval = milliSeconds };

            timer.Tick += (object sender, EventArgs e) => {
                this.OnTriggering();
            };
            return timer;
        }
        public void Start() {
            if (this.timer != null) {
                this.timer.Start();
            }
        }

        public void Stop() {
            if (this.timer != null) {
                this.timer.Stop();
            }
        }
        void OnTriggering() {
            // Bypass exceptions in case of database connection killing
            ExceptionHandlerForDbConnectionKillStatus.Execute(() => {
                Triggered?.Invoke(this, new EventArgs());
            });
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The timer is the only owned resource; from the finalizer it is left alone, since it may
        /// already have been finalized.
        /// </summary>
        private void Dispose(bool disposing) {
            if (!disposed) {
                if (disposing) {
                    if (timer != null) {
                        timer.Dispose();
                    }
                }
            }

            disposed = true;
        }

        ~TimeTrigger() {
            Dispose(false);
        }

        private readonly Timer timer;
        private bool disposed = false;
    }
}
