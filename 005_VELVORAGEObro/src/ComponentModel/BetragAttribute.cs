/*
 * Marks a property and stores, as a string, the name of an associated property.
 */
using System;

namespace VELVORA.GEObüro.ComponentModel
{
	[AttributeUsage(AttributeTargets.Property)]
	public class BetragAttribute : Attribute
	{
		public readonly string AufteilbarPropertyName;

		public BetragAttribute(string aufteilbarPropertyName)
		{
			AufteilbarPropertyName = aufteilbarPropertyName;
		}
	}
}
