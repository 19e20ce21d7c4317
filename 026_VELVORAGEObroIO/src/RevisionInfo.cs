/*
 * Finds a revision string for a file in the application base directory, or returns null if the
 * file is not there.
 */
using System;
using System.Reflection;
using VELVORA.Core.Reflection;
using System.IO;
using System.Diagnostics;

namespace VELVORA.GEObüro.IO
{
	class RevisionInfo
	{
		public string GetRevisionFromFile(string fileName)
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
			if (!File.Exists(file))
			{
				return null;
			}

			string rev;
			// The running entry assembly takes its revision from the attribute. Files named
			// Abrechnungsmodule* take it from the attribute of that file, and all other files use
			// the private part of the file version.
			if (Assembly.GetEntryAssembly().CodeBase.EndsWith(fileName, StringComparison.CurrentCultureIgnoreCase))
			{
				rev = GetRevisionFromAttribute();
			}
			else if (fileName.StartsWith("Abrechnungsmodule", StringComparison.OrdinalIgnoreCase))
			{
				rev = GetRevisionFromAttribute(file);
			}
			else
			{
				rev = FileVersionInfo.GetVersionInfo(file).FilePrivatePart.ToString();
			}
			return rev;
		}

		private string GetRevisionFromAttribute(string fileName = null)
		{
			return RevisionAttribute.GetRevisionFrom(fileName);
		}
	}
}
