/*
 * Extender provider that adds Validate, ValidateErrorText and EmptyAllowed properties to every
 * control and checks the marked controls on demand. The setters maintain two membership lists and
 * a per-control text table. ValidateControls walks the Validate list, clears old error icons and
 * skips disabled controls. It flags a control when a ValidateControl handler sets Error, or when
 * the control is empty and not allowed to be. Each flagged control raises ControlError, gets an
 * error icon with its text, and is added to the returned table. ErrorMsg shows a control's text in
 * a message box and then focuses the control.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls;

[ProvideProperty("Validate", typeof(Control))]
[ProvideProperty("ValidateErrorText", typeof(Control))]
[ProvideProperty("EmptyAllowed", typeof(Control))]
public class ValidateExtender : Component, IExtenderProvider
{
    private const string Category = "Validate";

    /// <summary>
    /// A single ErrorProvider draws the icons for all controls. Icons stay until the next
    /// ValidateControls call clears them.
    /// </summary>
    private readonly ErrorProvider _provider = new();
    /// <summary>
    /// Controls whose Validate property is true, each held once; ValidateControls visits them in
    /// the order they were added.
    /// </summary>
    private readonly ArrayList     _listControls = [];
    /// <summary>
    /// Controls that may stay empty. Only the built-in emptiness checks consult this list; the
    /// ValidateControl event still runs for these controls.
    /// </summary>
    private readonly ArrayList     _listEmptyAllowedControls = [];
    /// <summary>
    /// Maps a control to its non-empty error text. A missing key stands for empty text.
    /// </summary>
    private readonly Hashtable     _hashTableErrorText = new();

    public ValidateExtender()
    {
        _provider.BlinkRate  = 1000;
        _provider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
    }

    bool IExtenderProvider.CanExtend(object extendee)
    {
        return extendee is Control;
    }

    [DefaultValue(false)]
    [Category(Category)]
    public bool GetEmptyAllowed(Control control)
    {
        return _listEmptyAllowedControls.Contains(control);
    }

    [Category(Category)]
    [Description("Das Control darf auch leer sein")]
    public void SetEmptyAllowed(Control control, bool emptyAllowed)
    {
        if (emptyAllowed)
        {
            if (!_listEmptyAllowedControls.Contains(control))
            {
                _listEmptyAllowedControls.Add(control);
            }
        }
        else
        {
            if (_listEmptyAllowedControls.Contains(control))
            {
                _listEmptyAllowedControls.Remove(control);
            }
        }
    }

    [DefaultValue(false)]
    [Category(Category)]
    public bool GetValidate(Control control)
    {
        return _listControls.Contains(control);
    }

    [Category(Category)]
    [Description("Das Control soll überprüft werden.")]
    public void SetValidate(Control control, bool checkEnabled)
    {
        if (checkEnabled)
        {
            if (!_listControls.Contains(control))
            {
                _listControls.Add(control);
            }
        }
        else
        {
            if (_listControls.Contains(control))
            {
                _listControls.Remove(control);
            }
        }
    }

    [DefaultValue("")]
    [Category(Category)]
    public string GetValidateErrorText(Control control)
    {
        if (_hashTableErrorText.ContainsKey(control))
        {
            return (string)_hashTableErrorText[control];
        }
        return "";
    }

    [Category(Category)]
    [Description("Der Text, der ausgegeben werden soll, wenn ein Fehler erkannt wurde.")]
    public void SetValidateErrorText(Control control, string text)
    {
        // An empty text removes the entry instead of storing it, so the getter's "" default covers
        // that case. The text must not be null, because Length is read first.
        if (text.Length > 0)
        {
            if (_hashTableErrorText.ContainsKey(control))
            {
                _hashTableErrorText[control] = text;
            }
            else
            {
                _hashTableErrorText.Add(control, text);
            }
        }
        else
        {
            if (_hashTableErrorText.ContainsKey(control))
            {
                _hashTableErrorText.Remove(control);
            }
        }
    }

    public event ValidateErrorHandler ControlError;

    public event ValidateErrorHandler ValidateControl;


    protected void OnControlError(ValidateErrorEventArgs args)
    {
        if (ControlError != null)
        {
            ControlError(this, args);
        }
    }
    /// <summary>
    /// Returns the Error flag after all handlers have run. With no subscribers this reports no
    /// error, and only the empty checks can flag the control.
    /// </summary>
    protected bool OnValidateControl(ValidateErrorEventArgs args)
    {
        if (ValidateControl != null)
        {
            ValidateControl(this, args);
            return args.Error;
        }
        return false;
    }

    private string getErrorText(Control control)
    {
        var text = "";
        if (_hashTableErrorText.ContainsKey(control))
        {
            text = (string)_hashTableErrorText[control];
        }

        return text;
    }

    private void setErrorProvider(Control control, string text)
    {
        SetIconPosition(control);
        SetErrorText(control, text);
    }
    private void SetErrorText(Control control, string text)
    {
        _provider.SetError(control, text);
    }
    private void SetIconPosition(Control control)
    {
        _provider.SetIconAlignment(
            control, ErrorIconAlignment.TopLeft);
        // Example with a 16-pixel icon: Left = 40 gives padding 0, while Left = 10 gives -16,
        // which shifts the icon one icon width toward the control so it still fits inside the
        // container.
        var padding = control.Left > _provider.Icon.Width 
            ? 0 
            : -_provider.Icon.Width;
        _provider.SetIconPadding(control, padding);
    }

    public Hashtable ValidateControls()
    {
        Hashtable result = new();
        foreach (Control control in _listControls)
        {
            // Clearing comes before the Enabled test, so a control that has since been disabled
            // also loses its old icon.
            _provider.SetError(control, "");
            if (!control.Enabled)
            {
                continue;
            }
            var args = new ValidateErrorEventArgs(control, getErrorText(control));
            // OnValidateControl is evaluated first, so the event fires for every enabled control.
            // The empty test then applies only when the event reports no error: a TextBox with no
            // text, a ComboBox or ListBox with no selection, or a GBDateTimePicker whose Value is
            // not a DateTime.
            if (OnValidateControl(args) || !_listEmptyAllowedControls.Contains(control) && (
                    control is TextBox && control.Text.Length == 0 ||
                    control is ComboBox && ((ComboBox)control).SelectedIndex == -1 ||
                    control is GBDateTimePicker && ((GBDateTimePicker)control).Value is not DateTime ||
                    control is ListBox && ((ListBox)control).SelectedIndex == -1))
            {
                // ControlError handlers run before the text is stored and shown, so they can still
                // change args.ErrorText.
                OnControlError(args);
                result.Add(control, args.ErrorText);
                setErrorProvider(control, args.ErrorText);
            }
        }
        return result;
    }

    public void ErrorMsg(string caption, Control control)
    {
        var text = getErrorText(control);
        ErrorMsg(caption, text, control);
    }

    /// <summary>
    /// The owner is the control's form, which is null when the control is not on a form. Focus
    /// moves to the control only after the modal box is closed.
    /// </summary>
    public void ErrorMsg(string caption, string text, Control control)
    {
        MessageBox.Show(control.FindForm(), text, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        control.Focus();
    }
}
