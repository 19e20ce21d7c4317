/*
 * Marks a property and stores a unit string, Einheit, given at declaration.
 */
using System;

namespace VELVORA.GEObüro.ComponentModel
{
	[AttributeUsage(AttributeTargets.Property)]
	public class AufteilbarAttribute : Attribute
	{
		public readonly string Einheit;

		public AufteilbarAttribute(string einheit)
		{
			Einheit = einheit;
		}
	}
}
