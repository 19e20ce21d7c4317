/*
 * Event data for ValidateExtender: the checked control, an error text that handlers may replace,
 * and an Error flag, false by default, that a ValidateControl handler sets to report failure.
 */
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls;

public class ValidateErrorEventArgs : ControlEventArgs
{
    private string _errorText;
    private bool   _error;

    public bool Error
    {
        get => _error;
        set => _error = value;
    }

    public string ErrorText
    {
        get => _errorText;
        set => _errorText = value;
    }

    public ValidateErrorEventArgs(Control control, string errorText) 
        : base(control)
    {
        _errorText = errorText;
    }
}
