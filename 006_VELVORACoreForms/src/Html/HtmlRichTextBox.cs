/*
 * Derives from RichTextBox without adding or overriding any members.
 */
using mshtml;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Html
{
	public class HtmlRichTextBox : RichTextBox
	{
		public HtmlRichTextBox()
			: base()
		{
		}
	}
}
