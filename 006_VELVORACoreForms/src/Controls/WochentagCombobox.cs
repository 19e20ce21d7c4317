/*
 * Enum combo box that lists the days of the week once it is created at run time. The flag stops
 * later handle re-creations from resetting EnumType.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls;

public class WochentagCombobox : EnumComboBox
{
    private bool _isCreateControl;

    protected override void OnCreateControl()
    {
        base.OnCreateControl();
        if (Designer.DesignMode)
        {
            return;
        }
        if (_isCreateControl)
        {
            return;
        }
        _isCreateControl = true;
        EnumType = typeof(DayOfWeek);
    }
}
