/*
 * Binds named properties of WinForms controls to named properties of one shared BoundObject
 * through reflection, with the names attached per control as designer-visible extender properties.
 * ReadValues copies object values into controls, WriteValues copies control values back into the
 * object, and HasChanges compares both sides. Each transfer or comparison raises an event before
 * it acts, and that event's handler can substitute the value, cancel the step, or decide the
 * change result itself. BoundObject must be set before any of these run, because every object-side
 * lookup goes through it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using MultiLang;

namespace VELVORA.Core.Forms.Components;

/// <summary>
/// Handlers may overwrite Value or set Cancel; the caller reads both fields only after the event
/// returns, so the replaced Value is what gets assigned.
/// </summary>
public class WritingValueEventArgs : EventArgs
{
    public readonly Control Control;
    public bool Cancel;
    public object Value;

    public WritingValueEventArgs(Control control, object value)
    {
        Control = control;
        Value = value;
    }
}

public class ReadingValueEventArgs : WritingValueEventArgs
{
    /// <summary>
    /// Holds the BoundObject as it was when the args were created.
    /// </summary>
    public readonly object Objekt;

    public ReadingValueEventArgs(Control control, object objekt, object value)
        : base(control, value)
    {
        Objekt = objekt;
    }
}

public class CheckChangesEventArgs : ReadingValueEventArgs
{
    /// <summary>
    /// ControlValue carries the control side, while the inherited Value carries the object side.
    /// </summary>
    public readonly object ControlValue;
    /// <summary>
    /// Read only when a handler has set Cancel, in which case it becomes the answer instead of the
    /// built-in comparison.
    /// </summary>
    public bool HasChanges;

    public CheckChangesEventArgs(Control control, object objekt, object controlValue, object objektValue)
        : base(control, objekt, objektValue)
    {
        ControlValue = controlValue;
    }
}

/// <summary>
/// The designer shows these two properties on every control, and stores them through the matching
/// Get/Set method pairs below.
/// </summary>
[ProvideProperty("ObjectPropertyName", typeof(Control))]
[ProvideProperty("ControlPropertyName", typeof(Control))]
public class LateDataBindProvider : Component, IExtenderProvider
{
    private const string category = "LateBinding";
    /// <summary>
    /// The two tables are keyed by control and filled independently, so a control may have only one
    /// name; ReadValues walks objectBindHash and WriteValues walks controlBindHash.
    /// </summary>
    private readonly Hashtable objectBindHash = [];
    private readonly Hashtable controlBindHash = [];
    private object boundObject;

    [DefaultValue(null)]
    [Browsable(false)]
    public object BoundObject
    {
        get => boundObject;
        set => boundObject = value;
    }
    #region IExtenderProvider

    /// <summary>
    /// Every Control qualifies, so the two extra properties appear on all of them.
    /// </summary>
    public bool CanExtend(object extendee)
    {
        return extendee is Control;
    }

    #endregion

    #region ObjectPropertyName

    [Category(category)]
    [DefaultValue(null)]
    public string GetObjectPropertyName(Control control)
    {
        return objectBindHash[control] as string;
    }

    [Category(category)]
    [DefaultValue(null)]
    public void SetObjectPropertyName(Control control, string value)
    {
        objectBindHash[control] = value;
    }

    #endregion

    #region ControlPropertyName

    [Category(category)]
    [DefaultValue(null)]
    public string GetControlPropertyName(Control control)
    {
        return controlBindHash[control] as string;
    }

    [Category(category)]
    [DefaultValue(null)]
    public void SetControlPropertyName(Control control, string value)
    {
        controlBindHash[control] = value;
    }

    #endregion

    #region HasChanges
    /// <summary>
    /// Stops at the first control that reports a change.
    /// </summary>
    public bool HasChanges()
    {
        var result = false;
        foreach (Control control in controlBindHash.Keys)
            if (HasChanges(control))
            {
                result = true;
                break;
            }

        return result;
    }

    private bool HasChanges(Control control)
    {
        // Skips a control without both property names; a name set back to null keeps its key.
        if (controlBindHash[control] is not string || objectBindHash[control] is not string)
            return false;

        var controlPropertyValue = GetControlPropertyValue(control);
        var objectPropertyValue = GetObjectPropertyValue(control);

        var args = CreateCheckChangesEventArgs(control, controlPropertyValue, objectPropertyValue);
        OnCheckChangesControl((CheckChangesEventArgs)args);

        return HasChanges(controlPropertyValue, objectPropertyValue, (CheckChangesEventArgs)args);
    }

    private bool HasChanges(object controlPropertyValue, object objectPropertyValue,
        CheckChangesEventArgs args)
    {
        // A cancelling handler owns the result: its HasChanges flag is returned without comparing.
        if (args.Cancel) return args.HasChanges;

        // Both null counts as unchanged; otherwise Equals decides, so a control holding the string
        // "5" against an object int 5 reports a change.
        return (controlPropertyValue == null && objectPropertyValue != null) ||
               (controlPropertyValue != null && !controlPropertyValue.Equals(objectPropertyValue));
    }

    private CheckChangesEventArgs CreateCheckChangesEventArgs(
        Control control, object controlPropertyValue, object objectPropertyValue)
    {
        return new CheckChangesEventArgs(control, boundObject, controlPropertyValue, objectPropertyValue);
    }
    #endregion
    #region WriteValues

    /// <summary>
    /// Only controls with a ControlPropertyName are written; the object property name is then taken
    /// from the other table.
    /// </summary>
    public void WriteValues()
    {
        foreach (Control control in controlBindHash.Keys)
            WriteValues(control);
    }

    private void WriteValues(Control control)
    {
        if (controlBindHash[control] is not string controlPropertyName)
            return;

        WriteValue(control, controlPropertyName);
    }

    private void WriteValue(Control control, string controlPropertyName)
    {
        var objectProperty = GetObjetPropertyName(control);

        Refresh(control);

        var args = CreateWritingValueEventArgs(control, controlPropertyName);

        OnWritingValue(args);
        WriteValue(objectProperty, args);
    }

    private void WriteValue(string objectProperty, WritingValueEventArgs args)
    {
        // Cancel skips the assignment, leaving BoundObject untouched for this control.
        if (args.Cancel) return;
        // ReSharper disable once PossibleNullReferenceException
        SetPropertyValue(boundObject, objectProperty, args.Value);
    }

    private void Refresh(Control control)
    {
        control.Refresh();
    }

    private WritingValueEventArgs CreateWritingValueEventArgs(Control control, string controlPropertyName)
    {
        var controlPropertyValue = GetPropertyValue(control, controlPropertyName);
        return new WritingValueEventArgs(control, controlPropertyValue);
    }
    #endregion
    #region ReadValues
    /// <summary>
    /// Only controls with an ObjectPropertyName are read; the control property name is then taken
    /// from the other table.
    /// </summary>
    public void ReadValues()
    {
        foreach (Control control in objectBindHash.Keys)
            ReadValues(control);
    }

    private void ReadValues(Control control)
    {
        if (objectBindHash[control] is not string objectPropertyName)
            return;

        ReadValue(control, objectPropertyName);
    }

    private void ReadValue(Control control, string dataPropertyName)
    {
        var controlPropertyName = GetControlPropertyName(control);
        var args = CreateReadingEventArgs(control, dataPropertyName);

        OnReadingValue(args);
        ReadValue(control, controlPropertyName, args);
    }

    private void ReadValue(Control control, string controlProperty, ReadingValueEventArgs args)
    {
        // Cancel leaves the control's current value in place.
        if (args.Cancel) return;

        SetPropertyValue(control, controlProperty, args.Value);
    }

    private ReadingValueEventArgs CreateReadingEventArgs(Control control, string dataPropertyName)
    {
        var value = GetPropertyValue(boundObject, dataPropertyName);
        return new ReadingValueEventArgs(control, boundObject, value);
    }

    #endregion
    #region PropertyBrowsing
    private PropertyInfo GetPropertyInfo(object propertyObject, string name)
    {
        return PropertyFinder.GetPropertyInfo(propertyObject, name);
    }

    private object GetPropertyValue(object propertyObject, string name)
    {
        var propInfo = GetPropertyInfo(propertyObject, name);
        VerifyPropertyInfo(propInfo, propertyObject, name);
        return propInfo.GetValue(propertyObject, null);
    }

    private void SetPropertyValue(object propertyObject, string name, object value)
    {
        var propInfo = GetPropertyInfo(propertyObject, name);
        VerifyPropertyInfo(propInfo, propertyObject, name);
        propInfo.SetValue(propertyObject, value, null);
    }

    /// <summary>
    /// Turns a missing property into an exception whose localized message names the object's type
    /// and the property, instead of a null dereference in the caller.
    /// </summary>
    private void VerifyPropertyInfo(PropertyInfo propertyInfo, object propertyObject, string name)
    {
        if (propertyInfo != null) return;

        throw new Exception(string.Format(
            ml.ml_string(887, "Das Objekt '{0}' besitzt die Eigenschaft '{1}' nicht."),
            propertyObject.GetType().Name,
            name)

        );
    }

    /// <summary>
    /// The cast holds because the setter stores only strings or null.
    /// </summary>
    private string GetObjetPropertyName(Control control)
    {
        return (string)objectBindHash[control];
    }

    private object GetObjectPropertyValue(Control control)
    {
        var propName = GetObjetPropertyName(control);
        return GetPropertyValue(boundObject, propName);
    }

    private object GetControlPropertyValue(Control control)
    {
        var propName = GetControlPropertyName(control);
        return GetPropertyValue(control, propName);
    }
    #endregion
    #region Events
    /// <summary>
    /// Declared as plain EventHandler, so a handler must cast the EventArgs to the matching derived
    /// type to reach Cancel, Value or HasChanges.
    /// </summary>
    public event EventHandler ReadingValue;

    private void OnWritingValue(WritingValueEventArgs args)
    {
        WritingValue?.Invoke(this, args);
    }

    public event EventHandler WritingValue;

    private void OnReadingValue(ReadingValueEventArgs args)
    {
        ReadingValue?.Invoke(this, args);
    }

    public event EventHandler CheckChangesControl;

    private void OnCheckChangesControl(CheckChangesEventArgs args)
    {
        CheckChangesControl?.Invoke(this, args);
    }

    #endregion
}
