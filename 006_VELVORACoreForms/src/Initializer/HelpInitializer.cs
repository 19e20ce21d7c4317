/*
 * Opens context help for the control that has focus when the user asks for help on a form. The
 * constructor hooks the form's HelpRequested event. ShowHelp walks down from the sender to the
 * focused control, maps that control to a help page through the getUri delegate, logs the call and
 * shows the page through the help viewer.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using NLog;
using System;
using System.Windows.Forms;
using VELVORA.Core.NLog;

namespace VELVORA.Core.Forms.Initializer
{
    public class HelpInitializer
    {
        /// <summary>
        /// Maps the focused control to the help page to show; it is called once per help request.
        /// </summary>
        private readonly Func<Control, string> getUri;
        /// <summary>
        /// When true, each help request first shows a message box with the sender, the focused
        /// control, the page and the help file.
        /// </summary>
        public static bool HelpDebug = false;
        private readonly IHelpViewer helpViewer;
        private static readonly global::NLog.Logger Logger = global::NLog.LogManager.GetCurrentClassLogger();

        public HelpInitializer(IHelpViewer helpViewer, Form form, Func<Control, string> getUri)
        {
            this.getUri = getUri;
            this.helpViewer = helpViewer;
            form.HelpRequested += form_HelpRequested;
        }

        private void form_HelpRequested(object sender, HelpEventArgs e)
        {
            Control sdr = (Control)sender;
            // The || short-circuits: if another handler already marked the request handled,
            // ShowHelp is not called.
            e.Handled = e.Handled || ShowHelp(sdr);
        }

        private bool ShowHelp(Control control)
        {
            string hElp_URI;
            Control focusedControl = GetFocusedControl(control);

            if (focusedControl != null)
            {
                hElp_URI = this.getUri(focusedControl);
                if (HelpInitializer.HelpDebug)
                {
                    MessageBox.Show(
                        "SENDER war: " + control.Name + "\r\n" +
                        "FOCUS hat:   " + focusedControl.Name + "\r\n" +
                        "HELP_URI:    " + hElp_URI + "\r\n" +
                        "HELPFILE:    " + helpViewer.HelpFile,
                        "Hilfe-Aufruf");
                }
                // The logged entry carries the help page and a name derived from the sender's
                // Name.
                Logger.LogOpen("Hilfe", (BrimetoAnalyticsProperties p) => 
                {
                    p.Page = hElp_URI;
                    p.Name = FormName.IdentName(control.Name); 
                });
                helpViewer.ShowHelpPage(hElp_URI);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Descends through child controls, and for forms also through owned forms, following
        /// ContainsFocus until it reaches the focused control. Example: for a form holding a panel
        /// that holds a focused text box, the text box is returned after two steps. Null is
        /// returned when the start control is itself focused or when, at some level, no child or
        /// owned form reports focus.
        /// </summary>
        private Control GetFocusedControl(Control control)
        {
            bool result = false;
            while (!control.Focused)
            {
                result = false;
                if (!control.ContainsFocus)
                {
                    break;
                }
                foreach (Control c in control.Controls)
                {
                    if (c.ContainsFocus)
                    {
                        control = c;
                        result = true;
                        break;
                    }
                }
                // A focused owned form replaces any child found just above, since owned forms are
                // not part of Controls.
                if (control is Form)
                {
                    var form = (Form)control;
                    foreach (Form of in form.OwnedForms)
                    {
                        if (of.ContainsFocus)
                        {
                            control = of;
                            result = true;
                            break;
                        }
                    }
                }
                if (!result)
                {
                    break;
                }
            }
            return result ? control : null;
        }
    }
}
