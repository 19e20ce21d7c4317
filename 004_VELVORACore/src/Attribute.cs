/*
 * Three attribute subclasses replace their fixed display name, description or category text with a
 * translated resource string whenever they are given an id other than -1. All three share one
 * ResourceManager for "VELVORA.Core.AttributeResources" in this assembly, which is created on
 * first use. They look up text through TranslateResourceManager.GetTranslatedResource, which reads
 * the entry "String" plus the id and turns the escapes \n, \t and \r into real characters. When
 * the current culture is de-DE, no manager is returned, and the text passed to the constructor is
 * used as is.
 */
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Threading;

[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
internal class LocalizedAttributeResourceManager
{
	public static ResourceManager ResourceManager
	{
		get
		{
			if (resourceManager == null) {
				// The culture is checked before the cached field is filled. Under de-DE each call
				// returns null without creating a manager. A manager created earlier under another
				// culture stays cached and is returned even after the culture later becomes de-DE.
				if (Thread.CurrentThread.CurrentCulture.Name == "de-DE") {
					return null;
				}
				Assembly asm = Assembly.GetExecutingAssembly();
				resourceManager = new ResourceManager("VELVORA.Core.AttributeResources", asm);
			}
			return resourceManager;
		}
	}
	static ResourceManager resourceManager = null;
}

public class LocalizedDisplayNameAttribute : DisplayNameAttribute
{
	/// <summary>
	/// An id of -1 means no translation, so the base attribute's text is always returned.
	/// </summary>
	public LocalizedDisplayNameAttribute(string name) : this(name, -1)
	{ }

	int id = -1;

	public LocalizedDisplayNameAttribute(string name, int id)
		: base(name)
	{
		this.id = id;
	}

	public override string DisplayName
	{
		get
		{
			if (id != -1) {
				if (LocalizedAttributeResourceManager.ResourceManager != null) {
					// A missing "String<id>" entry makes GetString return null, so the display
					// name is null here rather than the constructor text.
					return VELVORA.TranslateResourceManager.GetTranslatedResource(LocalizedAttributeResourceManager.ResourceManager, id);
				}
			}
			return base.DisplayName;
		}
	}
}

public class LocalizedDescriptionAttribute : DescriptionAttribute
{
	public LocalizedDescriptionAttribute(string description) : this(description, -1)
	{ }

	int id = -1;

	public LocalizedDescriptionAttribute(string description, int id)
		: base(description)
	{
		this.id = id;
	}

	public override string Description
	{
		get
		{
			if (id != -1) {
				if (LocalizedAttributeResourceManager.ResourceManager != null) {
					return VELVORA.TranslateResourceManager.GetTranslatedResource(LocalizedAttributeResourceManager.ResourceManager, id);
				}
			}
			return base.Description;
		}
	}
}

public class LocalizedCategoryAttribute : CategoryAttribute
{
	public LocalizedCategoryAttribute(string category)
		: this(category, -1)
	{ }

	int id = -1;

	public LocalizedCategoryAttribute(string category, int id)
		: base(category)
	{
		this.id = id;
	}

	/// <summary>
	/// CategoryAttribute asks this method for the shown text, so the resource string takes the
	/// place of the category name passed in.
	/// </summary>
	protected override string GetLocalizedString(string value)
	{
		if (id != -1) {
			if (LocalizedAttributeResourceManager.ResourceManager != null) {
				return VELVORA.TranslateResourceManager.GetTranslatedResource(LocalizedAttributeResourceManager.ResourceManager, id);
			}
		}
		return base.GetLocalizedString(value);
	}
}
