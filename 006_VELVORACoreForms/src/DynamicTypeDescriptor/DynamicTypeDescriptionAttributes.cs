using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace VELVORA.Core.Forms.DynamicTypeDescriptor
{
  /// <summary>
  /// Expand Enum attribute. This will be used to create and editor for property grid that will expand enum elements within the grid.
  /// It will use this attirbude as a lookup.
  /// </summary>
  [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
  public class ExpandEnumAttribute : Attribute
  {
    public ExpandEnumAttribute(bool expand)
    {
      Exapand = expand;
    }

    public bool Exapand { get; set; }
  }

  /// <summary>
  /// ExclusiveStandardValues attribute. This will be used by the GetGenericTypeDescriptor to check if also user can enter custom value (exclusive = false)
  /// </summary>
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
  public class ExclusiveStandardValuesAttribute : Attribute
  {
    public ExclusiveStandardValuesAttribute(bool exclusive)
    {
      Exclusive = exclusive;
    }

    public bool Exclusive { get; set; }
  }

  /// <summary>
  /// Helpers for manipulating the <see cref="AttributeCollection"/> instances.
  /// </summary>
  public static class AttributeCollectionExtesion
  {
    /// <summary>
    /// Adds an <see cref="Attribute"/> to the <see cref="AttributeCollection"/>.
    /// Duplicates are allowed.
    /// </summary>
    /// <param name="ac"><see cref="AttributeCollection"/> instance</param>
    /// <param name="attribute"><see cref="Attribute"/> to add</param>
    public static void Add(this AttributeCollection ac, Attribute attribute)
    {
      // Works on the private _attributes array of AttributeCollection. If the field is not found,
      // GetField returns null and the next call throws.
      FieldInfo field = ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance);
      // The array can be null, for example after Clear, and is then treated as empty.
      Attribute[] oldAttributes = (Attribute[])field.GetValue(ac);
      List<Attribute> newAttributes = new List<Attribute>();
      if (oldAttributes != null)
      {
        newAttributes.AddRange(oldAttributes);
      }
      newAttributes.Add(attribute);

      // Stores a new array in the same collection instance, so everyone holding this collection
      // sees the added attribute.
      field.SetValue(ac, newAttributes.ToArray());
    }

    /// <summary>
    /// Adds the <see cref="Attribute"/>s stored in the array to the <see cref="AttributeCollection"/>.
    /// Duplicates are allowed.
    /// </summary>
    /// <param name="ac"><see cref="AttributeCollection"/> instance</param>
    /// <param name="attributes">The <see cref="Attribute"/>s to add</param>
    public static void AddRange(this AttributeCollection ac, Attribute[] attributes)
    {
      FieldInfo field = ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance);
      Attribute[] oldAttributes = (Attribute[])field.GetValue(ac);
      List<Attribute> newAttributes = new List<Attribute>();
      if (oldAttributes != null)
      {
        newAttributes.AddRange(oldAttributes);
      }
      // Passing null for attributes throws here, after the old array has been read but before
      // anything is written.
      newAttributes.AddRange(attributes);

      field.SetValue(ac, newAttributes.ToArray());
    }

    /// <summary>
    /// Adds an <see cref="Attribute"/> to the <see cref="AttributeCollection"/>
    /// </summary>
    /// <param name="ac"><see cref="AttributeCollection"/> instance</param>
    /// <param name="attribute"><see cref="Attribute"/> to add</param>
    /// <param name="removeBeforeAdd">If <see langword="true"/> exsiting (matching) attributes will de removed before the add</param>
    public static void Add(this AttributeCollection ac, Attribute attribute, bool removeBeforeAdd)
    {
      FieldInfo field = ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance);
      Attribute[] oldAttributes = (Attribute[])field.GetValue(ac);
      List<Attribute> newAttributes = new List<Attribute>();
      if (oldAttributes != null)
      {
        newAttributes.AddRange(oldAttributes);
      }
      if (removeBeforeAdd)
      {
        // Match is the attribute's own comparison, which by default uses Equals. Only attributes
        // equal to the given one are removed, not all of its type.
        newAttributes.RemoveAll(a => a.Match(attribute));
      }

      newAttributes.Add(attribute);

      field.SetValue(ac, newAttributes.ToArray());
    }

    /// <summary>
    /// Adds an <see cref="Attribute"/> to the <see cref="AttributeCollection"/>
    /// </summary>
    /// <param name="ac"><see cref="AttributeCollection"/> instance</param>
    /// <param name="attribute"><see cref="Attribute"/> to add</param>
    /// <param name="typeToRemoveBeforeAdd">When is not null the the attributes of this type will be removed before the add. This should be an <see cref="Attribute"/> type or a derived one</param>
    public static void Add(this AttributeCollection ac, Attribute attribute, Type typeToRemoveBeforeAdd)
    {
      FieldInfo field = ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance);
      Attribute[] oldAttributes = (Attribute[])field.GetValue(ac);
      List<Attribute> newAttributes = new List<Attribute>();
      if (oldAttributes != null)
      {
        newAttributes.AddRange(oldAttributes);
      }
      if (typeToRemoveBeforeAdd != null)
      {
        // Removes attributes of exactly this type and of its subclasses.
        newAttributes.RemoveAll(a => a.GetType() == typeToRemoveBeforeAdd || a.GetType().IsSubclassOf(typeToRemoveBeforeAdd));
      }

      newAttributes.Add(attribute);

      field.SetValue(ac, newAttributes.ToArray());
    }

    /// <summary>
    /// Removes all attributes from the <see cref="AttributeCollection"/>
    /// </summary>
    /// <param name="ac"><see cref="AttributeCollection"/> instance</param>
    public static void Clear(this AttributeCollection ac)
    {
      FieldInfo field = ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance);

      // Leaves a null array rather than an empty one; the helpers that check for null then treat
      // the collection as empty.
      field.SetValue(ac, null);
    }

    /// <summary>
    /// Removes the matching attributes from the <see cref="AttributeCollection"/>.
    /// </summary>
    /// <param name="ac"><see cref="AttributeCollection"/> instance</param>
    /// <param name="attribute"><see cref="Attribute"/> to remove</param>
    public static void Remove(this AttributeCollection ac, Attribute attribute)
    {
      FieldInfo field = ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance);
      Attribute[] oldAttributes = (Attribute[])field.GetValue(ac);
      List<Attribute> newAttributes = new List<Attribute>();
      if (oldAttributes != null)
      {
        newAttributes.AddRange(oldAttributes);
      }
      // Removes every attribute that matches, not just the first one.
      newAttributes.RemoveAll(a => a.Match(attribute));

      field.SetValue(ac, newAttributes.ToArray());
    }

    /// <summary>
    /// Removes the attributes of type <see cref="Type"/> from the <see cref="AttributeCollection"/>
    /// </summary>
    /// <param name="ac"><see cref="AttributeCollection"/> instance</param>
    /// <param name="type"><see cref="Type"/> of the attributes to remove</param>
    public static void Remove(this AttributeCollection ac, Type type)
    {
      FieldInfo field = ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance);
      Attribute[] oldAttributes = (Attribute[])field.GetValue(ac);
      List<Attribute> newAttributes = new List<Attribute>();
      if (oldAttributes != null)
      {
        newAttributes.AddRange(oldAttributes);
      }
      // Only the exact type is removed. Subclasses stay, unlike the Add overload that takes a type
      // to remove.
      newAttributes.RemoveAll(a => a.GetType() == type);

      field.SetValue(ac, newAttributes.ToArray());
    }

    /// <summary>
    /// Gets the first matching <see cref="Attribute"/>
    /// </summary>
    /// <param name="ac"><see cref="AttributeCollection"/> instance</param>
    /// <param name="attribute"><see cref="Attribute"/> instance to match</param>
    /// <returns>The firs matching <see cref="Attribute"/> or <see langword="null" /> if there is no match</returns>
    public static Attribute Get(this AttributeCollection ac, Attribute attribute)
    {
      Attribute[] attributes = (Attribute[])ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ac);
      if (attributes == null)
      {
        return null;
      }

      // Returns the first stored attribute that matches, in collection order.
      return attributes.FirstOrDefault(a => a.Match(attribute));
    }

    /// <summary>
    /// Gets all the matching <see cref="Attribute"/>s
    /// </summary>
    /// <param name="ac"><see cref="AttributeCollection"/> instance</param>
    /// <param name="attributes"><see cref="Attribute"/> instances to match</param>
    /// <returns>All the matching <see cref="Attribute"/>s</returns>
    public static List<Attribute> Get(this AttributeCollection ac, params Attribute[] attributes)
    {
      Attribute[] oldAttributes = (Attribute[])ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ac);
      if (oldAttributes == null)
      {
        // Returns null rather than an empty list when the collection holds no array.
        return null;
      }
      List<Attribute> newAttributes = new List<Attribute>();
      newAttributes.AddRange(oldAttributes);
      // Wraps the requested attributes so that Matches checks each stored attribute against all of
      // them. An attribute is kept if it matches any of them.
      AttributeCollection temporaryAc = new AttributeCollection(attributes);

      return newAttributes.FindAll(a =>temporaryAc.Matches(a));
    }

    /// <summary>
    /// Gets the first matching <see cref="Attribute"/>
    /// </summary>
    /// <param name="ac"><see cref="AttributeCollection"/> instance</param>
    /// <param name="attributeType"><see cref="Type"/> to match</param>
    /// <returns>The firs matching <see cref="Attribute"/> or <see langword="null" /> if there is no match</returns>
    public static Attribute Get(this AttributeCollection ac, Type attributeType)
    {
      Attribute[] attributes = (Attribute[])ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ac);

      if (attributes == null)
      {
        return null;
      }
      return attributes.FirstOrDefault(a => a.GetType() == attributeType);
    }

    /// <summary>
    /// Gets the first matching <see cref="Attribute"/>
    /// </summary>
    /// <param name="ac"><see cref="AttributeCollection"/> instance</param>
    /// <param name="attributeType"><see cref="Type"/> to match</param>
    /// <param name="derivedType">If <see langword="true"/> derived <see cref="Type"/>s will match too</param>
    /// <returns>The firs matching <see cref="Attribute"/> or <see langword="null" /> if there is no match</returns>
    public static Attribute Get(this AttributeCollection ac, Type attributeType, bool derivedType)
    {
      Attribute[] attributes = (Attribute[])ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ac);
      if (attributes == null)
      {
        return null;
      }
      Attribute attribute = null;
      if (!derivedType)
      {
        attribute = attributes.FirstOrDefault(a => a.GetType() == attributeType);
      }
      else
      {
        // With derivedType set, the first attribute of the type or of any subclass is returned, in
        // collection order.
        attribute = attributes.FirstOrDefault(a => a.GetType() == attributeType || a.GetType().IsSubclassOf(attributeType));
      }

      return attribute;
    }

    /// <summary>
    /// Gets the matching <see cref="Attribute"/>s
    /// </summary>
    /// <param name="ac"><see cref="AttributeCollection"/> instance</param>
    /// <param name="attributeTypes"><see cref="Type"/>s to match</param>
    /// <returns>The matching <see cref="Attribute"/>s</returns>
    public static List<Attribute> Get(this AttributeCollection ac, params Type[] attributeTypes)
    {
      Attribute[] oldAttributes = (Attribute[])ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ac);
      if (oldAttributes == null)
      {
        // Returns null rather than an empty list when the collection holds no array.
        return null;
      }
      List<Attribute> newAttributes = new List<Attribute>();
      newAttributes.AddRange(oldAttributes);

      // Keeps the attributes whose exact type is listed in attributeTypes. Subclasses of a listed
      // type do not count.
      return newAttributes.FindAll(a => a.GetType() == attributeTypes.FirstOrDefault(b => b == a.GetType()));
    }

    public static Attribute[] ToArray(this AttributeCollection ac)
    {
      // Returns the internal array itself, so changing its elements changes the collection. It is
      // null after Clear.
      return (Attribute[])ac.GetType().GetField("_attributes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ac);
    }
  }
}
