/*
 * Builds dotted identifiers for controls from the names of their ancestors, using
 * FormName.IdentName for forms instead of Name. For example, control "gv" inside panel "p" on a
 * form whose ident name is "F" gives "F.p.gv".
 */
namespace VELVORA.GEObüro.Forms.Settings;

using System;
using System.Windows.Forms;
using Core.Forms;

public class ControlPath
{
    public static string GetPath(Control control)
    {
        return GetBasename(control) + GetNameFrom(control);
    }

    public static string GetBasename(Control ctrl)
    {
        string? s = string.Empty;
        for (Control? p = ctrl.Parent; p != null; p = p.Parent)
        {
            string? n = GetNameFrom(p);
            // The walk stops at the first parent that has no name or whose name contains "Hidden",
            // so ancestors above it are left out.
            if (string.IsNullOrEmpty(n) || n.IndexOf("Hidden", StringComparison.Ordinal) != -1)
            {
                break;
            }
            // Prepending while walking upward puts the outermost name first. A non-empty result
            // ends with a dot.
            s = n + "." + s;
        }

        return s;
    }

    private static string? GetNameFrom(Control control)
    {
        if (control is not Form f)
        {
            return control.Name;
        }

        return FormName.IdentName(f);
    }
}
