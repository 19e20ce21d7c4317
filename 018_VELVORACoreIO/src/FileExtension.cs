/*
 * Checks only whether the lower-cased name ends in htm or html, with no dot required, so "xhtm"
 * also counts.
 */
using System;

namespace VELVORA.Core.IO
{
	/// <summary>
	/// <see cref="System.IO.FileInfo.Extension"/>
	/// </summary>
	public class FileExtension
	{
		public static bool IsHtml(string fileName)
		{
			var lowerName = fileName.ToLower();
			return lowerName.EndsWith("htm") || lowerName.EndsWith("html");
		}
	}
}
