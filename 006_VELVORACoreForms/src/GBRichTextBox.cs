/*
 * A rich text box in which a plain Enter, with the whole text selected or with the caret at the
 * end after a trailing newline, moves focus to the next control of the enclosing VELVORAForm.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
	public class GBRichTextBox : RichTextBox
	{
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyData == Keys.Enter)
			{
				if (!e.Shift && !e.Alt && !e.Control)
				{
					bool cursorInLastline = false;
					if (this.SelectionLength == this.TextLength ||
						(this.SelectionStart == this.TextLength && (cursorInLastline = this.Text.ToString().EndsWith("\n"))))
					{
						VELVORAForm form = this.FindForm() as VELVORAForm;
						if (form != null)
						{
							if(cursorInLastline)
							{
								// In the trailing-newline case a synthesized message is fed
								// through WndProc before focus moves on.
								Message message = Message.Create(this.Handle, 256, (IntPtr)8, IntPtr.Zero);
								this.WndProc(ref message);
							}

							e.Handled = form.SelectNextControl(this, true, true, true, true);
						}
					}
				}
			}
			base.OnKeyDown(e);
		}
	}
}
