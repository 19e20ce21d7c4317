/*
 * Runs the grid view model's LoadCommand when Return is pressed in the TextEdit while it has
 * focus.
 */
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Auskunft.Behaviors
{
    public class LoadViewModelOnTextEditReturnBehavior
    {
        readonly TextEdit textEdit;
        readonly GridViewModel viewModel;

        public LoadViewModelOnTextEditReturnBehavior(GridViewModel viewModel, TextEdit textEdit)
        {
            this.viewModel = viewModel;
            this.textEdit = textEdit;
            this.textEdit.KeyDown += (sender, ex) => LoadOnReturn(ex);
            this.textEdit.PreviewKeyDown += textEdit1_PreviewKeyDown;
        }

        void textEdit1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Marking Return as an input key lets the TextEdit receive its KeyDown instead of the
            // form treating Return as a dialog key.
            if (e.KeyCode != Keys.Return) return;
            e.IsInputKey = true;
        }

        void LoadOnReturn(KeyEventArgs e)
        {
            if (!textEdit.Focused) return;
            // KeyData includes modifier keys, so Shift+Return or Ctrl+Return do not trigger a
            // load.
            if (e.KeyData != Keys.Return) return;
            viewModel.LoadCommand.Execute();
        }
    }
}
