/*
 * Sets tab stops along an ordered list of TextEdits so Tab reaches the next editable box only once
 * the box before it has text. At the start, only the first editable box is a tab stop. Each text
 * change decides whether the changed box and the next editable box are reachable. For three empty
 * editable boxes A, B and C, only A is reachable at first. Typing into A makes B reachable, and
 * typing into B makes C reachable.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class TextEditDynamicTabStopInitializer
    {
        /// <summary>
        /// The order of the boxes as passed in sets the fill sequence.
        /// </summary>
        private List<TextEdit> tabStopControlList = new List<TextEdit>();

        public TextEditDynamicTabStopInitializer(params TextEdit[] args)
        {
            tabStopControlList.AddRange(args);
            foreach (var tabStopControl in tabStopControlList)
            {
                tabStopControl.TextChanged += SetTabStopOnTextChange;
            }
            // Public, so callers can reset to the starting state, for example after clearing all
            // boxes.
            SetFirstTabStop();
        }

        public void SetFirstTabStop()
        {
            foreach (var tabStopControl in tabStopControlList)
            {
                tabStopControl.TabStop = false;
            }
            var editableIndex = FindNextEditable(0);
            if (editableIndex != null)
            {
                editableIndex.TabStop = true;
            }
        }

        private void SetTabStopOnTextChange(object sender, EventArgs e)
        {
            var editControl = ((TextEdit) sender);
            var index = tabStopControlList.IndexOf(editControl);
            // The first box in the list is skipped here so it never loses its tab stop by being
            // cleared; a later box keeps it while the box before it has text, skipping empty
            // read-only boxes back to the previous editable one.
            if (index > 0)
            {
                var previousIndex = index - 1;
                while (previousIndex > 0 && tabStopControlList[previousIndex].ReadOnly && string.IsNullOrEmpty(tabStopControlList[previousIndex].Text))
                {
                    previousIndex--;
                }
                // A box stays reachable if it has text itself or the box before it has text. For
                // example, clearing B while A still has text keeps B reachable.
                editControl.TabStop = !string.IsNullOrEmpty(editControl.Text) || !string.IsNullOrEmpty(tabStopControlList[previousIndex].Text);
            }
            index++;
            // Incremented so the search starts after the changed box; read-only boxes in between
            // are skipped.
            var nextEditableControl = FindNextEditable(index);
            if (nextEditableControl != null)
            {
                // If the changed box is cleared, the next editable box loses its tab stop unless
                // it has text of its own.
                nextEditableControl.TabStop = !string.IsNullOrEmpty(editControl.Text) || !string.IsNullOrEmpty(nextEditableControl.Text);
            }
        }

        private TextEdit FindNextEditable(int index)
        {
            for (; index < tabStopControlList.Count; index++)
            {
                if (!tabStopControlList[index].ReadOnly)
                {
                    return tabStopControlList[index];
                }
            }
            // Null when no editable box remains at or after the index.
            return null;
        }
    }
}
