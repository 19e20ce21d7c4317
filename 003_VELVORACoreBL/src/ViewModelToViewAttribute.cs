using System;

namespace VELVORA.Core.BL
{
	/// <summary>
	/// Marks a view model property as the one behind a member of the view interface, given by its
	/// qualified name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ViewModelToViewAttribute : Attribute
	{
		public string ViewMember { get; }
		public string PropertyName { get; }

		public ViewModelToViewAttribute(string viewMember, string propertyName)
		{
			ViewMember = viewMember;
			PropertyName = propertyName;
		}
	}
}
