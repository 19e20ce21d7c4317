/*
 * Closes the form that hosts a GBControl whenever the main window's company filter value changes.
 * The handler is attached when the control's handle is created and detached when the control is
 * disposed. This keeps the main form's event from reaching a disposed control. Both steps do
 * nothing if the main form or its filter combobox is null.
 */
using System;

using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

public class CloseFormOnFirmaChangedInitializer
{
    private readonly GBControl gbControl;

    public CloseFormOnFirmaChangedInitializer(GBControl gbControl)
    {
        this.gbControl = gbControl;
        this.gbControl.HandleCreated += HandleCreated;
        this.gbControl.Disposed += Disposed;
    }

    private void Disposed(object sender, EventArgs e)
    {
        if (GEObüroMain.gbform?.FirmaFilterCombobox != null)
        {
            GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged -= FirmaFilterCombobox_SelectedIndexChanged;
        }
    }

    private void HandleCreated(object sender, EventArgs e)
    {
        if (GEObüroMain.gbform?.FirmaFilterCombobox != null)
        {
            GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged += FirmaFilterCombobox_SelectedIndexChanged;
        }
    }

    private void FirmaFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The hosting form must be a FormDetail, or this cast throws. SaveDialogYesNo is set
        // before Close so that the closing logic sees it.
        FormDetail form = (FormDetail)gbControl.FindForm();
        form.SaveDialogYesNo = true;
        form.Close();
    }
}
