/*
 * Base validator that collects conditional messages for one calculation and builds warning and
 * error texts from them. Subclasses register ValidatorMessage entries, each a predicate plus a
 * fixed or delegate-built text, into the error or warning list. They may also add nested
 * validators and override GetErrorMessage or GetWarningMessage. GetError and GetWarning join three
 * parts with newlines in this order: the list entries prefixed by the calculation's Paragraph, the
 * nested validators' texts, then the subclass text. Blank parts are skipped, and an all-blank
 * result is null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public class DefaultValidator : IAbrechnungsartValidator
    {
        public static bool ShowAllMessages = false;
        /// <summary>
        /// Static, so it affects every validator: when set, every registered entry is output
        /// regardless of its IsValid result.
        /// </summary>
        public static bool ShowAlwaysPlausi = false;

        protected readonly AbrechnungsartBerechnung berechnung;
        public List<ValidatorMessage> ErrorValidatorMessages { get; } = new List<ValidatorMessage>();
        public List<ValidatorMessage> WarningValidatorMessages { get; } = new List<ValidatorMessage>();

        protected DefaultValidator(AbrechnungsartBerechnung berechnung, bool kostatStundenActive = true)
        {
            this.berechnung = berechnung;
        }
        /// <summary>
        /// Nested validators filled by subclasses; their GetError or GetWarning texts are pulled in
        /// recursively.
        /// </summary>
        protected readonly List<IAbrechnungsartValidator> validators = new List<IAbrechnungsartValidator>();

        protected void AddValidatorMessageToErrors(Func<bool> predict, string message)
        {
            AddToList(predict, message, ErrorValidatorMessages);
        }
        /// <summary>
        /// The Func&lt;string&gt; overloads hand the text to ValidatorMessage as a delegate instead
        /// of a fixed string.
        /// </summary>
        protected void AddValidatorMessageToErrors(Func<bool> predict, Func<string> message)
        {
            AddToList(predict, message, ErrorValidatorMessages);
        }
        protected void AddValidatorMessageToWarnings(Func<bool> predict, string message)
        {
            AddToList(predict, message, WarningValidatorMessages);
        }
        protected void AddValidatorMessageToWarnings(Func<bool> predict, Func<string> message)
        {
            AddToList(predict, message, WarningValidatorMessages);
        }

        protected ValidatorMessage AddToList(Func<bool> predict, string messsage, List<ValidatorMessage> list)
        {
            ValidatorMessage validatorMessage = CreateValidatorMessage(predict, messsage);
            list.Add(validatorMessage);
            return validatorMessage;
        }

        protected ValidatorMessage AddToList(Func<bool> predict, Func<string> messsage, List<ValidatorMessage> list)
        {
            ValidatorMessage validatorMessage = CreateValidatorMessage(predict, messsage);
            list.Add(validatorMessage);
            return validatorMessage;
        }

        private ValidatorMessage CreateValidatorMessage(Func<bool> predict, string messsage)
        {
            return new ValidatorMessage(predict, messsage);
        }

        private ValidatorMessage CreateValidatorMessage(Func<bool> predict, Func<string> messsage)
        {
            return new ValidatorMessage(predict, messsage);
        }

        public string GetWarning()
        {
            return GetMessages(
                    GetWarningMessage,
                    x => x.GetWarning(),
                    WarningValidatorMessages
                );
        }

        public string GetError()
        {
            return GetMessages(
                    GetErrorMessage,
                    x => x.GetError(),
                    ErrorValidatorMessages
                );
        }

        protected virtual string GetWarningMessage()
        {
            return null;
        }

        protected virtual string GetErrorMessage()
        {
            return null;
        }

        private string GetMessages(
            Func<string> getMessage,
            Func<IAbrechnungsartValidator, string> validator,
            List<ValidatorMessage> validatorMessages)
        {
            // The subclass text is fetched first but ends up last in the joined result.
            string message = getMessage.Invoke();

            var validatorsMessage = GetMessagesFromValidatorsOrNull(validator);
            var validatorMessagesMessage = GetMessagesFromValidatorMessagesOrNull(validatorMessages);
            var validatorMessageMessage = FormatMessageOrNull(validatorMessagesMessage);

            // Example: Paragraph "§ 3", entries "A" and "B", no nested validators and subclass
            // text "C" yield "§ 3: A", "B", "C" on three lines.
            return Concat(
                validatorMessageMessage, 
                validatorsMessage, 
                message);
        }

        protected string Concat(
            params string[] messages)
        {
            // Skips null or whitespace-only parts and returns null rather than an empty string
            // when none remain.
            StringBuilder builder = new StringBuilder();

            foreach (string message in messages)
            {
                if (Exist(message))
                {
                    AddMessageToStringBuilder(builder, message);
                }
            }

            if (!ExistTextInStringBuilder(builder))
            {
                return null;
            }

            return builder.ToString();
        }

        protected string GetMessagesFromValidatorMessagesOrNull(List<ValidatorMessage> validatorMessages)
        {
            if (validatorMessages.Count == 0)
            {
                return null;
            }

            StringBuilder builder = CreateMessageStringBuilder(validatorMessages);

            // Returns null when no entry passes its check, so an all-filtered list adds nothing.
            if (!ExistTextInStringBuilder(builder))
            {
                return null;
            }

            return builder.ToString();
        }

        private StringBuilder CreateMessageStringBuilder(List<ValidatorMessage> validatorMessages)
        {
            StringBuilder builder = new StringBuilder();

            foreach (ValidatorMessage validatorMessage in validatorMessages)
            {
                // An entry is output when its IsValid() returns true or ShowAlwaysPlausi is set.
                if (ShowAlwaysPlausi || validatorMessage.IsValid()) //add messages when we have no error or always chow valid messages
                {
                    string message = validatorMessage.GetMessage();
                    AddMessageToStringBuilder(builder, message);
                }
            }

            return builder;
        }

        private string GetMessagesFromValidatorsOrNull(Func<IAbrechnungsartValidator, string> getMessage)
        {
            if (!ExistValidators())
            {
                return null;
            }

            StringBuilder builder = new StringBuilder();

            foreach (var validator in validators)
            {
                // Each nested validator is asked through the passed selector, so GetError collects
                // errors and GetWarning collects warnings.
                var validatorMessage = getMessage.Invoke(validator);
                AddMessageToStringBuilder(builder, validatorMessage);
            }

            if (!ExistTextInStringBuilder(builder))
            {
                return null;
            }

            return builder.ToString();
        }

        private void AddMessageToStringBuilder(StringBuilder builder, string validatorMessage)
        {
            if (Exist(validatorMessage))
            {
                AddMessageWithNewLine(builder, validatorMessage);
            }
        }

        private void AddMessageWithNewLine(StringBuilder builder, string validatorMessage)
        {
            // The newline goes only between entries, never before the first or after the last.
            if (ExistTextInStringBuilder(builder))
            {
                builder.Append(Environment.NewLine);
            }

            builder.Append(validatorMessage);
        }

        private bool ExistTextInStringBuilder(StringBuilder builder)
        {
            return builder.Length > 0;
        }

        private bool ExistValidators()
        {
            return validators.Count > 0;
        }

        private string FormatMessageOrNull(string message)
        {
            if (!Exist(message))
            {
                return null;
            }

            // If the calculation has no Paragraph text, the whole block of list entries is
            // dropped, not just the prefix.
            if (!Exist(berechnung.Paragraph))
            {
                return null;
            }

            // Only the first entry carries the prefix; later entries follow on their own lines.
            return berechnung.Paragraph + ": " + message;
        }

        /// <summary>
        /// Treats null, empty and whitespace-only text alike as missing.
        /// </summary>
        protected bool Exist(string message)
        {
            return !string.IsNullOrWhiteSpace(message);
        }

        /// <summary>
        /// Calls the other validator's GetError, which runs its full assembly including its own
        /// nested validators, and appends a non-blank result on a new line.
        /// </summary>
        protected string AppendValidatorErrorToMessage(string message, DefaultValidator validator)
        {
            string validatorMessage = validator.GetError();

            if (Exist(validatorMessage))
            {
                message = AppendToMessage(message, validatorMessage);
            }

            return message;
        }

        /// <summary>
        /// Same as the error variant but reads GetWarning.
        /// </summary>
        protected string AppendValidatorWarningToMessage(string message, DefaultValidator validator)
        {
            string validatorMessage = validator.GetWarning();

            if (Exist(validatorMessage))
            {
                message = AppendToMessage(message, validatorMessage);
            }

            return message;
        }

        /// <summary>
        /// A blank appendMessage leaves message unchanged, a blank message is replaced by
        /// appendMessage, and otherwise both are joined with a newline.
        /// </summary>
        protected string AppendToMessage(string message, string appendMessage)
        {
            if (!Exist(appendMessage))
            {
                return message;
            }

            if (!Exist(message))
            {
                return appendMessage;
            }

            return message + Environment.NewLine + appendMessage;
        }
    }
}
