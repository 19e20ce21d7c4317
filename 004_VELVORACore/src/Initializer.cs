/*
 * An extension method that sets every writable property of an object that carries a
 * DefaultValueAttribute to that attribute's value. It covers public and non-public, instance and
 * static properties. If inherited is false, only properties declared on the runtime type itself
 * are visited.
 */
using System.ComponentModel;
using System.Reflection;

public static class Initializer
{
	/// <summary>
	/// Defaults to including inherited properties and attributes.
	/// </summary>
	public static void InitDefaults(this object o)
	{
		o.InitDefaults(true);
	}

	public static void InitDefaults(this object o, bool inherited)
	{
		var flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		if (!inherited) {
			flags |= BindingFlags.DeclaredOnly;
		}
		foreach (PropertyInfo pr in o.GetType().GetProperties(flags)) {
			if (pr.GetCustomAttributes(inherited).Length > 0) {
				var attributes = pr.GetCustomAttributes(typeof(DefaultValueAttribute), inherited);
				if (attributes != null) {
					if (attributes.Length > 0) {
						// If there are several matching attributes, only the first is used.
						var value = attributes[0] as DefaultValueAttribute;
						if (value != null) {
							if (pr.CanWrite)
								pr.SetValue(o, value.Value, null);
						}
					}
				}
			}
		}
	}
}
