using System;
using Microsoft.Office.Interop.Word;

namespace VELVORA.GEObüro.Drawing.Printing
{
	public partial class RtfDruck
	{
		/// <summary>
		/// Connects to Word when no instance is held yet and keeps its version for the registry
		/// clean-up in reset. Once Word could not be started, every later call answers false at
		/// once, so a missing Word is not tried again for each document.
		/// </summary>
		private bool loadWord()
		{
			if (!existWord)
				return false;

			if (word != null)
				return true;

			try
			{
				word = new ApplicationClass();
				versionWord = word.Version;
			}
			catch (Exception)
			{
				word = null;
				existWord = false;
			}

			return existWord;
		}
	}
}
