/*
 * Pairs a Type with a DragDropEffects value; holds no behaviour.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms {
    public class DragDropAction {
        public Type Type { get; set; }
        public DragDropEffects Effect { get; set; }
    }
}
