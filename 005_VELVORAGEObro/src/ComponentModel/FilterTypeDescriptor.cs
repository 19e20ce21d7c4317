/*
 * Filters the property descriptors that CollectionTypeDescriptor produces for an object, using the
 * PropertyFilter objects in Filters. getDescriptor keeps a descriptor only when every filter
 * matches it and returns null otherwise; with no filters every descriptor passes.
 * ExcludeAttributeFilter turns an attribute test into a rejection when its optional condition
 * holds. TextFilter matches a case-insensitive substring in the name, display name, category or
 * description.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace VELVORA.GEObüro.ComponentModel
{
	public class FilterTypeDescriptor : CollectionTypeDescriptor
	{
		public Collection<PropertyFilter> Filters
		{
			get { return filterCollection; }
		}

		public enum Behavior
		{
			Include,
			Exclude
		}

		Collection<PropertyFilter> filterCollection = new Collection<PropertyFilter>();
		public Behavior DefaultBehavior { get; set; }
		public string DisplayName { get; set; }

		public FilterTypeDescriptor(object selectedObject)
			: base(selectedObject) { }

		protected override PropertyDescriptor getDescriptor(PropertyDescriptor descr)
		{
			descr = base.getDescriptor(descr);
			if (Filters.Count > 0)
			{
				// exclude ends up true only when every filter matched, and in that case the
				// descriptor is kept; the first filter that fails drops it.
				bool exclude = false;
				foreach (PropertyFilter pf in Filters)
				{
					if (!pf.Match(descr))
					{
						exclude = false;
						break;
					}
					else exclude = true;
				}
				if (!exclude)
					descr = null;
			}
			return descr;
		}

		public override string ToString()
		{
			return DisplayName;
		}
	}


	public abstract class PropertyFilter
	{
		public abstract bool Match(PropertyDescriptor descr);
		public bool Exclude { get; protected set; }
	}

	public class ExcludeAttributeFilter : AttributeFilter
	{
		private readonly Func<bool> exclude;

		public ExcludeAttributeFilter(Type attributeType, Func<bool> exclude = null)
			: base(attributeType)
		{
			this.exclude = exclude;
		}

		public override bool Match(PropertyDescriptor descr)
		{
			bool match = base.Match(descr);
			// A descriptor that carries the attribute passes only when the condition returns
			// false, and with no condition it is always rejected. Descriptors without the
			// attribute always pass.
			if (match) return !(exclude?.Invoke() ?? true);
			return true;
		}
	}

	public class AttributeFilter : PropertyFilter
	{
		private Type attributeType;

		public AttributeFilter(Type attributeType)
		{
			this.attributeType = attributeType;
		}

		public override bool Match(PropertyDescriptor descr)
		{
			foreach (Attribute attr in descr.Attributes)
			{
				// IsInstanceOfType also accepts attributes derived from attributeType.
				if (attributeType.IsInstanceOfType(attr))
				{
					return true;
				}
			}
			return false;
		}
	}

	public class TextFilter : PropertyFilter
	{
		string text;
		public string Text
		{
			get { return text; }
			// The text is stored lower-cased so that foundText can compare it against lower-cased
			// property texts.
			set { if (value != null) text = value.ToLower(); else text = null; }
		}

		public TextFilter() : this(null) { }
		public TextFilter(string text)
		{
			this.Text = text;
		}

		public override bool Match(PropertyDescriptor descr)
		{
			// A null or empty search text matches every descriptor.
			if ((Text == null) || (Text.Length == 0)) return true;
			return foundText(descr.Name) || foundText(descr.DisplayName) || foundText(descr.Category) || foundText(descr.Description);
		}

		bool foundText(string text)
		{
			return text.ToLower().IndexOf(Text) > -1;
		}
	}
}
