/*
 * Converts Windows Forms message box enums into values for a custom dialog: the dialog results for
 * a button set, a system icon for an icon kind, and a zero-based index for the default button.
 * Each public converter first rejects values its enum does not define with
 * InvalidEnumArgumentException. It then maps through a switch whose default throws
 * ArgumentException for defined values it does not handle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms;

    public static class XtraMessageHelper
    {
        public static DialogResult[] MessageBoxButtonsToDialogResults(MessageBoxButtons buttons)
        {
            // Any int can be cast to the enum, so undefined values such as (MessageBoxButtons)99
            // are caught here before the switch.
            if (!Enum.IsDefined(typeof(MessageBoxButtons), buttons))
            {
                throw new InvalidEnumArgumentException("buttons", (int)buttons, typeof(DialogResult));
            }

            // Map MessageBoxButtons to DialogResults
            switch (buttons)
            {
                // Each array lists the results in the order the enum member names them; for
                // example, YesNoCancel gives three entries with Cancel at index 2.
                case MessageBoxButtons.OK:
                    return [DialogResult.OK];
                case MessageBoxButtons.OKCancel:
                    return [DialogResult.OK, DialogResult.Cancel];
                case MessageBoxButtons.AbortRetryIgnore:
                    return [DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore];
                case MessageBoxButtons.RetryCancel:
                    return [DialogResult.Retry, DialogResult.Cancel];
                case MessageBoxButtons.YesNo:
                    return [DialogResult.Yes, DialogResult.No];
                case MessageBoxButtons.YesNoCancel:
                    return [DialogResult.Yes, DialogResult.No, DialogResult.Cancel];
                // Reached only by defined members not listed above.
                default:
                    throw new ArgumentException("buttons");
            }
        }

        public static Icon MessageBoxIconToIcon(MessageBoxIcon mbIcon)
        {
            if (!Enum.IsDefined(typeof(MessageBoxIcon), mbIcon))
            {
                throw new InvalidEnumArgumentException("icon", (int)mbIcon, typeof(DialogResult));
            }

            // GetAssociatedIcon is also public and skips this check; there an undefined value ends
            // in its ArgumentException instead.
            return GetAssociatedIcon(mbIcon);
        }

        public static Icon GetAssociatedIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                // None yields null, so callers must handle a missing icon.
                case MessageBoxIcon.None:
                    return null;
                // Error and Stop share Hand's value and land here too, just as Warning shares
                // Exclamation and Information shares Asterisk.
                case MessageBoxIcon.Hand:
                    return SystemIcons.Error;
                case MessageBoxIcon.Exclamation:
                    return SystemIcons.Exclamation;
                case MessageBoxIcon.Asterisk:
                    return SystemIcons.Information;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                default:
                    throw new ArgumentException("icon");
            }
        }

        public static int MessageBoxDefaultButtonToInt(MessageBoxDefaultButton defButton)
        {
            if (!Enum.IsDefined(typeof(MessageBoxDefaultButton), defButton))
            {
                throw new InvalidEnumArgumentException("defaultButton", (int)defButton, typeof(DialogResult));
            }

            // Map MessageBoxDefaultButtons to ints
            switch (defButton)
            {
                // Zero-based, so for YesNo with Button2 the index 1 points at DialogResult.No in
                // the array from MessageBoxButtonsToDialogResults.
                case MessageBoxDefaultButton.Button1:
                    return 0;
                case MessageBoxDefaultButton.Button2:
                    return 1;
                case MessageBoxDefaultButton.Button3:
                    return 2;
                default:
                    throw new ArgumentException("defaultButton");
            }
        }
    }
