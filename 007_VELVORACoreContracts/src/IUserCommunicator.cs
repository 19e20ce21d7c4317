/*
 * Declares the dialog surface for talking to the user: text input, file and folder pickers,
 * message boxes of several kinds, and questions with optional checkboxes and custom button
 * captions. Most parameters beyond title and text are optional, so each may arrive as null or
 * false.
 */
using System.Collections.Generic;

namespace VELVORA.Core.Contracts
{
    public interface IUserCommunicator
    {
        bool ThrowExceptionForError { get; set; }

        /// <summary>
        /// Input returns the entered string; eingabe defaults to null, and force and password
        /// default to false.
        /// </summary>
        string Input(string title, string text, string eingabe = null, bool force = false,
                     bool password = false);

        /// <summary>
        /// InfoChecked and QuestionChecked return bool?, so callers must handle null besides true
        /// and false; checkVoreinstellung has no default and must be passed.
        /// </summary>
        bool? InfoChecked(string title, string text, string checkText, bool checkVoreinstellung);

        bool? QuestionChecked(string title, string text, string checkText, bool checkVoreinstellung);

        
        /// <summary>
        /// AskForOpenFiles returns a string array and the other pickers return a single string;
        /// every parameter of the four pickers defaults to null.
        /// </summary>
        string[] AskForOpenFiles(string fileName = null, string filter = null, string title = null,
                                   string defaultExt = null, string initialDirectory = null);

        string AskForOpenFile(string fileName = null, string filter = null, string title = null, string defaultExt = null,
                              string initialDirectory = null);

        string AskForSaveFile(string fileName = null, string filter = null, string title = null, string defaultExt = null,
                                string initialDirectory = null);

        string AskForDirectory(string title = null, string initialDirectory = null);

        void Stop(string title, string message);

        void Warning(string title, string message);

        void Hand(string title, string message);

        void Error(string title, string message);

        /// <summary>
        /// This overload also takes a showDetails Action, which has no default.
        /// </summary>
        void Error(string title, string message, System.Action showDetails);

        /// <summary>
        /// Question returns a plain bool with defaultYes true; QuestionCancel below returns bool?
        /// and takes captions keyed by dialog result.
        /// </summary>
        bool Question(string title, string message, bool defaultYes = true
            , Dictionary<object, string> buttonCaption = null);

        bool? WarningWithConfirmation(string title, string text, string checkText);

        bool? QuestionCancel(string title, string message, bool defaultYes = true, Dictionary<object, string> buttonCaptionByDialogResult = null);

        void Info(string title, string message);
    }
}
