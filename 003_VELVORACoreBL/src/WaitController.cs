/*
 * Tracks nested wait indications with a stack of earlier caption and description pairs. While
 * isActive returns true, each Show pushes the current texts, sets the new ones and raises ShowForm
 * only at the first level, and each Hide restores the pushed texts, raising CloseForm when it
 * leaves the last level. While inactive, Show writes to an optional splash screen and Hide does
 * nothing.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using JetBrains.Annotations;
using NLog;
using PropertyChanged;
using System;
using System.Collections.Generic;

namespace VELVORA.Core.BL
{
    [AddINotifyPropertyChangedInterface]
    public class WaitController : IWaitController
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Diese Eigenschaft speichert beliebige previousValues (ist nur temporär).
        /// </summary>
        public Stack<KeyValuePair<string, string>> stack = new Stack<KeyValuePair<string, string>>();
        /// <summary>
        /// Checked again on every Show and Hide, so its result may differ between calls; a Show
        /// made while inactive pushes nothing.
        /// </summary>
        private Func<bool> isActive;

        public WaitController([NotNull] Func<bool> isActive)
        {
            this.isActive = isActive;
        }

        public event Action ShowForm;
        public event Action CloseForm;

        private string _caption;
        public string Caption
        {
            get => _caption;
            set
            {
                if (string.Equals(_caption, value, StringComparison.Ordinal))
                {
                    return;
                }
                _caption = value;
            }
        }

        private string _description;
        public string Description
        {
            get => _description;
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal))
                {
                    return;
                }
                _description = value;
            }
        }

        /// <summary>
        /// True while at least one Show has not yet been matched by a Hide.
        /// </summary>
        public bool IsShown
        {
            get
            {
                return stack.Count > 0;
            }
        }

        public void Show(string caption, string description, ISplashScreen splashScreen = null)
        {
            if (isActive())
            {
                ShowWaitForm(caption, description);
                return;
            }

            if (splashScreen != null)
            {
                SetTextOnSplashScreen(caption, description, splashScreen);
            }
        }

        private void ShowWaitForm(string caption, string description)
        {
            LogWriter.Trace(logger, this, $"Caption={caption}, Description={description}");
            // Pushes the texts being replaced, not the new ones, so the bottom entry holds the
            // values from before any wait, which are null at first.
            stack.Push(new KeyValuePair<string, string>(Caption, Description));

            Caption = caption;
            Description = description;
            Show();
        }

        private void SetTextOnSplashScreen(string caption, string description, ISplashScreen splashScreen)
        {
            // Example: caption "Laden" and description "Daten" give "Laden-Daten"; a null part
            // becomes an empty string.
            string text = caption + "-" + description;
            LogWriter.Trace(logger, this, $"{text}");
            splashScreen.SetText(text);
        }

        private void Show()
        {
            // Only the step to depth 1 raises ShowForm; nested calls only change the texts of the
            // form already shown.
            if (stack.Count != 1)
            {
                return;
            }

            LogWriter.Debug(logger, this, $"{stack.Count}");
            ShowForm?.Invoke();
        }

        public void Hide()
        {
            if (!isActive())
            {
                return;
            }

            LogWriter.Trace(logger, this, $"Count: {stack.Count}");
            if (stack.Count <= 0)
            {
                return;
            }

            // Example: after two Shows the count is 2. The first Hide pops back to the outer texts
            // and keeps the form open; the second finds a count of 1, raises CloseForm and
            // restores the original texts.
            if (stack.Count == 1)
            {
                LogWriter.Debug(logger, this, () => string.Format("Splashscreen schließen. caption={0}, description={1}, stackCount={2}", Caption, Description, stack.Count));
                CloseForm?.Invoke();
            }

            var previousValue = stack.Pop();
            Caption = previousValue.Key;
            Description = previousValue.Value;
            LogWriter.Debug(logger, this, () => string.Format("Reset Werte. caption={0}, description={1}, stackCount={2}", Caption, Description, stack.Count));
        }
    }
}
