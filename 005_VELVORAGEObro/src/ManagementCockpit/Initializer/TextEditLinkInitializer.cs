/*
 * Turns a TextEdit into a link for one overview item: a click makes it the ÜbersichtController's
 * ActiveItem and runs ExecutorCommand if the command can execute.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

#endregion

internal class TextEditLinkInitializer
{
    private readonly ÜbersichtController controller;
    private readonly ÜbersichtController.ÜbersichtsItems item;

    public TextEditLinkInitializer(TextEdit textEdit, ÜbersichtController controller,
        ÜbersichtController.ÜbersichtsItems item)
    {
        this.item = item;
        this.controller = controller;
        textEdit.Click += textEdit_Click;
        try
        {
            // The hand cursor is set only when a mask box exists, and any exception while setting
            // it is ignored, so construction still completes.
            if (textEdit.MaskBox != null) textEdit.MaskBox.Cursor = Cursors.Hand;
        }
        catch (Exception)
        {
        }
    }

    private void textEdit_Click(object sender, EventArgs e)
    {
        controller.ActiveItem = item;
        if (controller.ExecutorCommand.CanExecute(null)) controller.ExecutorCommand.Execute(null);
    }
}
