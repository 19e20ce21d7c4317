/*
 * Sets a form's minimum width once, at construction, from the first AbrechnungsartLayoutControl
 * found in a depth-first search of its controls. The width is that control's LayoutControl
 * preferred width plus its horizontal margins. Added to it are the margins and padding of every
 * container between it and the form. A minimum height of 0 leaves the height free. Without such a
 * control, the minimum size is (0, 0).
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

internal class MinimumWidthInitializer
{
    /// <summary>
    /// The form bounds both the search and the upward walk through parent controls.
    /// </summary>
    private readonly XtraForm form;

    public MinimumWidthInitializer(XtraForm form)
    {
        this.form = form;
        // The width is computed only here, so later layout changes do not update it.
        SetMinimumSize(form);
    }

    private void SetMinimumSize(XtraForm form)
    {
        var minimumSize = GetMinimumSize();
        form.MinimumSize = minimumSize;
    }

    private Size GetMinimumSize()
    {
        return new Size(GetMinimumWidth(), 0);
    }

    private int GetMinimumWidth()
    {
        var control = GetAbrechnungsartLayoutControl();
        if (control == null)
        {
            return 0;
        }
        // For example, a preferred width of 500 with margins 3+3 gives 506. One enclosing panel
        // with margins 3+3 and padding 2+2 adds 10, for a minimum width of 516.
        int widthBasicControl = GetMinimumWidthFrom(control.LayoutControl);
        int widthAdditional = GetAdditionWidthFromParents(control.LayoutControl);
        return widthBasicControl + widthAdditional;
    }

    private int GetMinimumWidthFrom(LayoutControl layoutControl)
    {
        return layoutControl.PreferredSize.Width + layoutControl.Margin.Left + layoutControl.Margin.Right;
    }

    private int GetAdditionWidthFromParents(LayoutControl layoutControl)
    {
        // The walk stops below the form, so the form's own padding is not counted.
        return GetParentControlsFrom(layoutControl, new List<Control>()).Sum(p => p.Margin.Left + p.Margin.Right
                                                                               + p.Padding.Left + p.Padding.Right);
    }

    private List<Control> GetParentControlsFrom(Control control, List<Control> controls)
    {
        // The recursion runs before Add, so the list goes from outermost to innermost; for the sum
        // the order does not matter.
        if (control.Parent != null && control.Parent != form)
        {
            GetParentControlsFrom(control.Parent, controls);
            controls.Add(control.Parent);
        }
        return controls;
    }

    private AbrechnungsartLayoutControl GetAbrechnungsartLayoutControl()
    {
        return FindControlIn(typeof(AbrechnungsartLayoutControl), form) as AbrechnungsartLayoutControl;
    }

    private Control FindControlIn(System.Type controlType, Control control)
    {
        Control result = null;
        // The match accepts the exact type or any subclass. The form itself is tested first, then
        // its children in Controls order.
        if (control.GetType().Equals(controlType) || control.GetType().IsSubclassOf(controlType))
        {
            return control;
        }
        foreach (Control c in control.Controls)
        {
            result = FindControlIn(controlType, c);
            if (result != null)
            {
                break;
            }
        }
        return result;
    }
}
