/*
 * Runs an action when a chosen button of a button editor is clicked. The first three constructors
 * only build a predicate over the clicked EditorButton, matching by Kind or by Index, and pass it
 * to the last constructor. That constructor attaches one ButtonClick handler to the repository
 * item. The ICommand form ignores the editor and executes the command with a null parameter.
 */
using System.Windows.Input;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Commands;

namespace VELVORA.Core.Forms.Initializer
{
    public class RepositoryItemButtonActionInitializer
    {
        public RepositoryItemButtonActionInitializer(
            RepositoryItemButtonEdit repository, ButtonPredefines kind, ICommand command)
            : this(repository, edit => edit.Kind == kind, b => Command.Execute(command, null))
        {
        }

        public RepositoryItemButtonActionInitializer(
            RepositoryItemButtonEdit repository, int index, System.Action<ButtonEdit> action)
            : this(repository, edit => edit.Index == index, action)
        {
        }

        public RepositoryItemButtonActionInitializer(
            RepositoryItemButtonEdit repository, ButtonPredefines kind, System.Action<ButtonEdit> action)
            : this(repository, edit => edit.Kind == kind, action)
        {
        }

        /// <summary>
        /// Clicks on buttons that fail the predicate are ignored. An open popup is closed before
        /// the action runs. The sender is converted with "as", so the action receives null if the
        /// sender is not a ButtonEdit.
        /// </summary>
        public RepositoryItemButtonActionInitializer(
            RepositoryItemButtonEdit repository, System.Func<EditorButton, bool> isActionButton, System.Action<ButtonEdit> action)
        {
            repository.ButtonClick += (sender, e) =>
                {
                    var buttonEdit = sender as ButtonEdit;

                    if (isActionButton(e.Button))
                    {
                        if (buttonEdit is PopupBaseEdit popUp && popUp.IsPopupOpen)
                        {
                            // https://www.devexpress.com/Support/Center/Question/Details/T745744
                            popUp.ClosePopup();
                        }

                        action(buttonEdit);
                    }
                };
        }
    }
}
