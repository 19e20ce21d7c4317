/*
 * Event arguments that carry a help address as a plain, settable string.
 */
using System;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class HelpUriEventArgs : EventArgs
	{
		public HelpUriEventArgs(string uri)
		{
			Uri = uri;
		}

		public string Uri { get; set; }
	}
}
