/*
 * MenuItem subclass whose constructors pass their arguments straight to the base. Only ToString
 * differs: it returns Text with every ampersand removed, so "&Datei" gives "Datei".
 */
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Components;

public class BaseMenuItem : MenuItem
{
    public BaseMenuItem() 
    {
    }

    public BaseMenuItem(string name)
        : base(name)
    {
    }

    public BaseMenuItem(string name, System.EventHandler handler)
        : base(name, handler)
    {
    }

    public BaseMenuItem(string name, System.EventHandler handler, System.Windows.Forms.Shortcut shortcut)
        : base(name, handler, shortcut)
    {
    }

    public override string ToString()
    {
        return Text.Replace("&", "");
    }
}
