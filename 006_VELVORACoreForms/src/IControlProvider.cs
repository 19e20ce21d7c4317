/*
 * Wraps a control editing a typed value, reporting edits and whether the value is valid.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public interface IControlProvider<T>
    {
        event EventHandler EditChanged;

        Control Control { get; }

        T Value { get; set; }

        bool IsValid();
    }
}
