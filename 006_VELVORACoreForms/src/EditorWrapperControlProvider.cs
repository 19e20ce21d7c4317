/*
 * Adapts an EditorWrapperControl to the nullable-int control provider contract: it hands out the
 * control itself, maps Value onto the control's EditValue and re-raises each EditValueChanged as
 * EditChanged.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Editors;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public class EditorWrapperControlProvider : IControlProvider<int?>
    {
        private EditorWrapperControl editorWrapperControl;

        public EditorWrapperControlProvider(EditorWrapperControl editorWrapperControl)
        {
            this.editorWrapperControl = editorWrapperControl;
            this.editorWrapperControl.EditValueChanged += (sender, e) => { EditChanged?.Invoke(sender, e); };
        }

        public Control Control => editorWrapperControl;

        public int? Value
        {
            // Any EditValue that is not a boxed int, null included, reads as null, which IsValid
            // then reports as invalid.
            get => editorWrapperControl.EditValue as int?;
            set => editorWrapperControl.EditValue = value;
        }

        public event EventHandler EditChanged;

        public bool IsValid() => Value.HasValue;
    }
}
