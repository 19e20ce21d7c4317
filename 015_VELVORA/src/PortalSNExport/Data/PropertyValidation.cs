/*
 * Accepts a string only when it is non-empty and does not begin with '<'.
 */
using System;

namespace VELVORA.PortalSnExport.Data
{
	public static class PropertyValidation
	{
		public static bool IsValidString(string value)
		{
			return !string.IsNullOrEmpty(value) && !value.StartsWith("<");
		}
	}
}
