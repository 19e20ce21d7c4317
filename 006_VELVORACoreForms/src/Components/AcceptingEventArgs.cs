/*
 * Event payloads carrying the source control, a replaceable Value and a settable Cancel flag; the
 * reset variant adds a separate object beside the value.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Components {
    public class AcceptingEventArgs : EventArgs {
        public readonly Control Control;

        public object Value;

        public bool Cancel;

        public AcceptingEventArgs(Control control, object value) {
            Control = control;
            Value = value;
        }
    }

    public class ResetingEventArgs : AcceptingEventArgs {
        public readonly object Objekt;
        public ResetingEventArgs(Control control, object objekt, object value) : base(control, value) {
            Objekt = objekt;
        }
    }
}
