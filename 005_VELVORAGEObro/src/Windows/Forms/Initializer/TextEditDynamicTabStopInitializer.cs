/*
 * Lets Tab stop only at the first editable field and at fields reached by filling the ones before
 * them, taking the given TextEdits in their given order. SetFirstTabStop clears all tab stops and
 * enables the first field that is not read-only. After that, every text change updates the tab
 * stop of the changed field and of the next editable field.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
	internal class TextEditDynamicTabStopInitializer
	{
		private List<TextEdit> tabStopControlList = new List<TextEdit>();

		public TextEditDynamicTabStopInitializer(params TextEdit[] args)
		{
			this.tabStopControlList.AddRange(args);

			foreach (var textEdit in tabStopControlList)
			{
				textEdit.TextChanged += this.SetTabStopOnTextChange;
			}

			this.SetFirstTabStop();
		}

		public void SetFirstTabStop()
		{
			foreach (var textEdit in this.tabStopControlList)
			{
				textEdit.TabStop = false;
			}

			var tabStopEdit = this.FindNextEditable(0);

			if (tabStopEdit != null)
			{
				tabStopEdit.TabStop = true;
			}
		}

		private void SetTabStopOnTextChange(object sender, EventArgs e)
		{
			var textEdit = (TextEdit)sender;
			var currentIndex = tabStopControlList.IndexOf(textEdit);

			// The first field keeps its tab stop when cleared; later fields lose it once they and the field before are empty.
			// Empty read-only fields in between are skipped back to the previous editable field.
			if(currentIndex > 0)
			{
				var previousIndex = currentIndex - 1;
				while (previousIndex > 0 && tabStopControlList[previousIndex].ReadOnly && string.IsNullOrEmpty(tabStopControlList[previousIndex].Text))
				{
					previousIndex--;
				}
				textEdit.TabStop = !string.IsNullOrEmpty(textEdit.Text) || !string.IsNullOrEmpty(tabStopControlList[previousIndex].Text);
			}

			// The next editable field gets a tab stop when the changed field or that field has
			// text; e.g. typing in the first of three empty fields enables the second, and
			// clearing the first again disables it.
			currentIndex++;

			var nextEdit = FindNextEditable(currentIndex);

			if (nextEdit != null)
			{
				nextEdit.TabStop = !string.IsNullOrEmpty(textEdit.Text) || !string.IsNullOrEmpty(nextEdit.Text);
			}
		}

		private TextEdit FindNextEditable(int index)
		{
			while (index < tabStopControlList.Count)
			{
				if (tabStopControlList[index].ReadOnly == false)
				{
					return tabStopControlList[index];
				}

				index++;
			}

			return null;
		}
	}
}
