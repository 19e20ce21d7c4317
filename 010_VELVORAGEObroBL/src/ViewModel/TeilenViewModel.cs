/*
 * Lets the user share a message with another user, optionally as a task, or copy a share link to
 * the clipboard. The three commands are built in the constructor over the controller. Their enable
 * conditions depend on the chosen recipient. Changing Message triggers a refresh of the two share
 * commands. Change notifications are raised through the weaving attribute.
 */
#region

using VELVORA.Core.Commands;
using VELVORA.GEObüro.BL.Controller;
using VELVORA.GEObüro.Contracts;
using PropertyChanged;
using System.ComponentModel;

#endregion

namespace VELVORA.GEObüro.BL.ViewModel;

[AddINotifyPropertyChangedInterface]
public class TeilenViewModel : INotifyPropertyChanged
{
    #region Fields

    private readonly IGEObüroParameter geobüroParameter;

    #endregion

    #region Constructors

    public TeilenViewModel(TeilenController controller, IGEObüroParameter geobüroParameter)
    {
        this.geobüroParameter = geobüroParameter;
        // Direct sharing is disabled when the recipient is the current user, while sharing as a
        // task only needs a recipient.
        ShareCommand = new DefaultCommand(o => ShareMessage(controller), o => UserId != null && !IsSameAsCurrentUser());
        ShareAsTaskCommand = new DefaultCommand(o => ShareMessage(controller, true), o => UserId != null);
        CopyShareLinkToClipboardCommand =
            new DefaultCommand(o => CreateShareLinkToClipboard(controller), o => controller.CanCreateHyperLink());
    }

    #endregion

    #region Properties

    public int? UserId { get; set; }
    public string ShareText { get; set; } = "Link kopieren";
    /// <summary>
    /// OnUserIdChanged runs when Message changes and re-evaluates whether both share commands can
    /// execute.
    /// </summary>
    [OnChangedMethod(nameof(OnUserIdChanged))]
    public string Message { get; set; }

    #endregion

    #region Methods

    private bool IsSameAsCurrentUser()
    {
        return UserId == geobüroParameter.UserID;
    }

    private void ShareMessage(TeilenController controller, bool asTask = false)
    {
        // Sending to oneself is skipped, but a task is still created below when asTask is set.
        if (!IsSameAsCurrentUser())
        {
            var message = GetMessage(asTask);

            controller.Share(UserId, message);
        }
        if (asTask)
        {
            // The task gets the plain Message, not the prefixed text. UserId.Value relies on the
            // command's check that UserId is set.
            controller.AddAufgabe(1, Message , UserId.Value);
        }
    }

    public const string Info_New_Task = "Neue Aufgabe erstellt!";
    private string GetMessage(bool asTask)
    {
        // As a task the text gets a header line, so Hi becomes Neue Aufgabe erstellt! followed by
        // CRLF and Hi.
        return !asTask ? Message : $"{Info_New_Task}\r\n{Message}";
    }

    private void CreateShareLinkToClipboard(TeilenController controller)
    {
        controller.CopyLinkToClipboard();
        // The button label changes to confirm that the link was copied.
        ShareText = "Link in Zwischenablage kopiert";
    }

    #endregion
    
    #region Notification implement

    public event PropertyChangedEventHandler PropertyChanged;
    #endregion

    #region NotifyForPropertyName methods

    private void OnUserIdChanged()
    {
        ShareCommand.RaiseCanExecuteChanged();
        ShareAsTaskCommand.RaiseCanExecuteChanged();
    }

    public DefaultCommand ShareCommand { get; private set; }
    public DefaultCommand ShareAsTaskCommand { get; private set; }
    public DefaultCommand CopyShareLinkToClipboardCommand { get; private set; }
    #endregion
}
